/*
 * Represents the manual load-lifting risk factor as a document node, keeping an introduction,
 * analysis notes and a task group that pairs the lifting tasks with the rule for combining several
 * of them. Compiti and ProceduraCalcoloMultipli only forward to that group, which is persisted
 * both as text through GruppoCompitiData and in the binary stream. For a given worker,
 * GetDescrSinteticaCompiti turns the age into a band, keeps each task's case for that sex and
 * band, and combines their lifting indices into one rating. OnInspect reports missing
 * introduction, tasks, measures or task evaluations.
 */
using System;
using System.Collections.Generic;
using System.Text;
using mivatix.ActDoc.Core;
using System.Diagnostics;
using DvrDesign.Core.DomainDB;
using ProjectBase.Utils;
using DMSoft.ObjectRepository.Interf;
using System.Runtime.Serialization;

namespace DvrDesign.Core.Domain
{ 
    /// <summary>
    /// Questa classe è utilizzata per rappresentare nel documento un fattore di rischio che
    /// sta all'origine del rischio per i lavoratori: l'attività di sollevamento dei carichi.
    /// I dati specifici della valutazione sono i compiti di sollevamento e la procedura
    /// di calcolo in presenza di compiti multipli.
    /// </summary>
    [Serializable]
    public class CDvrRischioCaricoFisicoNIOSH : CDvrAttivitaFattoreRischio
    {
        #region Metodi interni

        /// <summary>
        /// The task group starts empty with the distinct-tasks procedure, so Compiti and
        /// ProceduraCalcoloMultipli work on a newly built node.
        /// </summary>
        private string m_introduzione;
        private string m_noteAnalisi;
        private GruppoCompiti m_gruppoCompiti = new GruppoCompiti();

        public CDvrRischioCaricoFisicoNIOSH() {}

        /// <summary>
        /// Builds a new activity factor definition in the health category and hands it to the
        /// constructor below, which stores it as Fattore.
        /// </summary>
        public CDvrRischioCaricoFisicoNIOSH(string titolo) : this(new CFattoreRischioAttivita("MIVATIX_ATT", "Attività di sollevamento", ECategoriaFattoreRischio.salute, "Attività di sollevamento")) { }

        public static string ClassDescr
        {
            get { return "Attività di sollevamento"; }
        }

        public static System.Drawing.Image SmallImage
        {
            get { return CActiveDocNode.GetImage(typeof(CDvrRischioCaricoFisicoNIOSH), EImageFormat.img16); }
        }

        public CDvrRischioCaricoFisicoNIOSH(CFattoreRischioAttivita fattore)
            : base(fattore)
        {
            Fattore = fattore;
        }

        public CValNiosh.EProceduraCalcoloMultipli ProceduraCalcoloMultipli
        {
            get { return m_gruppoCompiti.ProceduraCalcoloMultipli; }
            set { m_gruppoCompiti.ProceduraCalcoloMultipli = value; }
        }

        /// <summary>
        /// Gives the display label of a procedure; a value outside the four cases fires
        /// Trace.Assert and returns "????".
        /// </summary>
        public static string ProceduraCalcoloMultipliToString(CValNiosh.EProceduraCalcoloMultipli modo)
        {
            switch (modo)
            {
                case CValNiosh.EProceduraCalcoloMultipli.undef: return "---";
                case CValNiosh.EProceduraCalcoloMultipli.singoliDistinti: return "compiti distinti";
                case CValNiosh.EProceduraCalcoloMultipli.frammisti: return "compiti frammisti";
                case CValNiosh.EProceduraCalcoloMultipli.sequenziali: return "compiti sequenziali";
                default: System.Diagnostics.Trace.Assert(false); return "????";
            }
        }

        public string ProceduraCalcoloMultipliAsString
        {
            get { return ProceduraCalcoloMultipliToString(ProceduraCalcoloMultipli); }
        }

        /// <summary>
        /// Returns the group's own list, so adding or removing tasks on it changes the stored group
        /// directly.
        /// </summary>
        public List<CValNiosh> Compiti
        {
            get { return m_gruppoCompiti.Compiti; }
            set { m_gruppoCompiti.Compiti = value; }
        }

