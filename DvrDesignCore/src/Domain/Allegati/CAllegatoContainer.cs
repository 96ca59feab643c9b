namespace DvrDesign.Core.Domain.Allegati
{
	using System;
	using System.IO;

	using ProjectBase.Utils;
	using mivatix.ActDoc.Core;
	

	public class CAllegatoContainer : IAllegatoInfo
	{
		private Byte[] m_data;
		private CAllegatoAttributes m_attr = new CAllegatoAttributes();

		private String m_nomeFile;
		private CDvrAllegato m_dvrAllegato;

		/// <summary>
		/// Costruttore di default.
		/// </summary>
		public CAllegatoContainer()
		{
		}


		/// <summary>
		/// Inizializza l'allegato a partire da un file.
		/// </summary>
		public CAllegatoContainer(String fullFileName, Boolean compress)
		{
			// leggo le proprietà del file
			FileInfo fileInfo = new FileInfo(fullFileName);
			NomeFile = fileInfo.Name;
			// The cast to Int32 wraps around for files of 2 GB or more.
			FileSize = (Int32)fileInfo.Length;
			FileLastWriteTime = fileInfo.LastWriteTime;

			// Only compressed storage is handled; false throws NotImplementedException.
			if (compress)
			{
				CZipper zip = new CZipper();
				Byte[] data;
				zip.ZipFile(fullFileName, out data);

				Data = data;
				// The stored size is the compressed length, while FileSize keeps the original size
				// for the ratio.
				FileSizeCompressed = data.Length;
			}
			else
			{
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Inizializza l'allegato a partire da una descrizione in un DVR.
		/// </summary>
		public CAllegatoContainer(CDvrAllegato dvrAllegato)
		{
			m_attr = new CAllegatoAttributes();
			FileLastWriteTime = dvrAllegato.FileLastWriteTime;
			FileSize = dvrAllegato.FileSize;
			FileSizeCompressed = dvrAllegato.FileSizeCompressed;
			// Only the description is copied; the content is loaded from the attachment by
			// UnzipToFile through the store manager it is given.
			Data = null;
			m_dvrAllegato = dvrAllegato;
			NomeFile = dvrAllegato.NomeFile;
		}

		public Boolean IsEmpty
		{
			// An attachment counts as empty when it has no file name, whatever Data holds.
			get { return String.IsNullOrEmpty(m_nomeFile); }
		}


		public String NomeFile
		{
			get { return m_nomeFile; }
			set { m_nomeFile = value; }
		}

		public Int32 FileSize
		{
			get { return m_attr.FileSize; }
			set { m_attr.FileSize = value; }
		}

		public Int32 FileSizeCompressed
		{
			get { return m_attr.FileSizeCompressed; }
			set { m_attr.FileSizeCompressed = value; }
		}

		public DateTime FileLastWriteTime
		{
			get { return m_attr.FileLastWriteTime; }
			set { m_attr.FileLastWriteTime = value; }
		}

		public Byte[] Data
		{
			get { return m_data; }
			set { m_data = value; }
		}

		/// <summary>
		/// Restituisce la dimensione dell'allegato in rapporto al file compresso riportato come stringa.
		/// </summary>
		public String CompressionRatioAsString
		{
			get
			{
				// Guards the division; a zero original size shows "---".
				if (FileSize == 0)
				{
					return "---";
				}
				else
				{
					// For example 250 compressed bytes from a 1000-byte file gives "25%".
					return (((Double)FileSizeCompressed)*100.0/((Double)FileSize)).ToString("##0.##") + "%";
				}
			}
		}

		/// <summary>
		/// Materializza l'allegato in un file passato come parametro.
		/// </summary>
		public void UnzipToFile(String fullFileName, IBinItemStoreManager bism)
		{
			CZipper zip = new CZipper();
			// Without loaded Data, the bytes come from the attachment through bism.
			zip.UnzipToFile(Data ?? m_dvrAllegato.GetData(bism), fullFileName);
		}
	}
}
