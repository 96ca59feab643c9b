/*
 * Holds an attachment's file size, compressed size and last write time as a serializable object;
 * the attachment container reads and writes these values here.
 */
namespace DvrDesign.Core.Domain.Allegati
{
	using System;


	[Serializable]
	public class CAllegatoAttributes
	{
		private Int32 m_fileSize;
		private DateTime m_fileLastWriteTime;
		private Int32 m_fileSizeCompressed;

		public Int32 FileSize
		{
			get { return m_fileSize; }
			set { m_fileSize = value; }
		}

		public DateTime FileLastWriteTime
		{
			get { return m_fileLastWriteTime; }
			set { m_fileLastWriteTime = value; }
		}

		public Int32 FileSizeCompressed
		{
			get { return m_fileSizeCompressed; }
			set { m_fileSizeCompressed = value; }
		}
	}
}
