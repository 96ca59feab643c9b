using System;
using System.Drawing;
using mivatix.ActDoc.Core;
using DvrDesign.Core.DomainDB;
using System.Runtime.Serialization;

namespace DvrDesign.Core.Domain
{
    /// <summary>
    /// Rischi connessi alle differenze di genere
    /// </summary>
    [Serializable]
    public class CDvrAttivitaFattoriDiffGenere : CDvrAttivitaFattoriConnessiGruppi
    {
        public const string TITOLO = "Rischi connessi alle differenze di genere";

        public CDvrAttivitaFattoriDiffGenere() : base() { }
        public CDvrAttivitaFattoriDiffGenere(string titolo) : base(titolo) { }
        /// <summary>
        /// Deserialization of saved documents comes through this constructor, which only forwards
        /// to the base, so keep this exact signature.
        /// </summary>
        public CDvrAttivitaFattoriDiffGenere(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }

        /// <summary>
        /// Same wording as TITOLO in lower case; keep the two in step.
        /// </summary>
        public static string ClassDescr { get { return "rischi connessi alle differenze di genere"; } }
        /// <summary>
        /// Gives the section its fixed title; the parameterless constructor leaves the title to the
        /// base.
        /// </summary>
        public static CDvrAttivitaFattoriDiffGenere Create()
        {
            return new CDvrAttivitaFattoriDiffGenere(TITOLO);
        }
        /// <summary>
        /// Looked up by this type, not the base, so each section shows its own icon.
        /// </summary>
        public static Image SmallImage { get { return CActiveDocNode.GetImage(typeof(CDvrAttivitaFattoriDiffGenere), EImageFormat.Small); } }

        /// <summary>
        /// A risk belongs in this section exactly when its ConsideraPerDiffGenere flag is set; a
        /// null r throws.
        /// </summary>
        protected override bool RischioConnesso(CRischio r)
        {
            return r.ConsideraPerDiffGenere;
        }

    }

    /// <summary>
    /// Rischi connessi alle differenze di età
    /// </summary>
    [Serializable]
    public class CDvrAttivitaFattoriDiffEta : CDvrAttivitaFattoriConnessiGruppi
    {
        public const string TITOLO = "Rischi connessi alle differenze di età";

        public CDvrAttivitaFattoriDiffEta() : base() { }
        public CDvrAttivitaFattoriDiffEta(string titolo) : base(titolo) { }
        public CDvrAttivitaFattoriDiffEta(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }

        public static string ClassDescr { get { return "rischi connessi alle differenze di età"; } }
        public static CDvrAttivitaFattoriDiffEta Create()
        {
            return new CDvrAttivitaFattoriDiffEta(TITOLO);
        }
        public static Image SmallImage { get { return CActiveDocNode.GetImage(typeof(CDvrAttivitaFattoriDiffEta), EImageFormat.Small); } }

        /// <summary>
        /// A risk belongs here when its ConsideraPerDiffEta flag is set.
        /// </summary>
        protected override bool RischioConnesso(CRischio r)
        {
            return r.ConsideraPerDiffEta;
        }

    }


    /// <summary>
    /// Rischi connessi alla provenienza da altri paesi
    /// </summary>
    [Serializable]
    public class CDvrAttivitaFattoriStranieri : CDvrAttivitaFattoriConnessiGruppi
    {
        public const string TITOLO = "Rischi connessi alla provenienza da altri paesi";

        public CDvrAttivitaFattoriStranieri() : base() { }
        public CDvrAttivitaFattoriStranieri(string titolo) : base(titolo) { }
        public CDvrAttivitaFattoriStranieri(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }

        public static string ClassDescr { get { return "rischi connessi alla provenienza da altri paesi"; } }
        public static CDvrAttivitaFattoriStranieri Create()
        {
            return new CDvrAttivitaFattoriStranieri(TITOLO);
        }
        public static Image SmallImage { get { return CActiveDocNode.GetImage(typeof(CDvrAttivitaFattoriStranieri), EImageFormat.Small); } }

        /// <summary>
        /// A risk belongs here when its ConsideraPerStranieri flag is set.
        /// </summary>
        protected override bool RischioConnesso(CRischio r)
        {
            return r.ConsideraPerStranieri;
        }

    }
}