        /// <summary>
        /// Text form of the whole task group through CSerializer; a null or empty string on set
        /// keeps the current group.
        /// </summary>
        protected string GruppoCompitiData
        {
            get { return CSerializer.Serialize(m_gruppoCompiti); }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    m_gruppoCompiti = CSerializer.Deserialize<GruppoCompiti>(value);
                }
            }
        }

        public string Introduzione
        {
            get { return m_introduzione; }
            set { m_introduzione = value; }
        }

        public string NoteAnalisi
        {
            get { return m_noteAnalisi; }
            set { m_noteAnalisi = value; }
        }

        private CValNiosh.EFasceEta EtaToFascia(int? anni)
        {
            // A missing age is treated as an adult. Ages below 18 or above 45 select the reduced
            // band (labelled "(<18 >45)" in CValNiosh.GenereEtaDescr).
            if (!anni.HasValue) return CValNiosh.EFasceEta.oltre_18;
            // For example 17 and 46 both give da_15_a_18, while 18, 30 and 45 give oltre_18.
            if (anni.Value < 18 || anni.Value > 45) return CValNiosh.EFasceEta.da_15_a_18;
            return CValNiosh.EFasceEta.oltre_18;
        }

        /// <summary>
        /// Tasks whose GetCaso returns null for this sex and band are dropped, so the result can be
        /// shorter than Compiti or empty.
        /// </summary>
        private List<CValNiosh> GetCompitiDelLavoratore(bool isMaschio, CValNiosh.EFasceEta fasciaEta)
        {
            List<CValNiosh> lista = new List<CValNiosh>();

            foreach (CValNiosh compito in Compiti)
            {
                CValNiosh caso = compito.GetCaso(isMaschio, fasciaEta);
                if (caso != null) lista.Add(caso);
            }
            return lista;
        }

        /// <summary>
        /// With zero or one case, or the distinct procedure, the worst case is the highest non-null
        /// IndiceSollevamento: cases with 0.8, null and 1.2 give 1.2. Sequential and mixed
        /// procedures take the ISC of a helper filled with the cases. An empty list, or undef with
        /// two or more cases, leaves the value null. Both the grade and the text come from
        /// CValNiosh for that value.
        /// </summary>
        private string CalcValutazioneComplessivaAsString(List<CValNiosh> lista, out CValNiosh.EGradoRischio grado)
        {
            decimal? value = null;
            if (lista.Count <= 1 || this.ProceduraCalcoloMultipli == CValNiosh.EProceduraCalcoloMultipli.singoliDistinti)
            {
                // si prende il caso peggiore, cioè il piu' alto
                foreach (CValNiosh casoX in lista)
                {
                    decimal? cur = casoX.IndiceSollevamento;
                    if (!cur.HasValue) continue;

                    // The first non-null index seeds the maximum; later ones replace it only when
                    // higher.
                    if (!value.HasValue) value = cur;
                    else if (value.GetValueOrDefault() < cur.GetValueOrDefault() && value.HasValue && cur.HasValue) value = cur;
                }
            }
            else if (ProceduraCalcoloMultipli == CValNiosh.EProceduraCalcoloMultipli.sequenziali)
            {
                CValNioshSequenziale SeqX = new CValNioshSequenziale();
                SeqX.Compiti.AddRange(lista);
                value = SeqX.ISC;
            }
            else if (ProceduraCalcoloMultipli == CValNiosh.EProceduraCalcoloMultipli.frammisti)
            {
                CValNioshFrammisto FramX = new CValNioshFrammisto();
                FramX.Compiti.AddRange(lista);
                value = FramX.ISC;
            }

            grado = CValNiosh.SituazioneISGrado(value);
            return CValNiosh.SituazioneIS(value);
        }

        /// <summary>
        /// Applies the same combining rule as CalcValutazioneComplessivaAsString, but to every task
        /// without filtering by sex or age band, and returns only the text.
        /// </summary>
        public string ValutazioneComplessivaAsString
        {
            get
            {
                decimal? value = null;
                if (Compiti.Count <= 1 || this.ProceduraCalcoloMultipli == CValNiosh.EProceduraCalcoloMultipli.singoliDistinti)
                {
                    // si prende il caso peggiore, cioè il piu' alto
                    foreach (CValNiosh casoX in Compiti)
                    {
                        decimal? cur = casoX.IndiceSollevamento;
                        if (!cur.HasValue) continue;

                        if (!value.HasValue) value = cur;
                        else if (value.GetValueOrDefault() < cur.GetValueOrDefault() && value.HasValue && cur.HasValue) value = cur;
                    }
                }
                else if (ProceduraCalcoloMultipli == CValNiosh.EProceduraCalcoloMultipli.sequenziali)
                {
                    CValNioshSequenziale SeqX = new CValNioshSequenziale();
                    SeqX.Compiti.AddRange(Compiti);
                    value = SeqX.ISC;
                }
                else if (ProceduraCalcoloMultipli == CValNiosh.EProceduraCalcoloMultipli.frammisti)
                {
                    CValNioshFrammisto FramX = new CValNioshFrammisto();
                    FramX.Compiti.AddRange(Compiti);
                    value = FramX.ISC;
                }

                return CValNiosh.SituazioneIS(value);
            }
        }

        /// <summary>
        /// Measures are kept on the first risk of Fattore, so that risk must exist before this is
        /// read.
        /// </summary>
        public IList<CMisurePrevProt> MisurePrevProt
        {
            get { return Fattore.Rischi[0].MisurePrevProt; }
        }

        protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
        {
            // The alert count taken here lets the end of the method tell whether this inspection
            // added anything.
            int count = alerts.Count;

            // Introduzione is wrapped in a StringBuilder because RtfIsEmpty works on that type.
            StringBuilder sb = new StringBuilder(Introduzione);
            if (CDvrParRtf.RtfIsEmpty(sb)) alerts.Add(new CAlert(EAlertCodes.GRAPHIC_INCOMPLETE, "Introduzione all'attività di sollevamento non specificata.", this, "L'introduzione in [" + this.Titolo + "] risulta non inserita."));
            // Missing measures are checked only when tasks exist, so at most one of these two
            // alerts is raised.
            if (Compiti.Count == 0) alerts.Add(new CAlert(EAlertCodes.VALUES_NOT_ACCEPTABLE, "Nessun compito di sollevamento inserito.", this, "Non risulta inserito alcun compito relativo all'attività di sollevamento."));
            else if (MisurePrevProt.Count == 0) alerts.Add(new CAlert(EAlertCodes.VALUES_NOT_ACCEPTABLE, "Misure di prev. e prot. non presenti.", this, "Nonostante siano presenti dei compiti relativi all'attività di sollevamento, si rileva che non sono è stata definita alcuna misura di prevenzione e protezione."));

            // A single alert covers every task without a lifting index; the loop stops at the
            // first one found.
            foreach (CValNiosh compito in Compiti)
                if (!compito.IndiceSollevamento.HasValue)
                {
                    alerts.Add(new CAlert(EAlertCodes.VALUES_INCOMPLETE, "Compito non valutato.", this, "Sono presenti uno o più compiti in cui non è stata fornita la valutazione."));
                    break;
                }

            // True only when this inspection added at least one alert.
            alertOnFolder = count < alerts.Count;
        }

        /// <summary>
        /// Restituisce una descrizione dei compiti del lavoratore specificato, tiene conto delle caratteristiche, ecc.
        /// </summary>
        public string GetDescrSinteticaCompiti(bool isMaschio, int? eta, out string valutazioneAsString, out CValNiosh.EGradoRischio grado)
        {
            // Age becomes a band, then only the cases that apply to this worker are kept and used
            // for both the text and the rating.
            List<CValNiosh> listaCmp = GetCompitiDelLavoratore(isMaschio, EtaToFascia(eta));

            string s = "";
            foreach (CValNiosh cmpX in listaCmp)
                s += "|" + cmpX.Descrizione;

            valutazioneAsString = CalcValutazioneComplessivaAsString(listaCmp, out grado);

            // Descriptions "A" and "B" build "|A|B", trimmed to "A|B" and shown as "A; B"; any "|"
            // inside a description also becomes "; ".
            return s.Trim('|').Replace("|", "; ");
        }

        /// <summary>
        /// Plain container for the tasks and the combining procedure, serialized as one object by
        /// GruppoCompitiData.
        /// </summary>
        public class GruppoCompiti
        {
            private List<CValNiosh> m_compiti = new List<CValNiosh>();
            private CValNiosh.EProceduraCalcoloMultipli m_proceduraCalcoloMultipli = CValNiosh.EProceduraCalcoloMultipli.singoliDistinti;

            public List<CValNiosh> Compiti
            {
                get { return m_compiti; }
                set { m_compiti = value; }
            }

            public CValNiosh.EProceduraCalcoloMultipli ProceduraCalcoloMultipli
            {
                get { return m_proceduraCalcoloMultipli; }
                set { m_proceduraCalcoloMultipli = value; }
            }
        }

        #endregion
               

        #region ISerializable Members

        public CDvrRischioCaricoFisicoNIOSH(SerializationInfo info, StreamingContext ctxt)
        {
            int storeVer;
            SerializationReader reader = SerializationReader.GetReader(info, this, out storeVer);

            // Stream versions 1 and 2 are read; version 1 has no procedure, which then stays at
            // distinct tasks. Any other version leaves every field at its default.
            if (storeVer == 1 || storeVer == 2)
            {
                Titolo            =                reader.ReadString();
                RtfData           =                reader.ReadObject() as StringBuilder;
                Fattore           =                reader.ReadObject() as CFattoreRischio;
                // Links the factor back to this node; the stream must hold a CFattoreRischio here,
                // since a null Fattore would throw.
                Fattore.ItsDvrNode = this;
                Introduzione      =                reader.ReadString();
                NoteAnalisi       =                reader.ReadString();
                // Fields are read in exactly the order GetObjectData writes them; any change to
                // one order must be made to the other.
                Compiti           =     reader.ReadList<CValNiosh>();
                if (storeVer == 2)
                    ProceduraCalcoloMultipli = (CValNiosh.EProceduraCalcoloMultipli)reader.ReadInt32();
            }
        }

        /// <summary>
        /// Always writes the version 2 layout, with the procedure stored last as an int.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationWriter writer = SerializationWriter.GetWriter(this);

                writer.Write    (Titolo);
                writer.WriteObject ( RtfData);
                writer.WriteObject (Fattore);
                writer.Write            (Introduzione);
                writer.Write            (NoteAnalisi);
                writer.Write            (Compiti);
                writer.Write            ((int)ProceduraCalcoloMultipli);
            writer.AddToInfo(info);
        }

        /// <summary>
        /// Version 2 tells the reading constructor that the procedure follows the task list.
        /// </summary>
        public override int Version
        {
            get { return 2; }
        }

        public override string DefaultName
        {
            get { return this.Titolo; }
        }

        #endregion

    }
}
