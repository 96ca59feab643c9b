/*
 * Holds a programme of measures: an introductory RTF text, a list of CVoceProgrammaMisure items
 * and a flag for numbering them. Items can be looked up by the id they were imported with.
 * OnInspect validates the list, reporting an empty programme or counting the items that lack an
 * objective, resources or an action. Title, text, flag and items are persisted in a fixed order by
 * GetObjectData and read back by the deserialization constructor, which also links each item to
 * this node through its Nodo property. Every public constructor marks the section as starting on a
 * new page.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using System.Drawing;
using mivatix.ActDoc.Core;
using DMSoft.ObjectRepository.Interf;

namespace DvrDesign.Core.Domain.ProgMisure
{
	[Serializable]
	public class CDvrProgrammaMisure : CDvrParRtf, IStoreableObject, ISerializable
	{
		//..........................................................................
		private bool m_numerazioneMisure;
		/// <summary>
		/// Starts as an empty list so a new programme can be inspected and searched right away; the
		/// Programma setter replaces the whole list.
		/// </summary>
		private IList<CVoceProgrammaMisure> m_programma = new List<CVoceProgrammaMisure>();
		//..........................................................................
		public CDvrProgrammaMisure()
		{    
			NuovaPagina = true;
		}

		//..........................................................................
		// Costruttore usato dalla "Nuovo"
		public CDvrProgrammaMisure(String titolo): base(titolo)
		{    
			NuovaPagina = true;
		}

		//..........................................................................
		// Costruttore usato dalla "nuovoFiglio"
		public CDvrProgrammaMisure(String titolo, StringBuilder testo)
			: base(titolo, testo)
		{    
			NuovaPagina = true;
		}

		//..........................................................................
		public static Image SmallImage
		{
			get{return CActiveDocNode.GetImage(typeof(CDvrProgrammaMisure),EImageFormat.img16);}
		}
		//..........................................................................
		public static String ClassDescr
		{
			get{return "programma delle misure";}
		}
		
		//..........................................................................
		public IList<CVoceProgrammaMisure> Programma
		{
			get{return this.m_programma;}
			set{this.m_programma=value;}
		}

		//..........................................................................
		public CVoceProgrammaMisure GetVoceProgrammaImportata(Int32 id)
		{
			// A linear scan that returns the first item whose IdImported equals id; items without
			// an imported id never match, and null comes back when nothing does.
			foreach (CVoceProgrammaMisure VPM in this.Programma)
			{
				if(VPM.IdImported==id && VPM.IdImported!=null)
					return VPM;
			}
			return null;
		}
		//..........................................................................
		public bool NumerazioneMisure
		{
			get{return m_numerazioneMisure;}
			set{m_numerazioneMisure=value;}
		}

		//..........................................................................
        protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
        {
            // controlli di base
            alertOnFolder = false;

            // controllo 1
            if (this.Programma.Count == 0)
            {
                alerts.Add(new CAlert(EAlertCodes.STD_ERROR,
                    "Nessuna misura risulta inserita in [" + Titolo + "].",
                    this,
                    "Valutare se rimuovere la sezione o inserire delle misure."));
                // Returns after the single alert, since for an empty list the counters below would
                // all stay at zero.
                return;
            }

            // controllo 2
            Int32 tot1 = 0;
            Int32 tot2 = 0;
            Int32 tot3 = 0;

            // One item can raise several counters. With three items where two lack Obiettivo and
            // one lacks Risorse, tot1 is 2, tot2 is 1 and tot3 is 0, which gives two alerts.
            foreach (CVoceProgrammaMisure misura in this.Programma)
            {
                if (String.IsNullOrEmpty(misura.Obiettivo))
                    tot1++;
                if (String.IsNullOrEmpty(misura.Risorse))
                    tot2++;
                if (String.IsNullOrEmpty(misura.Azione))
                    tot3++;
            }

            // controllo se alcune misure non hanno tutti i dati
            if (tot1 > 0)
                alerts.Add(new CAlert(EAlertCodes.STD_ERROR,
                    "Esistono n." + tot1 + " misura(e) con obiettivi non specificati.",
                    this,
                    "Verificare che tutte le misure abbiano l'obiettivo specificato."));
            // Missing resources use the DVR_FRM_ITEM code, while missing objectives and actions
            // use STD_ERROR.
            if (tot2 > 0)
                alerts.Add(new CAlert(EAlertCodes.DVR_FRM_ITEM,
                    "Esistono n." + tot2 + " misura(e) con risorse non specificate.",
                    this,
                    "Verificare che tutte le misure abbiano le risorse specificate."));
            if (tot3 > 0)
                alerts.Add(new CAlert(EAlertCodes.STD_ERROR,
                    "Esistono n." + tot3 + " misura(e) con azioni non specificate.",
                    this,
                    "Verificare che tutte le misure abbiano le azioni specificate."));
        }
        //..........................................................................
        //..........................................................................
        //..........................................................................
        //..........................................................................
        #region SerializzazioneBinaria
        //..........................................................................
        public CDvrProgrammaMisure(SerializationInfo info, StreamingContext ctxt)
            : base("")
        {
            int version;
            SerializationReader rdr = SerializationReader.GetReader(info, this, out version);
            // Only version 1 is read; any other version leaves the list empty and the numbering
            // flag false.
            if (version == 1)
            {
                this.Titolo = rdr.ReadString();
                this.RtfData = rdr.ReadObject() as StringBuilder;
                this.m_numerazioneMisure = rdr.ReadBoolean();
                this.m_programma = rdr.ReadList<CVoceProgrammaMisure>();
                // Each restored item gets this node as its Nodo, so it refers back to the
                // programme that owns it.
                foreach (CVoceProgrammaMisure voceProgrammaMisure in this.m_programma)
                    voceProgrammaMisure.Nodo = this;
            }
        }

        //..........................................................................
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // ora prendo serialization writer...
            SerializationWriter wr = SerializationWriter.GetWriter(this);

            // scrivo tutte le info che mi interessano...
            wr.Write(this.Titolo);
            // The write order must mirror the read order in the deserialization constructor:
            // title, RTF, numbering flag, items.
            wr.WriteObject(this.RtfData);
            wr.Write(this.m_numerazioneMisure);
            wr.Write(this.m_programma);

            // aggiungo il writer alle info...
            wr.AddToInfo(info);
        }
        //..........................................................................
        #endregion
        //..........................................................................
        public override int Version
        {
            get { return 1; }
        }
        //..........................................................................
        public override string DefaultName
        {
            get { return this.Titolo; }
        }
	}
}
