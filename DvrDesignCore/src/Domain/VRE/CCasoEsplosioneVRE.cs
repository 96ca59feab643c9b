/*
 * Models one explosion scenario and derives its risk score from the data entered on it. Ignition
 * sources give ValoreK and ProdSi, which together with ZonaDurata give the probability class.
 * Cloud confinement and maximum pressure give the coefficient f, which together with the volume
 * gives the damage distance; that distance, people involvement and environment then give the
 * damage class. Rischio multiplies the two classes, and RischioEntita and ColoreRischio map the
 * product to a level and a display colour. Derived values are recomputed on every read, with no
 * caching; a null number or an undefined choice along the chain makes the result null, and the
 * source list fills itself with thirteen standard sources when first read while empty.
 */
namespace DvrDesign.Core.Domain.VRE
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using ProjectBase.Data;
    using ProjectBase.Utils;

    /// <summary>
    /// Caso di esplosione.
    /// </summary>
    public class CCasoEsplosioneVRE : DomainObject<int>
    {
        /// <summary>
        /// Nome.
        /// </summary>
        private string m_Nome;

        /// <summary>
        /// Elemento esplosione.
        /// </summary>
        private CElementoEsplosione m_ElementoEsplosione;

        /// <summary>
        /// Zona.
        /// </summary>
        private ETipoZona m_Zona = ETipoZona.indefinita;

        /// <summary>
        /// Coinvolgimento persone.
        /// </summary>
        private ETipoCoinvolgimentoPersone m_CoinvolgimentoPersone = ETipoCoinvolgimentoPersone.indefinito;

        /// <summary>
        /// Ambiente.
        /// </summary>
        private ETipoAmbiente m_Ambiente = ETipoAmbiente.indefinito;

        /// <summary>
        /// Confinamento nube ATEX.
        /// </summary>
        private ETipoConfinamentoNube m_ConfinamentoNube = ETipoConfinamentoNube.indefinito;

        /// <summary>
        /// Sorgenti di accensione.
        /// </summary>
        private IList<CSorgenteAccensioneVRE> m_Sorgenti = new List<CSorgenteAccensioneVRE>();

        /// <summary>
        /// Misure.
        /// </summary>
        private IList<CCasoMisuraVRE> m_Misure = new List<CCasoMisuraVRE>();

        /// <summary>
        /// Processi interessati.
        /// </summary>
        private string m_ProcessiInteressati;

        /// <summary>
        /// Descrizione zona.
        /// </summary>
        private string m_ZonaDescrizione;

        /// <summary>
        /// Durata zona.
        /// </summary>
        private int? m_ZonaDurata;

        /// <summary>
        /// Dimensione zona.
        /// </summary>
        private string m_ZonaDimensione;

        /// <summary>
        /// Forma zona.
        /// </summary>
        private string m_ZonaForma;

        /// <summary>
        /// Pressionme massima esplosione.
        /// </summary>
        private double? m_PressMaxEsplosione;

        /// <summary>
        /// Volume esplosione.
        /// </summary>
        private double? m_VolumeEsplosione;

        /// <summary>
        /// Trascurabile.
        /// </summary>
        private bool m_Trascurabile;

        /// <summary>
        /// Note trascurabile.
        /// </summary>
        private string m_NoteTrascurabile;

        /// <summary>
        /// Descrizione zona immagine.
        /// </summary>
        private string m_ZonaImmagineDescrizione;

        /// <summary>
        /// Gets or sets nome.
        /// </summary>
        public string Nome
        {
            get
            {
                return m_Nome;
            }

            set
            {
                // Nome is part of the string hashed by GetHashCode, together with the type name
                // and ID, so changing Nome or ID while the case is inside a hash-based collection
                // leaves it filed under the old hash.
                m_Nome = value;
            }
        }

        /// <summary>
        /// Gets or sets processi interessati.
        /// </summary>
        public string ProcessiInteressati
        {
            get
            {
                return m_ProcessiInteressati;
            }

            set
            {
                m_ProcessiInteressati = value;
            }
        }

        /// <summary>
        /// Get image.
        /// </summary>
        /// <param name="binMan">Bin manager.</param>
        /// <returns>Image.</returns>
        public Image GetImage(IBinManager binMan)
        {
            // The image is not held on this object. It is fetched from binMan under the
            // explosion-image kind, this case's ID and a fixed field name, so two cases with the
            // same ID address the same image; binMan must be non-null.
            return binMan.GetImage(ETipoBinData.img_esplosione, this.ID, "ZonaImmagine");
        }

        /// <summary>
        /// Set image.
        /// </summary>
        /// <param name="binMan">Bin manager.</param>
        /// <param name="img">Image.</param>
        public void SetImage(IBinManager binMan, Image img)
        {
            // Writes under the same three-part key that GetImage reads, so the kind, the ID and
            // the field name must stay the same in both methods.
            binMan.SetImage(ETipoBinData.img_esplosione, this.ID, "ZonaImmagine", img);
        }

        /// <summary>
        /// Gets or sets zona.
        /// </summary>
        public ETipoZona Zona
        {
            get
            {
                return m_Zona;
            }

            set
            {
                m_Zona = value;
            }
        }

        /// <summary>
        /// Gets or sets zona durata.
        /// </summary>
        public int? ZonaDurata
        {
            get
            {
                // The duration is a multiplier in IndiceProbabilita and Probabilita; a null
                // duration makes both of them null.
                return m_ZonaDurata;
            }

            set
            {
                m_ZonaDurata = value;
            }
        }

        /// <summary>
        /// Gets or sets pressione massima esplosione.
        /// </summary>
        public double? PressMaxEsplosione
        {
            get
            {
                return m_PressMaxEsplosione;
            }

            set
            {
                m_PressMaxEsplosione = value;
            }
        }

        /// <summary>
        /// Gets or sets volume esplosione.
        /// </summary>
        public double? VolumeEsplosione
        {
            get
            {
                return m_VolumeEsplosione;
            }

            set
            {
                m_VolumeEsplosione = value;
            }
        }

        /// <summary>
        /// Gets or sets coinvolgimento persone.
        /// </summary>
        public ETipoCoinvolgimentoPersone CoinvolgimentoPersone
        {
            get
            {
                return m_CoinvolgimentoPersone;
            }

            set
            {
                m_CoinvolgimentoPersone = value;
            }
        }

        /// <summary>
        /// Gets or sets Ambiente.
        /// </summary>
        public ETipoAmbiente Ambiente
        {
            get
            {
                return m_Ambiente;
            }

            set
            {
                m_Ambiente = value;
            }
        }

        /// <summary>
        /// Gets or sets Confinamento.
        /// </summary>
        public ETipoConfinamentoNube ConfinamentoNube
        {
            get
            {
                return m_ConfinamentoNube;
            }

            set
            {
                m_ConfinamentoNube = value;
            }
        }

        /// <summary>
        /// Gets coefficiente f.
        /// </summary>
        public double? CoeffF
        {
            get
            {
                // Recomputed on every read from ConfinamentoNube and PressMaxEsplosione; it is
                // null when confinement is undefined or the pressure is unset.
                return CalcolaCoeffF();
            }
        }

        /// <summary>
        /// Gets valore k.
        /// </summary>
        public double ValoreK
        {
            get
            {
                // Counts the sources that pass the filter below; only this count drives K, not the
                // values themselves.
                int contaSorgenti = 0;

                // Goes through GetSorgenti rather than the field, so reading K on a case whose
                // list is empty first fills it with the default sources, all of them counted only
                // if their Valore is positive.
                foreach (CSorgenteAccensioneVRE sorgenteCorrente in GetSorgenti())
                {
                    // ATTENZIONE: consideriamo solo le sorgenti con valore > 0
                    if (sorgenteCorrente.Valore > 0)
                    {
                        contaSorgenti++;
                    }
                }

                // Each counted source adds 0.1 to a base of 1. For example, three positive sources
                // give 1 + 0.3 = 1.3, and none gives exactly 1.
                return 1 + (0.1 * contaSorgenti);
            }
        }

        /// <summary>
        /// Gets prodotto SI.
        /// </summary>
        public double ProdSi
        {
            get
            {
                // The product starts at 1, so with no qualifying source ProdSi is 1 rather than 0.
                double totale = 1.0;

                foreach (CSorgenteAccensioneVRE sorgenteCorrente in GetSorgenti())
                {
                    // ATTENZIONE: consideriamo solo le sorgenti con valore > 0
                    if (sorgenteCorrente.Valore > 0)
                    {
                        // For example, values 2 and 3 give 1 × 2 × 3 = 6. Skipped sources leave
                        // the product unchanged instead of zeroing it.
                        totale = totale * sorgenteCorrente.Valore;
                    }
                }

                return totale;
            }
        }

        /// <summary>
        /// Gets indice di probabilità.
        /// </summary>
        public double? IndiceProbabilita
        {
            get
            {
                // Example: K = 1.3 and ProdSi = 6 give 7.8.
                double indice = ValoreK * ProdSi;
                // Lifted multiplication, so a null ZonaDurata yields null. With a duration of 100
                // the example gives 780. Unlike Probabilita, this property ignores Trascurabile.
                return m_ZonaDurata * indice;
            }
        }

        /// <summary>
        /// Gets probabilità.
        /// </summary>
        public int? Probabilita
        {
            get
            {
                // A negligible case has no probability class. Rischio reports 0 for it through its
                // own branch, without reading this property.
                if (Trascurabile == true)
                {
                    return null;
                }

                // Without a duration the index cannot be formed, so there is no class.
                if (!m_ZonaDurata.HasValue)
                {
                    return null;
                }

                // Same product as IndiceProbabilita, computed again here; for example 1.3 × 6 ×
                // 100 = 780.
                double? indice = ValoreK * ProdSi * m_ZonaDurata;
                
                // The tests run in order and the first match wins. An index of 780 fails this test
                // and lands in class 2 below.
                if (1 <= indice && indice <= 600)
                {
                    return 1;
                }

                if (600 < indice && indice <= 2900)
                {
                    return 2;
                }

                // Only indices above 2900 reach this test, because the two tests before it take
                // every lower value from 1 upward. For example, 4000 gives class 3.
                if (299 < indice && indice <= 5000)
                {
                    return 3;
                }

                // Every index above 5000 is class 4; there is no upper bound.
                if (indice > 5000)
                {
                    return 4;
                }

                // Indices below 1, such as 0 from a zero duration, match no band and give null.
                return null;
            }
        }

        /// <summary>
        /// Gets distanza danno.
        /// </summary>
        public double? DistanzaDanno
        {
            get
            {
                // Recomputed on every read. It is null when the volume or the coefficient f is
                // missing.
                return CalcolaDistanzaDanno();
            }
        }

        /// <summary>
        /// Gets sorgenti.
        /// </summary>
        /// <returns>Sorgenti.</returns>
        public IList<CSorgenteAccensioneVRE> GetSorgenti()
        {
            // Lazy fill: an empty list receives the thirteen standard sources. The list must be
            // non-null, since its Count is read directly. Assigning an empty list makes the next
            // call fill it again.
            if (Sorgenti.Count == 0)
            {
                InizializzaSorgenti();
            }

            // Returns the live list, not a copy, so callers that add, remove or edit sources
            // change this case directly.
            return Sorgenti;
        }

        /// <summary>
        /// Gets or sets a value indicating whether is Sorgenti.
        /// </summary>
        public IList<CSorgenteAccensioneVRE> Sorgenti
        {
            // The getter is private, so outside code reads the list through GetSorgenti, which
            // ensures the defaults are present. The setter is public and replaces the whole list.
            private get
            {
                return m_Sorgenti;
            }

            set
            {
                m_Sorgenti = value;
            }
        }

        /// <summary>
        /// Gets or sets ElementoEsplosione.
        /// </summary>
        public CElementoEsplosione ElementoEsplosione
        {
            get
            {
                return m_ElementoEsplosione;
            }

            set
            {
                m_ElementoEsplosione = value;
            }
        }

        /// <summary>
        /// Gets or sets zonaDescrizione.
        /// </summary>
        public string ZonaDescrizione
        {
            get
            {
                return m_ZonaDescrizione;
            }

            set
            {
                m_ZonaDescrizione = value;
            }
        }

        /// <summary>
        /// Gets or sets zonaDimensione.
        /// </summary>
        public string ZonaDimensione
        {
            get
            {
                return m_ZonaDimensione;
            }

            set
            {
                m_ZonaDimensione = value;
            }
        }

        /// <summary>
        /// Gets or sets zona Forma.
        /// </summary>
        public string ZonaForma
        {
            get
            {
                return m_ZonaForma;
            }

            set
            {
                m_ZonaForma = value;
            }
        }

        /// <summary>
        /// Clonazione.
        /// </summary>
        /// <returns>Nuova.</returns>
        public CCasoEsplosioneVRE Clone()
        {
            // MemberwiseClone copies fields shallowly. The clone keeps the same ID and shares the
            // Sorgenti and Misure lists and the ElementoEsplosione object, so a source edited
            // through either case changes both. The shared sources still point back to the
            // original case.
            return this.MemberwiseClone() as CCasoEsplosioneVRE;
        }

        /// <summary>
        /// Gets danno.
        /// </summary>
        public int? Danno
        {
            get
            {
                // Recomputed on every read; null when the case is negligible or an input is
                // missing.
                return CalcolaDanno();
            }
        }

        /// <summary>
        /// Rischio.
        /// </summary>
        public int? Rischio
        {
            get
            {
                // A negligible case scores 0 without consulting probability or damage, since both
                // of those return null for it.
                if (!Trascurabile)
                {
                    int? p = this.Probabilita;
                    int? d = this.Danno;

                    // If either class is missing, the risk is undefined rather than 0.
                    if (!p.HasValue || !d.HasValue)
                    {
                        return null;
                    }

                    // Probability class times damage class; for example 2 × 3 = 6.
                    return p.Value * d.Value;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Rischio entità.
        /// </summary>
        public ETipoEntitaRischio RischioEntita
        {
            get
            {
                // Probabilita yields 1 to 4 and Danno yields 0 to 4, so every product they can
                // form appears among the cases below. A risk of 6, for example, maps to medio.
                switch (this.Rischio)
                {
                    case null:
                        return ETipoEntitaRischio.indefinito;
                    case 0:
                        return ETipoEntitaRischio.trascurabile;
                    case 1:
                        return ETipoEntitaRischio.minimo;
                    case 2:
                    case 3:
                        return ETipoEntitaRischio.basso;
                    case 4:
                    case 6:
                    case 8:
                        return ETipoEntitaRischio.medio;
                    case 9:
                    case 12:
                    case 16:
                        return ETipoEntitaRischio.elevato;
                    // Any other value triggers a Trace assertion and then falls back to
                    // indefinito.
                    default:
                        System.Diagnostics.Trace.Assert(false, "Rischi - valore del rischio non previsto");
                        return ETipoEntitaRischio.indefinito;
                }
            }
        }

        /// <summary>
        /// Gets colore rischio.
        /// </summary>
        public Color ColoreRischio
        {
            get
            {
                // The colour follows RischioEntita: a risk of 6 (medio) shows yellow, and a null
                // or zero risk shows white.
                switch (this.RischioEntita)
                {
                    case ETipoEntitaRischio.indefinito:
                        return Color.White;
                    case ETipoEntitaRischio.trascurabile:
                        return Color.White;
                    case ETipoEntitaRischio.minimo:
                        return Color.LightCyan;
                    case ETipoEntitaRischio.basso:
                        // Pure green, given as RGB components.
                        return Color.FromArgb(0, 255, 0);
                    case ETipoEntitaRischio.medio:
                        return Color.Yellow;
                    case ETipoEntitaRischio.elevato:
                        return Color.Red;
                    default:
                        System.Diagnostics.Trace.Assert(false, "GetColoreRischio - valore del rischio non previsto");
                        // Reached only for a level not listed above, after the assertion.
                        return Color.Empty;
                }
            }
        }

        /// <summary>
        /// Gets or sets trascurabile.
        /// </summary>
        public bool Trascurabile
        {
            get
            {
                return m_Trascurabile;
            }

            set
            {
                m_Trascurabile = value;
            }
        }

        /// <summary>
        /// Gets or sets note trascurabile.
        /// </summary>
        public string NoteTrascurabile
        {
            get
            {
                return m_NoteTrascurabile;
            }

            set
            {
                m_NoteTrascurabile = value;
            }
        }

        /// <summary>
        /// Gets or sets descrizione zona immagine.
        /// </summary>
        public string ZonaImmagineDescrizione
        {
            get
            {
                return m_ZonaImmagineDescrizione;
            }

            set
            {
                m_ZonaImmagineDescrizione = value;
            }
        }

        /// <summary>
        /// Gets or sets Misure.
        /// </summary>
        public IList<CCasoMisuraVRE> Misure
        {
            get
            {
                return m_Misure;
            }

            set
            {
                m_Misure = value;
            }
        }

        /// <summary>
        /// Ritorna il numero di sorgenti con punteggio <> 0.
        /// </summary>
        /// <returns>Numero.</returns>
        public int NSorgentiSelezionate()
        {
            // Counts sources by whether Punteggio is set. ValoreK and ProdSi filter by positive
            // Valore instead, so the two counts can differ for the same list.
            int nSorgenti = 0;

            foreach (CSorgenteAccensioneVRE sorgente in GetSorgenti())
            {
                // Any Punteggio other than indefinito counts as selected.
                if (sorgente.Punteggio != ETipoPunteggioSorgenteVRE.indefinito)
                {
                    nSorgenti++;
                }
            }

            return nSorgenti;
        }

        /// <summary>
        /// Inizializza sorgenti.
        /// </summary>
        private void InizializzaSorgenti()
        {
            // Called only from GetSorgenti when the list is empty. Adds thirteen sources in fixed
            // order, with codes S001 to S013 and positions 1 to 13, grouped as electrical, heat,
            // waves and reactions. It appends to the field, so the list must already exist.
            CSorgenteAccensioneVRE sorgenteTmp = new CSorgenteAccensioneVRE();
            sorgenteTmp.Nome = "Elettricità statica";
            sorgenteTmp.Codice = "S001";
            sorgenteTmp.GruppoSorgente = ETipoGruppoSorgente.elettrico;
            sorgenteTmp.Posizione = 1;
            m_Sorgenti.Add(sorgenteTmp);
            // Each source is linked back to this case after it is added, so a source reached
            // through the list can find its case.
            sorgenteTmp.CasoEsplosione = this;

            sorgenteTmp = new CSorgenteAccensioneVRE();
            sorgenteTmp.Nome = "Materiale elettrico (scintille, archi, sovratemperature)";
            sorgenteTmp.Codice = "S002";
            sorgenteTmp.GruppoSorgente = ETipoGruppoSorgente.elettrico;
            sorgenteTmp.Posizione = 2;
            m_Sorgenti.Add(sorgenteTmp);
            sorgenteTmp.CasoEsplosione = this;

            sorgenteTmp = new CSorgenteAccensioneVRE();
            sorgenteTmp.Nome = "Fulmine";
            sorgenteTmp.Codice = "S003";
            sorgenteTmp.GruppoSorgente = ETipoGruppoSorgente.elettrico;
            sorgenteTmp.Posizione = 3;
            // Only this source sets SemprePresente explicitly; the others keep whatever default
            // CSorgenteAccensioneVRE gives them.
            sorgenteTmp.SemprePresente = false;
            m_Sorgenti.Add(sorgenteTmp);
            sorgenteTmp.CasoEsplosione = this;

            sorgenteTmp = new CSorgenteAccensioneVRE();
            sorgenteTmp.Nome = "Superfici calde";
            sorgenteTmp.Codice = "S004";
            sorgenteTmp.GruppoSorgente = ETipoGruppoSorgente.calore;
            sorgenteTmp.Posizione = 4;
            m_Sorgenti.Add(sorgenteTmp);
            sorgenteTmp.CasoEsplosione = this;

            sorgenteTmp = new CSorgenteAccensioneVRE();
            sorgenteTmp.Nome = "Scintille di origine meccanica";
            sorgenteTmp.Codice = "S005";
            sorgenteTmp.GruppoSorgente = ETipoGruppoSorgente.calore;
            sorgenteTmp.Posizione = 5;
            m_Sorgenti.Add(sorgenteTmp);
            sorgenteTmp.CasoEsplosione = this;

            sorgenteTmp = new CSorgenteAccensioneVRE();
            sorgenteTmp.Nome = "Fiamme e gas caldi";
            sorgenteTmp.Codice = "S006";
            sorgenteTmp.GruppoSorgente = ETipoGruppoSorgente.calore;
            sorgenteTmp.Posizione = 6;
            m_Sorgenti.Add(sorgenteTmp);
            sorgenteTmp.CasoEsplosione = this;

            sorgenteTmp = new CSorgenteAccensioneVRE();
            sorgenteTmp.Nome = "Correnti elettriche vaganti, corrosione catodica";
            sorgenteTmp.Codice = "S007";
            sorgenteTmp.GruppoSorgente = ETipoGruppoSorgente.calore;
            sorgenteTmp.Posizione = 7;
            m_Sorgenti.Add(sorgenteTmp);
            sorgenteTmp.CasoEsplosione = this;

            sorgenteTmp = new CSorgenteAccensioneVRE();
            sorgenteTmp.Nome = "Campi elettromagnetici con frequenza compresa  tra 300 GigaHz e 3 PetaHz";
            sorgenteTmp.Codice = "S008";
            sorgenteTmp.GruppoSorgente = ETipoGruppoSorgente.onde;
            sorgenteTmp.Posizione = 8;
            m_Sorgenti.Add(sorgenteTmp);
            sorgenteTmp.CasoEsplosione = this;

            sorgenteTmp = new CSorgenteAccensioneVRE();
            sorgenteTmp.Nome = "Onde elettromagnetiche a radiofrequenza (RF) da tra 10 KHz e 3 TeraHz";
            sorgenteTmp.Codice = "S009";
            sorgenteTmp.GruppoSorgente = ETipoGruppoSorgente.onde;
            sorgenteTmp.Posizione = 9;
            m_Sorgenti.Add(sorgenteTmp);
            sorgenteTmp.CasoEsplosione = this;

            sorgenteTmp = new CSorgenteAccensioneVRE();
            sorgenteTmp.Nome = "Radiazioni ionizzanti";
            sorgenteTmp.Codice = "S010";
            sorgenteTmp.GruppoSorgente = ETipoGruppoSorgente.onde;
            sorgenteTmp.Posizione = 10;
            m_Sorgenti.Add(sorgenteTmp);
            sorgenteTmp.CasoEsplosione = this;

            sorgenteTmp = new CSorgenteAccensioneVRE();
            sorgenteTmp.Nome = "Ultrasuoni";
            sorgenteTmp.Codice = "S011";
            sorgenteTmp.GruppoSorgente = ETipoGruppoSorgente.onde;
            sorgenteTmp.Posizione = 11;
            m_Sorgenti.Add(sorgenteTmp);
            sorgenteTmp.CasoEsplosione = this;

            sorgenteTmp = new CSorgenteAccensioneVRE();
            sorgenteTmp.Nome = "Compressione adiabatica e onde d'urto";
            sorgenteTmp.Codice = "S012";
            sorgenteTmp.GruppoSorgente = ETipoGruppoSorgente.onde;
            sorgenteTmp.Posizione = 12;
            m_Sorgenti.Add(sorgenteTmp);
            sorgenteTmp.CasoEsplosione = this;

            sorgenteTmp = new CSorgenteAccensioneVRE();
            sorgenteTmp.Nome = "Reazioni esotermiche";
            sorgenteTmp.Codice = "S013";
            sorgenteTmp.GruppoSorgente = ETipoGruppoSorgente.reazioni;
            sorgenteTmp.Posizione = 13;
            m_Sorgenti.Add(sorgenteTmp);
            sorgenteTmp.CasoEsplosione = this;
        }

        /// <summary>
        /// Calcola divisore.
        /// </summary>
        /// <returns>Valore.</returns>
        private double? DivisoreCaso()
        {
            // Divisor D in the formula of CalcolaCoeffF, chosen by cloud confinement. It grows
            // from unconfined to fully confined.
            switch (m_ConfinamentoNube)
            {

                case ETipoConfinamentoNube.non_confinata:
                    return 0.98;

                case ETipoConfinamentoNube.parz_confinata:
                    return 1.09;

                case ETipoConfinamentoNube.compl_confinata:
                    return 1.19;

                // Caso: nessuna selezione
                default:
                    // Undefined confinement gives no divisor, which makes CoeffF, DistanzaDanno,
                    // Danno and Rischio null.
                    return null;
            }
        }

        /// <summary>
        /// Calcola fattore correttivo.
        /// </summary>
        /// <returns>Valore.</returns>
        private double? FattCorrCaso()
        {
            // Correction term Cf, added after the division. It is negative for unconfined and
            // partly confined clouds and positive for fully confined ones.
            switch (m_ConfinamentoNube)
            {
                case ETipoConfinamentoNube.non_confinata:
                    return -1.48;

                case ETipoConfinamentoNube.parz_confinata:
                    return -0.33;

                case ETipoConfinamentoNube.compl_confinata:
                    return 0.33;

                // Caso: nessuna selezione
                default:
                    return null;
            }
        }

        /// <summary>
        /// Calcola fattore f.
        /// </summary>
        /// <returns>Valore.</returns>
        private double? CalcolaCoeffF()
        {
            // Calcolo fattore f
            // Standard: f = 10^[logPmax/D + Cf]
            double? Cf = FattCorrCaso();
            // Both terms are null together, since DivisoreCaso and FattCorrCaso switch over the
            // same three cases.
            double? D = DivisoreCaso();
            // All three inputs are required; any missing one gives a null f.
            if (!Cf.HasValue || !D.HasValue || !m_PressMaxEsplosione.HasValue)
            {
                return null;
            }

            double? tmp = 1.0;
            // Worked example for an unconfined cloud with Pmax = 10: log10 10 = 1, then 1 / 0.98 ≈
            // 1.020, plus -1.48 gives ≈ -0.460. A Pmax of 0 gives negative infinity here and so f
            // = 0; a negative Pmax gives NaN.
            tmp = Math.Log10(m_PressMaxEsplosione.Value) / DivisoreCaso() + FattCorrCaso();
            // Raises 10 to the result; for the example, 10^-0.460 ≈ 0.347.
            return Math.Pow(10, tmp.Value);
        }

        /// <summary>
        /// Calcola distanza danno.
        /// </summary>
        /// <returns>Valore.</returns>
        private double? CalcolaDistanzaDanno()
        {
            // Calcolo distanza danno : Dd = f * (V^(1/3))
            if (!m_VolumeEsplosione.HasValue)
            {
                return null;
            }

            // Written as 1.0 / 3.0 so the exponent is a fraction; integer 1 / 3 would be 0 and
            // every distance would equal f.
            double a = 1.0 / 3.0;
            double? tmp1 = CoeffF;
            // Cube root through Math.Pow: a volume of 27 gives 3, and a negative volume gives NaN
            // rather than a negative root.
            double tmp2 = Math.Pow(m_VolumeEsplosione.Value, a);
            if (!tmp1.HasValue)
            {
                return null;
            }

            // Continuing the example, f ≈ 0.347 and V = 27 give Dd ≈ 0.347 × 3 ≈ 1.04.
            return tmp1.Value * tmp2;
        }

        /// <summary>
        /// Calcola danno.
        /// </summary>
        /// <returns>Valore.</returns>
        private int? CalcolaDanno()
        {
            // Valori possibili danno:
            // Esiste la parte con le persone e quella con l'ambiente
            if (Trascurabile == true)
            {
                // A negligible case has no damage class, matching Probabilita.
                return null;
            }

            // Two scores: the first can become non-zero only for a closed environment, the second
            // only for an open one. For a given Ambiente, at most one of them is non-zero.
            int dannoPersone = 0;
            int dannoAmbiente = 0;

            // Calls the method directly instead of the DistanzaDanno property; both give the same
            // value.
            double? distanzaDanno = CalcolaDistanzaDanno();
            // Damage needs the distance and needs both people involvement and environment to be
            // chosen.
            if (!distanzaDanno.HasValue ||
                m_CoinvolgimentoPersone == ETipoCoinvolgimentoPersone.indefinito ||
                m_Ambiente == ETipoAmbiente.indefinito)
            {
                return null;
            }

            // Table for closed environments. With people present, a distance up to 2 gives 3 and
            // above 2 gives 4; with no people, up to 2 gives 1 and above 2 gives 2. Example:
            // present, closed, Dd ≈ 1.04 gives 3. The boundaries at 10 and 50 split bands that end
            // with the same score.
            if (m_CoinvolgimentoPersone == ETipoCoinvolgimentoPersone.presenza
                && m_Ambiente == ETipoAmbiente.chiuso && distanzaDanno <= 2)
            {
                dannoPersone = 3;
            }
            else if (m_CoinvolgimentoPersone == ETipoCoinvolgimentoPersone.presenza &&
                     m_Ambiente == ETipoAmbiente.chiuso && distanzaDanno > 2 && distanzaDanno < 10)
            {
                dannoPersone = 4;
            }
            else if (m_CoinvolgimentoPersone == ETipoCoinvolgimentoPersone.presenza &&
                     m_Ambiente == ETipoAmbiente.chiuso && distanzaDanno >= 10 && distanzaDanno < 50)
            {
                dannoPersone = 4;
            }
            else if (m_CoinvolgimentoPersone == ETipoCoinvolgimentoPersone.presenza &&
                     m_Ambiente == ETipoAmbiente.chiuso && distanzaDanno >= 50)
            {
                dannoPersone = 4;
            }
            else if (m_CoinvolgimentoPersone == ETipoCoinvolgimentoPersone.assenza &&
                     m_Ambiente == ETipoAmbiente.chiuso && distanzaDanno <= 2)
            {
                dannoPersone = 1;
            }
            else if (m_CoinvolgimentoPersone == ETipoCoinvolgimentoPersone.assenza &&
                     m_Ambiente == ETipoAmbiente.chiuso && distanzaDanno > 2 && distanzaDanno < 10)
            {
                dannoPersone = 2;
            }
            else if (m_CoinvolgimentoPersone == ETipoCoinvolgimentoPersone.assenza &&
                     m_Ambiente == ETipoAmbiente.chiuso && distanzaDanno >= 10 && distanzaDanno < 50)
            {
                dannoPersone = 2;
            }
            else if (m_CoinvolgimentoPersone == ETipoCoinvolgimentoPersone.assenza &&
                     m_Ambiente == ETipoAmbiente.chiuso && distanzaDanno >= 50)
            {
                dannoPersone = 2;
            }
            else
            {
                // Open environments, and involvement values other than presenza or assenza, leave
                // this score at 0.
                dannoPersone = 0;
            }

            // Table for open environments. With people present, a distance below 10 gives 3 and 10
            // or more gives 4; with no people, below 10 gives 1 and 10 or more gives 2.
            if (m_CoinvolgimentoPersone == ETipoCoinvolgimentoPersone.presenza &&
                m_Ambiente == ETipoAmbiente.aperto && distanzaDanno <= 2)
            {
                dannoAmbiente = 3;
            }
            else if (
                m_CoinvolgimentoPersone == ETipoCoinvolgimentoPersone.presenza &&
                m_Ambiente == ETipoAmbiente.aperto && distanzaDanno > 2 && distanzaDanno < 10)
            {
                dannoAmbiente = 3;
            }
            else if (
                m_CoinvolgimentoPersone == ETipoCoinvolgimentoPersone.presenza &&
                m_Ambiente == ETipoAmbiente.aperto && distanzaDanno >= 10 && distanzaDanno < 50)
            {
                dannoAmbiente = 4;
            }
            else if (m_CoinvolgimentoPersone == ETipoCoinvolgimentoPersone.presenza &&
                     m_Ambiente == ETipoAmbiente.aperto && distanzaDanno >= 50)
            {
                dannoAmbiente = 4;
            }
            else if (m_CoinvolgimentoPersone == ETipoCoinvolgimentoPersone.assenza &&
                     m_Ambiente == ETipoAmbiente.aperto && distanzaDanno <= 2)
            {
                dannoAmbiente = 1;
            }
            else if (m_CoinvolgimentoPersone == ETipoCoinvolgimentoPersone.assenza &&
                     m_Ambiente == ETipoAmbiente.aperto && distanzaDanno > 2 && distanzaDanno < 10)
            {
                dannoAmbiente = 1;
            }
            else if (m_CoinvolgimentoPersone == ETipoCoinvolgimentoPersone.assenza &&
                     m_Ambiente == ETipoAmbiente.aperto && distanzaDanno >= 10 && distanzaDanno < 50)
            {
                dannoAmbiente = 2;
            }
            else if (m_CoinvolgimentoPersone == ETipoCoinvolgimentoPersone.assenza &&
                     m_Ambiente == ETipoAmbiente.aperto && distanzaDanno >= 50)
            {
                dannoAmbiente = 2;
            }
            else
            {
                // Closed environments leave this score at 0.
                dannoAmbiente = 0;
            }

            // The result lies in 1..4.
            return Math.Max(dannoPersone, dannoAmbiente);
        }

        /// <summary>
        /// Gets descrizione confinamento.
        /// </summary>
        /// <param name="valore">Valore.</param>
        /// <returns>Descrizione.</returns>
        public static string GetDescrizioneConfinamento(ETipoConfinamentoNube valore)
        {
            // These four labels are the ones GetComboTipoNubeValue matches, so each returned label
            // converts back to its own value there.
            switch (valore)
            {
                case ETipoConfinamentoNube.compl_confinata:
                    return "completamente confinata";
                case ETipoConfinamentoNube.parz_confinata:
                    return "parzialmente confinata";
                case ETipoConfinamentoNube.non_confinata:
                    return "non confinata";
                default:
                    // Any value outside the three confinement cases is labelled the same as
                    // indefinito.
                    return "indefinito";
            }
        }

        /// <summary>
        /// Ritorna il valore.
        /// </summary>
        /// <param name="value">Valore.</param>
        /// <returns>Valore.</returns>
        public static ETipoConfinamentoNube GetComboTipoNubeValue(string value)
        {
            // Inverse of GetDescrizioneConfinamento. Matching is exact and case-sensitive.
            switch (value)
            {
                case "completamente confinata":
                    return ETipoConfinamentoNube.compl_confinata;
                case "parzialmente confinata":
                    return ETipoConfinamentoNube.parz_confinata;
                case "non confinata":
                    return ETipoConfinamentoNube.non_confinata;
                case "indefinito":
                    return ETipoConfinamentoNube.indefinito;
                // Any text that matches no label, including null, yields non_confinata rather than
                // indefinito.
                default:
                    // Non ammissibile
                    return ETipoConfinamentoNube.non_confinata;
            }
        }

        /// <summary>
        /// Override di Get Hash Code.
        /// IMPORTANTE MANTENERE PER CASI ESPLOSIONI.
        /// </summary>
        /// <returns>Hash Code.</returns>
        public override int GetHashCode()
        {
            // Devo fare cosi' per poter gestire anche quelle che hanno id
            return (this.GetType().FullName + '|' + Nome + this.ID).GetHashCode();
        }
    }
}
