/*
 * Describes an RTF section that cannot be deleted, tied to a property name, with settings for
 * whether it may be edited directly and how many lines the direct editor shows. Data packs these
 * three settings into a single string by serializing them as an ordered list, and unpacks them
 * from a string in the same order.
 */
using System;
using mivatix.ActDoc.Core;
using DMSoft.ObjectRepository.Interf;
using Utils = ProjectBase.Utils;

namespace DvrDesign.Core.Domain.VRI
{
	///////////////////////////////////////////////////////////////////////////////////////	
	public class CDvrTestiPerAmbiente : CDvrParRtf
	{
		//..........................................................................
		private String m_propName;
		private bool m_admitDirectEdit;
		private int m_numLinesIntoDirectEditor;
		
		//..........................................................................
		public CDvrTestiPerAmbiente()
		{
		}

		//..........................................................................
		public CDvrTestiPerAmbiente(String titolo,
									String propName,
									bool admitDirectEdit,
									int numLinesIntoDirectEditor)
			: base(titolo)
		{
			this.PropName = propName;
			this.AdmitDirectEdit = admitDirectEdit;
			this.NumLinesIntoDirectEditor = numLinesIntoDirectEditor;
		}
		
		//..........................................................................
		public String PropName
		{
			get{return m_propName;}
			set{m_propName=value;}
		}
		public bool AdmitDirectEdit
		{
			get{return m_admitDirectEdit;}
			set{m_admitDirectEdit=value;}
		}
		public int NumLinesIntoDirectEditor
		{
			get{return m_numLinesIntoDirectEditor;}
			set{m_numLinesIntoDirectEditor=value;}
		}

		//..........................................................................
        protected String Data
        {
            get 
            {
                // Packs name, edit flag and line count in that order; the setter reads them back
                // by these positions.
                return Utils.CSerializer.Serialize(new System.Collections.ArrayList(){
                    m_propName,
                    m_admitDirectEdit,
                    m_numLinesIntoDirectEditor
                });
            }
            set 
            {
                // A null or empty string leaves the current settings untouched; otherwise the list
                // must hold at least three entries, or the indexing below throws.
                if(!String.IsNullOrEmpty(value))
                {
                    System.Collections.ArrayList itemsData = Utils.CSerializer.Deserialize<System.Collections.ArrayList>(value);
                    m_propName=Convert.ToString(itemsData[0]);
                    m_admitDirectEdit=Convert.ToBoolean(itemsData[1]);
                    m_numLinesIntoDirectEditor=Convert.ToInt32(itemsData[2]);
                }
            }
        }
        //..........................................................................
        public override bool CanDelete
		{
			// Always false, so nodes of this type cannot be deleted;
			// CDvrLuoghiImpiantiTecnologici, CDvrMacchineImpianti and CDvrMagazziniDepositi
			// inherit this unchanged.
			get{return false;}
		}
		//..........................................................................
	}
}
