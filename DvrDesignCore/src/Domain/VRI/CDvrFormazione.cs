/*
 * A document node whose small icon is the img16 image of CDvrAttivitaLavFormazione and whose
 * ClassDescr serves as its title when the fire-risk section builds it.
 */
namespace DvrDesign.Core.Domain.VRI {
	using mivatix.ActDoc.Core;
	
	[System.Serializable]
	public class CDvrFormazione : CActiveDocNode {
		public CDvrFormazione() : base() {}
		public CDvrFormazione(string titolo) : base(titolo) { }
		public static System.Drawing.Image SmallImage { get { return GetImage(typeof(CDvrAttivitaLavFormazione), EImageFormat.img16); } }
		public static string ClassDescr { get { return "Informazione, formazione, esercitazione"; } }
	}
}
