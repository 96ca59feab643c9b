using System;

namespace mivatix.ActDoc.Core
{
    /// <summary>
    /// Qualsiasi eccezione sollevata all'interno della macchina di ActiveDoc
    /// deve origine da questa.
    /// </summary>
    public class ExcActDocBase : ApplicationException
    {
        public ExcActDocBase(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Keeps the wrapped exception as InnerException, so its cause and stack trace survive
        /// being rethrown as an engine error.
        /// </summary>
        public ExcActDocBase(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }


    /// <summary>
    /// Derives from ExcActDocBase, so a handler for the base type also catches invalid-data errors.
    /// </summary>
    public class ExcActDocInvalidData : ExcActDocBase
    {
        public ExcActDocInvalidData(string message)
            : base(message)
        {
        }

        public ExcActDocInvalidData(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }


    /// <summary>
    /// Eccezione sollevata quando la cancellazione di un nodo fallisce.
    /// </summary>
    public class ExcActDocDeleteError : ExcActDocBase
    {
        public ExcActDocDeleteError(string message)
            : base(message)
        {
        }

        public ExcActDocDeleteError(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
