/*
 * Describes an attachment node: file metadata plus a zipped copy of the file's bytes. SetByFile
 * reads the file's name, size and write time from disk, zips the file, stores the bytes through
 * SetData and records the compressed size. UnzipToFile reads those bytes back and unzips them to
 * disk. Sizes and timestamp live in a shared attributes object that is persisted either as a
 * serialized string or inside the version 1 stream. GetObjectData writes the stream in the same
 * order the deserializing constructor reads it.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

using mivatix.ActDoc.Core;
using DMSoft.ObjectRepository.Interf;

namespace DvrDesign.Core.Domain.Allegati
{
    [Serializable]
	public class CDvrAllegato : CActiveDocNode, IAllegatoInfo, IStoreableObject, System.Runtime.Serialization.ISerializable
	{
		public CDvrAllegato()
		{	
		}
		public CDvrAllegato(string titolo) : base(titolo)
		{
		}

		/// <summary>
		/// Kept apart from the attributes object. IsEmpty depends only on this field, not on
		/// whether any binary data is stored.
		/// </summary>
		private string m_nomeFile;
		///<summary>Origina dati: proprietà derivata dall'oggetto che viene
		///processato, persistente</summary>
		public string NomeFile
		{
			get { return m_nomeFile; }
			set { m_nomeFile = value;}
		}

		///<summary>Origina dati: proprietà derivata dall'oggetto che viene
		///processato, persistente</summary>
		public int FileSize
		{
			// Stored in the attributes object rather than a field of its own, so it is persisted
			// together with the compressed size and write time.
			get { return m_attributes.FileSize; }
			set { m_attributes.FileSize = value;}
		}

		///<summary>Origina dati: proprietà derivata dall'oggetto che viene
		///processato, persistente</summary>
		public int FileSizeCompressed
		{
			get { return m_attributes.FileSizeCompressed; }
			set { m_attributes.FileSizeCompressed = value;}
		}

		///<summary>Origina dati: proprietà derivata dall'oggetto che viene
		///processato, persistente</summary>
		public DateTime FileLastWriteTime
		{
			get { return m_attributes.FileLastWriteTime; }
			set { m_attributes.FileLastWriteTime = value;}
		}

		///<summary>Proprietà derivata: non persistente</summary>
		public string CompressionRatioAsString
		{
			get 
			{
				// Guards the division below. A zero original size shows "---" instead of a ratio.
				if(FileSize==0)
					return "---";
				// Compressed size as a percentage of the original, with up to two decimals. For
				// example, 250 compressed bytes over 1000 gives "25%", and 1 over 3 gives
				// "33.33%".
				return ((double)FileSizeCompressed*100/(double)FileSize).ToString("##0.##")+"%";
			}
		}

		///<summary>Proprietà derivata: non persistente</summary>
        public bool IsEmpty
		{
			get { return string.IsNullOrEmpty(m_nomeFile);}
		}

        public override bool CanDelete
        {
            // Deletion is allowed only while the node is not locked.
            get { return !IsLocked; }
        }
        //-------------------------------------------------------------
        public byte[] GetData(IBinItemStoreManager bism)
        {
            // Only the first bin item ever holds the attachment's data. With no bin item, the
            // result is null instead of an exception.
            if (BinItems.Count < 1)
                return null;
            return BinItems[0].GetData(bism);
        }
        //-------------------------------------------------------------
        public void SetData(IBinItemStoreManager bism, byte[] dati)
        {
            // A null payload clears the data of an existing first item but never creates one.
            if (dati == null)
            {
                if (BinItems.Count > 0)
                    BinItems[0].SetData(null, bism);
                return;
            }

            // The bin item is created on first use and linked back to this node before any data is
            // written to it.
            if (BinItems.Count < 1)
            {
                BinItems.Add(new CDvrNodeBinItem());
                BinItems[0].ItsDvrNode = this;
            }
            BinItems[0].SetData(dati, bism);
        }
        //-------------------------------------------------------------
        protected string AttributesData
        {
            set
            {
                // An empty or null string leaves the current attributes in place. The getter
                // always serializes the current object.
                if (!string.IsNullOrEmpty(value))
                    m_attributes = ProjectBase.Utils.CSerializer.Deserialize<CAllegatoAttributes>(value);
            }
            get
            {
                return ProjectBase.Utils.CSerializer.Serialize(m_attributes);
            }
        }
        //-------------------------------------------------------------
		public static Image SmallImage
		{
			get 
            {
                return GetImage(typeof(CDvrAllegato), EImageFormat.img16);
            }
		}

		public static string ClassDescr
		{
			get { return "allegato"; }
		}

        public void SetByFile(IBinItemStoreManager bism, string fullFileName, bool compress)
        {
            // Titolo and NomeFile both receive the bare file name without its folder. The size is
            // the uncompressed length on disk.
            System.IO.FileInfo info = new System.IO.FileInfo(fullFileName);
            this.Titolo = info.Name;
            this.NomeFile = info.Name;
            FileSize = (int)info.Length;
            FileLastWriteTime = info.LastWriteTime;
            // Metadata is already updated when the uncompressed branch throws, so a call with
            // compress false leaves new values on the node.
            if (compress)
            {
                byte[] data;
                ProjectBase.Utils.CZipper zipper = new ProjectBase.Utils.CZipper();
                zipper.ZipFile(fullFileName, out data);
                this.SetData(bism, data);
                // Taken from the zipped byte count, while FileSize holds the original length.
                // Together they feed CompressionRatioAsString.
                this.FileSizeCompressed = data.Length;
            }
            else
                throw new NotSupportedException("Sono supportati solo allegati compressi.");
        }

        public void UnzipToFile(string fullFileName, IBinItemStoreManager bism)
        {
            ProjectBase.Utils.CZipper zipper = new ProjectBase.Utils.CZipper();
            // Indexes the first bin item directly, so SetByFile or SetData with non-null data must
            // have run first. Unlike GetData, there is no check on the item count here.
            byte[] datiCompressi = BinItems[0].GetData(bism);
            zipper.UnzipToFile(datiCompressi, fullFileName);
        }

        #region *************** Serializzazione ***************
        //-------------------------------------------------------------
        public CDvrAllegato(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) :
            base("")
        {
            int version;
            // Only version 1 is read. Any other version leaves the node with its default, empty
            // state.
            SerializationReader sr = SerializationReader.GetReader(info, this, out version);
            if (version == 1)
            {
                Titolo = sr.ReadString();
                NomeFile = sr.ReadString();
                // The as cast leaves the attributes null if the stored object is of another type.
                m_attributes = sr.ReadObject() as CAllegatoAttributes;
                BinItems = sr.ReadList<CDvrNodeBinItem>();
                // Each restored item gets its back reference to this node, as SetData does for a
                // new item.
                foreach (CDvrNodeBinItem item in BinItems)
                    item.ItsDvrNode = this;
            }
        }

        //-------------------------------------------------------------
        public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
                System.Runtime.Serialization.StreamingContext context)
        {
            // The write order is title, file name, attributes, bin items. It must match the
            // deserializing constructor and the number returned by Version.
            SerializationWriter sw = SerializationWriter.GetWriter(this);
            sw.Write(this.Titolo);
            sw.Write(this.NomeFile);
            sw.WriteObject(m_attributes);
            sw.Write(BinItems);
            sw.AddToInfo(info);
        }

        //-------------------------------------------------------------
        ///<summary>Versione serializzazione</summary>
        public virtual int Version
        {
            // Must equal the version the deserializing constructor accepts.
            get { return 1; }
        }

        //-------------------------------------------------------------
        public virtual string DefaultName
        {
            get { return base.Titolo; }
        }


        #endregion

    	private IList<CBinData> m_allegati = new List<CBinData>();
        /// <summary>
        /// Created up front so the size and time properties work on a new node before any data is
        /// set or deserialized.
        /// </summary>
        private CAllegatoAttributes m_attributes = new CAllegatoAttributes();
    }

}
