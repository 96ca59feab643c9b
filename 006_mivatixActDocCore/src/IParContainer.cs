using System;
using System.Collections.Generic;

namespace mivatix.ActDoc.Core
{
    /// <summary>
    /// A node that accepts the paragraph types registered in NodiParagrafiBase as children.
    /// </summary>
    public interface IParContainer
    {
    }

    /// <summary>
    /// Paragraph node types, registered at start-up (Globals.Initialize of each assembly).
    /// </summary>
    public static class NodiParagrafiBase
    {
        private static readonly List<Type> s_tipi = new List<Type>();

        public static void Register(Type tipoNodo)
        {
            lock (s_tipi)
            {
                if (!s_tipi.Contains(tipoNodo))
                    s_tipi.Add(tipoNodo);
            }
        }

        /// <summary>
        /// A new list on each call.
        /// </summary>
        public static List<Type> Tipi
        {
            get
            {
                lock (s_tipi)
                {
                    return new List<Type>(s_tipi);
                }
            }
        }
    }
}
