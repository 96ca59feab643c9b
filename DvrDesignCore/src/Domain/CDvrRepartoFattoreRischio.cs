using System;
using System.Runtime.Serialization;

using DvrDesign.Core.DomainDB;


namespace DvrDesign.Core.Domain
{
    /// <summary>
    /// Contenitore di fattori comuni all'intero reparto
    /// </summary>
    [Serializable]
    public class CDvrRepartoFattoreRischio : CDvrFattoreRischioContainer
    {
        #region COSTRUTTORI
        /// <summary>
        /// Costruttore diretto (vuoto).
        /// Da utilizzare solo in fase di creazione di qualche oggetto 
        /// specializzato che richiami questo costruttore.
        /// </summary>
        public CDvrRepartoFattoreRischio() { }

        /// <summary>
        /// Costruttore da db
        /// </summary>
        public CDvrRepartoFattoreRischio(CFattoreRischioReparto fattore) : base(fattore)
        {
            // The base constructor receives the record as a plain CFattoreRischio, so it is
            // assigned to Fattore here as well to keep the department-specific record.
            this.Fattore = fattore;
        }

        /// <summary>
        /// Costruttore diretto.
        /// </summary>
        /// <param name="titolo">
        /// <see cref="String"/> con il titolo, per il costruttore.
        /// </param>
        public CDvrRepartoFattoreRischio(string titolo) : base(titolo) { }

        /// <summary>
        /// Deserialization constructor with the signature the runtime calls when restoring data
        /// through ISerializable; reading the stored values is left to the base.
        /// </summary>
        public CDvrRepartoFattoreRischio(SerializationInfo info, StreamingContext ctxt)
            : base(info, ctxt) { }
        #endregion
    }
}
