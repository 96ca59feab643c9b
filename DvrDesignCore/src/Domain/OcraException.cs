/*
 * Defines an exception type whose constructors just pass an optional message and inner exception
 * on to ApplicationException.
 */
using System;

namespace DvrDesign.Core.Domain
{
    public class OcraException : ApplicationException
    {
        #region COSTRUTTORI
        public OcraException() { }

        public OcraException(string message) : base(message) { }

        public OcraException(string message, Exception innerEx)
            : base(message, innerEx) { }
        #endregion
    }
}
