using System;
using System.Drawing;
//
using mivatix.ActDoc.Core;
using NHibernate;
using DMSoft.ObjectRepository.Interf;
using ProjectBase.Utils;
//
using DvrDesign.Core.DomainDB;

namespace DvrDesign.Core.Domain.VRSLC
{
	/// <summary>
	/// The attachments section. It can be deleted unless it is locked, and it never raises
	/// inspection alerts.
	/// </summary>
	public class CDvrAllegatiRSLC : CDvrParRtf
	{
		public const string DEF_TITLE = "Allegati";

		// ============================================================== constructors
		public CDvrAllegatiRSLC()
		{
		} // CDvrAllegatiRSLC
		//
		public CDvrAllegatiRSLC(string titolo)
			: base(titolo)
		{
		} // CDvrAllegatiRSLC
		// ============================================================== properties
		public override bool CanDelete
		{
			get
			{
				return ! IsLocked;
			}
		} // CanDelete
		public static Image SmallImage
		{
			get
			{
				return CActiveDocNode.GetImage(typeof(CDvrAllegatiRSLC), EImageFormat.img16);
			} // get
		} // SmallImage
		//
		public static string ClassDescr
		{
			get
			{
				return DEF_TITLE.ToLower();
			} // get
		} // ClassDescr
		// ============================================================== methods
		public CDvrValGruppiOmogeneiSLC GetValGruppiOmogeneiSLC()
		{
			// This gets the CDvrValGruppiOmogeneiSLC node among the parent's children.
			foreach (CActiveDocNode nd in Parent.Nodi)
			{
				if (nd is CDvrValGruppiOmogeneiSLC)
				{
					return (nd as CDvrValGruppiOmogeneiSLC);
				} // if
			} // foreach
			return null;
		} // GetValGruppiOmogeneiSLC
		//
		protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
		{
			// This sector cannot yield alerts.
			alertOnFolder = false;
		} // OnInspect
	} // CDvrAllegatiRSLC
} // namespace DvrDesign.Core.Domain
