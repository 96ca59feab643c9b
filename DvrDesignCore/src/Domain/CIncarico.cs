/*
 * Models a named role with a list of persons and serializes it through the project's reader and
 * writer helpers. Only the role name is written, so a deserialized instance starts with the empty
 * person list from the field initializer.
 */
namespace DvrDesign.Core.Domain
{
	using System;
	using System.Collections.Generic;

	using DMSoft.ObjectRepository.Interf;
	using ProjectBase.Utils;


	[Serializable]
	public class CIncarico : DomainObject<int>, IStoreableObject, System.Runtime.Serialization.ISerializable
	{
		private String m_incarico;
		private IList<CPersona> m_persone = new List<CPersona>();

		public CIncarico()
		{
			
		}

		public CIncarico(string incarico)
		{
			m_incarico = incarico;
		}

		#region Proprietà pubbliche

		public string Incarico
		{
			get { return m_incarico; }
			set { m_incarico = value; }
		}

		public IList<CPersona> Persone
		{
			get { return m_persone; }
			set { m_persone = value; }
		}

		/// <summary>
		/// Builds the result by appending each Nominativo, adding sep only once the result is
		/// non-empty, so an empty list gives "" and names "A", "B" with sep ", " give "A, B".
		/// </summary>
		public string PersoneAsString(String sep)
		{
			String persone = "";
			foreach (CPersona persona in Persone)
			{
				if (persone.Length > 0)
				{
					persone += sep;
				}
				persone += persona.Nominativo;
			}
			return persone;
		}
		#endregion

		#region Metodi pubblici

		/// <summary>
		/// Restituisce gli hash code dell'oggetto. 
		/// Usato per poter gestire gli oggetti in liste smart.
		/// </summary>
		public override int GetHashCode()
		{
			// Mixes type name, ID and Incarico, so changing the role name changes the hash.
			return (GetType().FullName + "|" + ID + Incarico).GetHashCode();
		}
		#endregion

		#region Serialization Management

		public CIncarico(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext ctxt) {

			Int32 objVersion;
			SerializationReader reader = SerializationReader.GetReader(info, this, out objVersion);
			// Fields are read only for version 1; any other stored version leaves Incarico null.
			if (objVersion == 1) {
				Incarico = reader.ReadString();
			}
		}

		public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context) {

			// Writes the single string that the reading constructor expects for version 1.
			SerializationWriter writer = SerializationWriter.GetWriter(this);
			writer.Write(m_incarico);
			writer.AddToInfo(info);
		}

		public virtual Int32 Version
		{
			get { return 1; }
		}


		public virtual String DefaultName
		{
			get { return Incarico; }
		}

		#endregion
	}
}
