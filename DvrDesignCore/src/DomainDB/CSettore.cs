/*
 * Persistent sector entity with a name, a code, help text, a built-in flag and lists of links to
 * risk factors and risks. Its comparison helpers order items by position, then by title, then by
 * ID. One family reads each item's position within this sector. The "Temp" family reads
 * PosizioneTemp. The query methods filter factors by type and category and return sorted lists.
 * The provider overloads merge the sector's linked factors with generic ones from an
 * IFattoriGenericiProvider. The remove methods drop the first link whose target has a given ID.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ProjectBase.Utils;

namespace DvrDesign.Core.DomainDB
{
    public class CSettore : DomainObject<int>
    {
        private string m_codice;
        private string m_nome;
        private string m_helpData;
        private bool m_isBuiltIn;
        private IList<CFattoreRischioLink> m_fattoriRischio = new List<CFattoreRischioLink>();
        private IList<CRischioLink> m_rischi = new List<CRischioLink>();

        public string Nome
        {
            get { return m_nome; }
            set
            {
                // Only Nome is validated: null or empty text throws ApplicationException and keeps
                // the previous name.
                if (string.IsNullOrEmpty(value)) throw new ApplicationException("Il nome del settore non può essere nullo.");
                m_nome = value;
            }
        }

        public string HelpData
        {
            get { return m_helpData; }
            set { m_helpData = value; }
        }

        public string Codice
        {
            get { return m_codice; }
            set { m_codice = value; }
        }

        public IList<CFattoreRischioLink> FattoriRischioLink
        {
            get { return m_fattoriRischio; }
            set { m_fattoriRischio = value; }
        }

        public IList<CRischioLink> RischiLink
        {
            get { return m_rischi; }
            set { m_rischi = value; }
        }
        
        public bool IsBuiltIn
        {
            get { return m_isBuiltIn; }
            set { m_isBuiltIn = value; }
        }

        /// <summary>
        /// The overload is chosen by element type: plain factors are sorted by position in this
        /// sector, attribute sub-factors by name.
        /// </summary>
        public void SortFattori(List<CFattoreRischio> fattori)
        {
            fattori.Sort(new Comparison<CFattoreRischio>(FattoriComparison));
        }

        public void SortFattori(List<CFattoreRischioAttivitaAttrezzatura> subFattori)
        {
            subFattori.Sort(new Comparison<CFattoreRischioAttivitaAttrezzatura>(SubFattoriComparison));
        }

        /// <summary>
        /// Lower position comes first. On equal positions, titles are compared with String.Compare,
        /// which is culture-sensitive and case-sensitive, and then IDs are compared. For example,
        /// positions 2 and 2 with titles "B" and "A" return a positive value, so "A" sorts first.
        /// </summary>
        private int FattoriComparison(CFattoreRischio f1, CFattoreRischio f2)
        {
            // Factors are asked for their position by passing this sector object. The risk
            // comparison below passes this.ID instead.
            int posizione1 = f1.PosizioneInSettore(this);
            int posizione2 = f2.PosizioneInSettore(this);
            if (posizione1 < posizione2) return -1;
            else if (posizione1 == posizione2)
            {
                int cmp = String.Compare(f1.Titolo, f2.Titolo);
                if (cmp == 0) cmp = f1.ID < f2.ID ? -1 : 1;
                return cmp;
            }
            else return 1;
        }

        // Usato per il confronto temporaneo durante il caricamento
        private int FattoriComparisonTemp(CFattoreRischio f1, CFattoreRischio f2)
        {
            // Same ordering as FattoriComparison, but it reads each factor's PosizioneTemp instead
            // of its position in this sector.
            int posizione1 = f1.PosizioneTemp;
            int posizione2 = f2.PosizioneTemp;
            if (posizione1 < posizione2) return -1;
            else if (posizione1 == posizione2)
            {
                int cmp = String.Compare(f1.Titolo, f2.Titolo);
                if (cmp == 0) cmp = f1.ID < f2.ID ? -1 : 1;
                return cmp;
            }
            else return 1;
        }

        /// <summary>
        /// Case-insensitive comparison, so "trapano" and "Trapano" compare as equal.
        /// </summary>
        private int SubFattoriComparison(CFattoreRischioAttivitaAttrezzatura a, CFattoreRischioAttivitaAttrezzatura b)
        {
            return String.Compare(a.AttrNome, b.AttrNome, true);
        }

        public void SortRischi(List<CRischio> rischi)
        {
            rischi.Sort(new Comparison<CRischio>(RischiComparison));
        }

        /// <summary>
        /// Sorts by PosizioneTemp, then title, then ID.
        /// </summary>
        public void SortRischiTemp(List<CRischio> rischi)
        {
            rischi.Sort(new Comparison<CRischio>(RischiComparisonTemp));
        }

        // Usato per il confronto temporaneo durante il caricamento
        private int RischiComparisonTemp(CRischio f1, CRischio f2)
        {
            int posizione1 = f1.PosizioneTemp;
            int posizione2 = f2.PosizioneTemp;
            if (posizione1 < posizione2) return -1;
            else if (posizione1 == posizione2)
            {
                int cmp = String.Compare(f1.Titolo, f2.Titolo);
                if (cmp == 0) cmp = f1.ID < f2.ID ? -1 : 1;
                return cmp;
            }
            else return 1;
        }

        private int RischiComparison(CRischio f1, CRischio f2)
        {
            // Positions are looked up by this sector's ID.
            int posizione1 = f1.PosizioneInSettore(this.ID);
            int posizione2 = f2.PosizioneInSettore(this.ID);
            if (posizione1 < posizione2) return -1;
            else if (posizione1 == posizione2)
            {
                int cmp = String.Compare(f1.Titolo, f2.Titolo);
                if (cmp == 0) cmp = f1.ID < f2.ID ? -1 : 1;
                return cmp;
            }
            else return 1;
        }

        /// <summary>
        /// Ottiene tutti i fattori di rischio attivita
        /// definiti nel settore a partire dalla lista dei fattori del settore specificata.
        /// </summary>
        /// <returns></returns>
        public List<CFattoreRischio> GetFattoriRischioAttivita(ECategoriaFattoreRischio cat, List<CFattoreRischio> fattoriDelSettore)
        {
            List<CFattoreRischio> result = new List<CFattoreRischio>();
            // Keeps activity and chemical factors of the requested category. All other factor
            // types are dropped.
            foreach (CFattoreRischio f in fattoriDelSettore)
                if (f is CFattoreRischioAttivita || f is CFattoreRischioChimico)
                    if (f.Categoria == cat) 
                        result.Add(f);
            // The result is ordered by PosizioneTemp, not by position in this sector.
            result.Sort(new Comparison<CFattoreRischio>(FattoriComparisonTemp));
            return result;
        }

        /// <summary>
        /// Ottiene tutti i fattori attrezzatura (sub) definiti sotto una determinata attività
        /// definiti nel settore a partire dalla lista dei fattori del settore specificata.
        /// </summary>
        /// <returns></returns>
        public List<CFattoreRischio> GetFattoriRischioAttivitaAttr(List<CFattoreRischio> fattoriDelSettore, CFattoreRischioAttivita fra)
        {
            List<CFattoreRischio> result = new List<CFattoreRischio>();
            foreach (CFattoreRischio f in fattoriDelSettore)
                if (f is CFattoreRischioAttivitaAttrezzatura)
                    if ((f as CFattoreRischioAttivitaAttrezzatura).FattoreOwner.ID == fra.ID)
                        result.Add(f);
            result.Sort(new Comparison<CFattoreRischio>(FattoriComparisonTemp));
            return result;
        }

        /// <summary>
        /// Ottiene tutti i fattori di rischio di Reparto
        /// definiti nel settore a partire dalla lista dei fattori del settore specificata.
        /// </summary>
        /// <returns></returns>
        public List<CFattoreRischio> GetFattoriRischioReparto(ECategoriaFattoreRischio cat, List<CFattoreRischio> fattoriDelSettore)
        {
            List<CFattoreRischio> result = new List<CFattoreRischio>();
            foreach (CFattoreRischio f in fattoriDelSettore)
                if (f is CFattoreRischioReparto)
                    if (f.Categoria == cat)
                        result.Add(f);
            result.Sort(new Comparison<CFattoreRischio>(FattoriComparisonTemp));
            return result;
        }

        /// <summary>
        /// Ottiene tutti i fattori di rischio Reparto definiti 
        /// nel settore a partire da un fattoriGenericiProvider.
        /// Destinato alla costruzione di tutele applicative
        /// </summary>
        /// <param name="cat"></param>
        /// <param name="fattoriGenericiProvider"></param>
        /// <returns></returns>
        public List<CFattoreRischio> GetFattoriRischioReparto(ECategoriaFattoreRischio cat, IFattoriGenericiProvider fattoriGenericiProvider)
        {
            // The sector's own linked factors go in first, then the provider's generic factors of
            // the same category that are not already present.
            List<CFattoreRischio> result = new List<CFattoreRischio>();

            // Elenco dei fattori di rischio definiti nel settore
            foreach (CFattoreRischioLink flink in this.FattoriRischioLink)
                if (flink.Fattore is CFattoreRischioReparto)
                    if (flink.Fattore.Categoria == cat)
                        result.Add(flink.Fattore);

            // Elenco dei fattori di rischio NON definiti nel settore predefiniti dalla classe provider
            List<CFattoreRischioReparto> reparti = fattoriGenericiProvider.GetFattoriReparto();
            foreach (CFattoreRischioReparto f in reparti)
            {
                // Contains relies on the factor type's equality, so a provider factor already
                // linked to the sector is added only once.
                if (f.Categoria == cat && !result.Contains(f))
                {
                    result.Add(f);
                }
            }
            // Unlike the list-based overloads, this merged result is ordered by position in this
            // sector.
            result.Sort(new Comparison<CFattoreRischio>(FattoriComparison));
            return result;
        }

        /// <summary>
        /// Ottiene tutti i fattori di rischio attività definiti 
        /// nel settore a partire da un fattoriGenericiProvider.
        /// Destinato alla costruzione di tutele applicative
        /// </summary>
        /// <param name="cat"></param>
        /// <param name="fattoriGenericiProvider"></param>
        /// <returns></returns>
        public List<CFattoreRischio> GetFattoriRischioAttivita(ECategoriaFattoreRischio cat, IFattoriGenericiProvider fattoriGenericiProvider)
        {
            List<CFattoreRischio> result = new List<CFattoreRischio>();

            // Elenco dei fattori di rischio definiti nel settore
            foreach (CFattoreRischioLink flink in this.FattoriRischioLink)
                if (flink.Fattore is CFattoreRischioAttivita || flink.Fattore is CFattoreRischioChimico)
                    if (flink.Fattore.Categoria == cat) result.Add(flink.Fattore);

            // Elenco dei fattori di rischio NON definiti nel settore predefiniti dalla classe provider
            List<CFattoreRischioAttivita> attivita = fattoriGenericiProvider.GetFattoriAttivita();
            foreach (CFattoreRischioAttivita f in attivita)
            {
                if (f.Categoria == cat && !result.Contains(f))
                {
                    result.Add(f);
                }
            }
            result.Sort(new Comparison<CFattoreRischio>(FattoriComparison));
            return result;
        }

        public void RemoveFattoreLink(CFattoreRischio f)
        {
            // Only the first link whose factor ID matches is removed. The loop stops right after
            // Remove because the list has changed under the enumerator. If nothing matches, the
            // list is left unchanged.
            foreach (CFattoreRischioLink fr in FattoriRischioLink)
                if (fr.Fattore.ID == f.ID)
                {
                    FattoriRischioLink.Remove(fr);
                    break;
                }
        }

        public void RemoveRischioLink(CRischio r)
        {
            // Same pattern for risk links: the first link whose risk ID matches is removed, then
            // the loop exits.
            foreach (CRischioLink rr in RischiLink)
                if (rr.Rischio.ID == r.ID)
                {
                    RischiLink.Remove(rr);
                    break;
                }
        }

        public override int GetHashCode()
        {
            // Depends only on the type name and Nome, so two sectors with the same name hash the
            // same whatever their IDs.
            return (this.GetType().FullName + "|" + Nome + "|" + Nome).GetHashCode();
        }

        public static Image Image16
        {
            get { return NodeImages.DbSettore_16; }
        }
    }
}
