/*
 * Models one area assessed for fire risk, with descriptive text fields, three probability ratings,
 * a nullable CPI flag and three child collections: control activities, combustible materials and
 * ignition sources. The three ratings multiply into a numeric index. FasciaRischio maps that index
 * to a band, and the band drives the label text, the colour and the consistency check against
 * HasCPI. The materials and sources setters, and AddAttivitaControlloVVFF, point each child back
 * at this area. Display helpers flatten the collections into strings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ProjectBase.Utils;

namespace DvrDesign.Core.Domain.VRI
{
    public class CAmbienteIncendio : DomainObject<int>
    {
        private string m_nome;
        private int m_rischioIncendioId;
        private string m_numPersonePresenti;
        private string m_impiantiMacchineUtilizzate;
        private string m_magazziniDepositiArchivi;
        private string m_localiImpiantiTecnologici;
        private string m_noteCPI;
        private string m_misureMateriali;
        private string m_misureSorgenti;

        private EProbabilita m_probInnesco;
        private EProbabilita m_probPropagazione;
        private EProbabilita m_probCoinvolgimentoPersone;
        private string m_vieUsciteEmergenza;
        private string m_segnalazioneIncendio;
        private string m_sistemiSpegnimento;

        /// <summary>
        /// Holds link objects that pair this area with a control activity; outside code adds them
        /// through AddAttivitaControlloVVFF.
        /// </summary>
        private IList<CAttivitaControlloVFAmbiente> m_attivitaControllo = new List<CAttivitaControlloVFAmbiente>();
        /// <summary>
        /// Null means the CPI status has not been stated, and LivelloIncoerenteConCPI then reports
        /// no inconsistency.
        /// </summary>
        private bool? m_hasCPI = null;


        private IList<CMaterialeCombustibile> m_materialiCombustibili = new List<CMaterialeCombustibile>();

        private IList<CSorgenteInnesco> m_sorgentiInnesco = new List<CSorgenteInnesco>();



        public CAmbienteIncendio()
            : base()
        {
        }

        public EProbabilita ProbInnesco
        {
            get { return m_probInnesco; }
            set { m_probInnesco = value; }
        }

        public EProbabilita ProbPropagazione
        {
            get { return m_probPropagazione; }
            set { m_probPropagazione = value; }
        }

        public EProbabilita ProbCoinvolgimentoPersone
        {
            get { return m_probCoinvolgimentoPersone; }
            set { m_probCoinvolgimentoPersone = value; }
        }

        /// <summary>
        /// Turns a rating into a label carrying its weight; any other value, such as an unset
        /// default, falls through to "----".
        /// </summary>
        public static string ProbabilitaToString(EProbabilita p)
        {
            if (p == EProbabilita.bassa) return "Bassa 1";
            if (p == EProbabilita.media) return "Media 2";
            if (p == EProbabilita.alta) return "Alta 3";

            return "----";
        }

        /// <summary>
        /// Uses the same fallback as ProbabilitaToString: values that are not one of the three
        /// ratings come out light grey.
        /// </summary>
        public static Color ProbabilitaToColor(EProbabilita p)
        {
            if (p == EProbabilita.bassa) return Color.LimeGreen;
            if (p == EProbabilita.media) return Color.Gold;
            if (p == EProbabilita.alta) return Color.Red;

            return Color.LightGray;
        }

        public int LivelloRischioIndice
        {
            // Multiplies the underlying integer values of the three ratings, so any rating stored
            // as 0 makes the whole index 0. Example: values 2, 3 and 1 give 6, which FasciaRischio
            // puts in medio.
            get { return ((int)ProbInnesco) * ((int)ProbPropagazione) * ((int)ProbCoinvolgimentoPersone); }
        }
        public bool LivelloIncoerenteConCPI
        {
            get
            {
                // When the CPI status is unknown, no inconsistency is ever flagged.
                if (HasCPI == null) return false;

                // Flags an area that has a CPI while its band compares below medio by underlying
                // enum value.
                if (HasCPI.Value == true
                    && FasciaRischio(LivelloRischioIndice) < EValIncendio.medio)
                    return true;
                return false;
            }
        }

        public string LivelloRischio
        {
            get
            {
                // Computes the index once; FasciaRischio has no side effects, so calling it in
                // each branch always yields the same band.
                int r = LivelloRischioIndice;
                if (FasciaRischio(r) == EValIncendio.basso)
                    return "BASSO " + r;

                if (FasciaRischio(r) == EValIncendio.medio)
                    return "MEDIO " + r;

                if (FasciaRischio(r) == EValIncendio.elevato)
                    return "ELEVATO " + r;

                // Reached when the index is 0 or negative, which FasciaRischio maps to undef.
                return "INDEFINITO";
            }
        }

        /// <summary>
        /// Uses fixed thresholds: 0 or below is undef, 1 to 5 is basso, 6 to 8 is medio, and 9 or
        /// more is elevato. Examples: 4 gives basso, 8 gives medio, 9 gives elevato.
        /// </summary>
        public static EValIncendio FasciaRischio(int indice)
        {
            if (indice <= 0) return EValIncendio.undef;
            if (indice < 6) return EValIncendio.basso;
            if (indice < 9) return EValIncendio.medio;
            return EValIncendio.elevato;
        }

        /// <summary>
        /// Uses the same palette as ProbabilitaToString's colours, so a band and a rating of
        /// matching level display alike; undef is light grey.
        /// </summary>
        public static Color FasciaRischioToColor(int indice)
        {
            if (FasciaRischio(indice) == EValIncendio.basso) return Color.LimeGreen;
            if (FasciaRischio(indice) == EValIncendio.medio) return Color.Gold;
            if (FasciaRischio(indice) == EValIncendio.elevato) return Color.Red;

            return Color.LightGray;
        }


        public CAmbienteIncendio(string nome)
            : this()
        {
            Nome = nome;
        }

        public string Nome
        {
            get { return m_nome; }
            set { m_nome = value; }
        }

        public string NumPersonePresenti
        {
            get { return m_numPersonePresenti; }
            set { m_numPersonePresenti = value; }
        }

        public string ImpiantiMacchineUtilizzate
        {
            get { return m_impiantiMacchineUtilizzate; }
            set { m_impiantiMacchineUtilizzate = value; }
        }

        public string MagazziniDepositiArchivi
        {
            get { return m_magazziniDepositiArchivi; }
            set { m_magazziniDepositiArchivi = value; }
        }

        public string LocaliImpiantiTecnologici
        {
            get { return m_localiImpiantiTecnologici; }
            set { m_localiImpiantiTecnologici = value; }
        }

        public int RischioIncendioId
        {
            get { return m_rischioIncendioId; }
            set { m_rischioIncendioId = value; }
        }

        public bool? HasCPI
        {
            get { return m_hasCPI; }
            set { m_hasCPI = value; }
        }

        public string NoteCPI
        {
            get { return m_noteCPI; }
            set { m_noteCPI = value; }
        }

        /// <summary>
        /// Builds a fresh link and uses Contains to decide whether it is a duplicate, so the link
        /// type's equality determines what counts as already present. Returns true only when the
        /// link was appended.
        /// </summary>
        public bool AddAttivitaControlloVVFF(CAttivitaControlloVF attivita)
        {
            CAttivitaControlloVFAmbiente tmp = new CAttivitaControlloVFAmbiente();
            tmp.Ambiente = this;

            tmp.Attivita = attivita;

            bool added = !AttivitaControlloVVFF.Contains(tmp);
            if (added) AttivitaControlloVVFF.Add(tmp);

            return added;
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, so changes the caller makes to it act
        /// directly on this area.
        /// </summary>
        public IList<CAttivitaControlloVFAmbiente> GetAttivitaControlloVVFF()
        {
            return AttivitaControlloVVFF;
        }

        protected IList<CAttivitaControlloVFAmbiente> AttivitaControlloVVFF
        {
            get { return m_attivitaControllo; }
            set { m_attivitaControllo = value; }
        }

        public string ElencoAttivitaVVFF
        {
            get
            {
                // Returns a placeholder text in place of an empty string when there are no
                // activities.
                if (AttivitaControlloVVFF.Count == 0) return "<nessuna attività>";
                string ret = "";

                foreach (CAttivitaControlloVFAmbiente att in AttivitaControlloVVFF)
                {
                    if (!String.IsNullOrEmpty(ret)) ret += "; ";
                    // Joins the activity numbers with "; " and no trailing separator. Example:
                    // activities numbered 3 and 7 give "N° 3; N° 7".
                    ret += "N° " + att.Numero;
                }
                return ret;
            }
        }

        public string ElencoTipiAttivitaVVFF
        {
            get
            {
                string ret = "";

                foreach (CAttivitaControlloVFAmbiente att in AttivitaControlloVVFF)
                    ret += (int)(att.TipoAttivitaVVFF) + ";";

                return ret;
            }
        }

        public IList<CMaterialeCombustibile> MaterialiCombustibili
        {
            get { return m_materialiCombustibili; }
            set
            {
                // Sets each material's Ambiente to this area before the list is stored; a null
                // list is stored unchanged.
                if (value != null)
                    foreach (CMaterialeCombustibile m in value)
                        m.Ambiente = this;
                m_materialiCombustibili = value;
            }
        }

        public string MisureMateriali
        {
            get { return m_misureMateriali; }
            set { m_misureMateriali = value; }
        }

        public IList<CSorgenteInnesco> SorgentiInnesco
        {
            get { return m_sorgentiInnesco; }
            set
            {
                // Stores the list, points each source's Ambiente at this area, then stores the
                // same list again; a null value is stored without any back-linking.
                m_sorgentiInnesco = value;
                if (value != null)
                    foreach (CSorgenteInnesco m in value)
                        m.Ambiente = this;

                m_sorgentiInnesco = value;
            }
        }

        public List<CSorgenteInnesco> SorgentiInnescoConMisure
        {
            get
            {
                List<CSorgenteInnesco> ret = new List<CSorgenteInnesco>();
                // Builds a new list on every call, keeping only sources whose MisurePrevProt is
                // non-empty; the result is empty when no source qualifies.
                foreach (CSorgenteInnesco s in SorgentiInnesco)
                    if (!String.IsNullOrEmpty(s.MisurePrevProt)) ret.Add(s);
                return ret;
            }
        }

        public string MisureSorgenti
        {
            get { return m_misureSorgenti; }
            set { m_misureSorgenti = value; }
        }

        public string VieUsciteEmergenza
        {
            get { return m_vieUsciteEmergenza; }
            set { m_vieUsciteEmergenza = value; }
        }



        public string SegnalazioneIncendio
        {
            get { return m_segnalazioneIncendio; }
            set { m_segnalazioneIncendio = value; }
        }

        public string SistemiSpegnimento
        {
            get { return m_sistemiSpegnimento; }
            set { m_sistemiSpegnimento = value; }
        }




        public override int GetHashCode()
        {
            // Combines the type name, the name and the ID into a single string and hashes it.
            // Changing Nome or ID therefore changes the hash, so neither should change while the
            // object sits in a hash-based collection.
            return (GetType().FullName + "|" + m_nome + ID).GetHashCode();
        }
    }
}
