using System;

namespace DvrDesign.Core.Domain.VRI
{
	///////////////////////////////////////////////////////////////////////////////////////	
	public class CDvrMagazziniDepositi : CDvrTestiPerAmbiente
	{
		//..........................................................................
		public CDvrMagazziniDepositi()
		{
		}

		//..........................................................................
		public CDvrMagazziniDepositi(String titolo,
									String propName,
									bool admitDirectEdit,
									int numLinesIntoDirectEditor)
			: base(titolo, propName, admitDirectEdit, numLinesIntoDirectEditor)
		{
		}
		//..........................................................................
	}
}
