/*
 * Tree node grouping a sector's risk factors by category and by whether they apply per activity or
 * per department. The list itself is fetched on request through Fattori.
 */
using System.Collections.Generic;
using System.Drawing;
using DvrDesign.Core.Domain;

namespace DvrDesign.Core.DomainDB
{
    public class DbListaFattori : DbNodoBase 
    {
        private readonly ECategoriaFattoreRischio m_categoria;
        private readonly bool m_isPerAttivita;
        private readonly CSettore m_settore;

        public DbListaFattori(CSettore settore, bool isPerAttivita, ECategoriaFattoreRischio categoria):
            base(categoria == ECategoriaFattoreRischio.sicurezza ? "Sicurezza" : "Salute" )
        {
            m_settore = settore;
            m_categoria = categoria;
            m_isPerAttivita = isPerAttivita;
        }

        public override Image Image16
        {
            get { return new CDvrFattoriRischio(IsPerAttivita, Categoria, ""). Image16; }
        }
        public bool IsPerAttivita
        {
            get { return m_isPerAttivita; }
        }
        public CSettore Settore
        {
            get
            {
                return m_settore;
            }
        }
        
        /// <summary>
        /// Returns null when there is no sector. Otherwise it asks the sector for the activity or
        /// department factors of this category, using the given provider.
        /// </summary>
        public List<CFattoreRischio> Fattori(IFattoriGenericiProvider fattoriGenericiProvider)
        {
            if( Settore == null) return null;

            if (IsPerAttivita)
            {
                return Settore.GetFattoriRischioAttivita(Categoria, fattoriGenericiProvider);
            }
            else
            {
                return Settore.GetFattoriRischioReparto(Categoria, fattoriGenericiProvider);            
            }
        }
        public ECategoriaFattoreRischio Categoria
        {
            get { return m_categoria; }
        }
    }
}
