using System;

namespace DvrDesign.Core.Domain.VRI
{
	///////////////////////////////////////////////////////////////////////////////////////	
	public class CDvrLuoghiImpiantiTecnologici : CDvrTestiPerAmbiente
	{
		//..........................................................................
		public CDvrLuoghiImpiantiTecnologici()
		{
		}

		//..........................................................................
		public CDvrLuoghiImpiantiTecnologici(String titolo,
									        String propName,
									        bool admitDirectEdit,
									        int numLinesIntoDirectEditor)
			: base(titolo, propName, admitDirectEdit, numLinesIntoDirectEditor)
		{
		}
		//..........................................................................
	}
}
