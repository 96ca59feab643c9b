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
        private static readonly List<Type> m_tipi = new List<Type>();

        public static void Register(Type tipoNodo)
        {
            if (!m_tipi.Contains(tipoNodo))
                m_tipi.Add(tipoNodo);
        }

        /// <summary>
        /// A new list on each call.
        /// </summary>
        public static List<Type> Tipi
        {
            get
            {
                return new List<Type>(m_tipi);
            }
        }
    }
}
