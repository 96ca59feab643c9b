using System;

namespace DvrDesign.Core.Domain.VRI
{
	///////////////////////////////////////////////////////////////////////////////////////	
	public class CDvrMacchineImpianti : CDvrTestiPerAmbiente
    {
        //..........................................................................
        public CDvrMacchineImpianti()
		{
		}

		//..........................................................................
		public CDvrMacchineImpianti(String titolo,
									String propName,
									bool admitDirectEdit,
									int numLinesIntoDirectEditor)
			: base(titolo, propName, admitDirectEdit, numLinesIntoDirectEditor)
		{
		}
		//..........................................................................
	}
}
