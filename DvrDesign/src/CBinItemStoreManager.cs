/*
 * Keeps each binary item's bytes in memory, by item ID. SetData gives an item with ID 0 the next
 * number before storing, and null data removes the entry. GetData returns null for an unknown ID.
 */
using System.Collections.Generic;
using mivatix.ActDoc.Core;
using DMSoft.ObjectRepository.Interf;

namespace DvrDesign
{
    /// <summary>
    /// Archivio in memoria dei dati degli elementi binari (allegati), per ID dell'elemento.
    /// </summary>
    public class CBinItemStoreManager : IBinItemStoreManager
    {
        private readonly Dictionary<int, byte[]> m_dati = new Dictionary<int, byte[]>();
        private int m_ultimoId;

        public byte[] GetData(CBinItem item)
        {
            byte[] data;
            m_dati.TryGetValue(item.ID, out data);
            return data;
        }

        public void SetData(CBinItem item, byte[] data)
        {
            if (data == null)
            {
                m_dati.Remove(item.ID);
                return;
            }
            // For example, the first two new items get IDs 1 and 2.
            if (item.ID == 0)
                item.ID = ++m_ultimoId;
            m_dati[item.ID] = data;
        }
    }
}
