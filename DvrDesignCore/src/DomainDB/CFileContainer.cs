/*
 * Keeps persistent metadata about a stored file: its name, original and compressed sizes,
 * last-write time and list position. The file bytes live outside the entity. They are read,
 * written and probed through an IBinManager, keyed by the fileContainer data type, this object's
 * ID and the fixed field name "bindata". Those calls therefore address whatever ID the entity
 * holds at the time of the call.
 */
using System;
//
using mivatix.ActDoc.Core;
using NHibernate;
using ProjectBase.Utils;

namespace DvrDesign.Core.DomainDB
{
	public class CFileContainer : DomainObject<int>
	{
		private string m_filename;
		private int m_fileSize;
		private DateTime m_fileLastWriteTime;
		private int m_fileSizeCompressed;
		private int m_posizione;
		//
		public string FileName
		{
			get { return m_filename; }
			set { m_filename = value; }
		} // FileName
		//
		public int FileSize
		{
			get { return m_fileSize; }
			set { m_fileSize = value; }
		} // FileSize
		//
		public string FileSizeAsString
		{
			get
			{
				// The decimal cast avoids integer division. The size in bytes is divided by 1024
				// and shown with two decimals, so 1536 bytes gives "1.50 Kb", with the decimal
				// separator of the current culture.
				return ((decimal)this.FileSize / 1024).ToString("#0.00") + " Kb";
			}
		} // FileSizeAsString
		//
		public DateTime FileLastWriteTime
		{
			get { return m_fileLastWriteTime; }
			set { m_fileLastWriteTime = value; }
		} // FileLastWriteTime
		//
		public string FileLastWriteTimeAsString
		{
			// Shows the day, the abbreviated month name and a two-digit year, and the month name
			// follows the current culture.
			get { return this.FileLastWriteTime.ToString("dd/MMM/yy"); }
		} // FileLastWriteTimeAsString
		//
		public int FileSizeCompressed
		{
			get { return m_fileSizeCompressed; }
			set { m_fileSizeCompressed = value; }
		} // FileSizeCompressed
		//
		public int Posizione
		{
			get { return m_posizione; }
			set { m_posizione = value; }
		} // Posizione
		//
		public byte[] GetFileBinData(IBinManager binMan)
		{
			return binMan.GetBinData(ETipoBinData.fileContainer, ID, "bindata");
		} // GetFileBinData
		//
		public void SetFileBinData(IBinManager binMan, byte[] data)
		{
			binMan.SetBinData(ETipoBinData.fileContainer, ID, "bindata", data);
		} // SetFileBinData
		//
		public bool IsEmpty(IBinManager binMan)
		{
			// Empty means the bin manager holds no entry under this key. FileSize and the other
			// metadata are not consulted.
			return ! binMan.ExistsData(ETipoBinData.fileContainer, ID, "bindata");
		} // IsEmpty
		//
		public override int GetHashCode()
		{
			// Hashes the type name, FileName and ID, so renaming the file changes the hash.
			return (this.GetType().FullName + "|" + FileName + "|" + ID.ToString()).GetHashCode();
		} // GetHashCode
	} // CFileContainer
} // namespace DvrDesign.Core.DomainDB
