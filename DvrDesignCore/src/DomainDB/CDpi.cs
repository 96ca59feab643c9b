/*
 * Holds a protective-equipment item with a mandatory type, an optional category and a pictogram.
 * The pictogram is stored as BinaryFormatter bytes and exposed as an Image. It writes itself
 * through a versioned serialization helper. It also offers view helpers that show an empty
 * category as a placeholder, plus a comparer that orders items by category and then by type.
 * CContesto is a separate record holding a code, a name and help data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DMSoft.ObjectRepository.Interf;
using ProjectBase.Utils;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Drawing;
using System.Runtime.Serialization;
using System.Resources;

namespace DvrDesign.Core.DomainDB
{
	#region Classe CDpi

	[Serializable]
	public class CDpi : DomainObject< int >, IStoreableObject, ISerializable
	{
		/// <summary>
		/// The placeholder shown for an empty category. SetCategoriaFromView maps it back to an
		/// empty string, ignoring case.
		/// </summary>
		private const string UNDEF_CAT = "<indefinito>";

		private string m_categoria;
		private string m_tipologia;
		private byte[] m_dataPittogramma;
		//-----------------------------------------------------------------------------
		private IList< CDpiRischio > m_dpiRischi = new List< CDpiRischio >();
		
		//-----------------------------------------------------------------------------
		public CDpi(){}

		// duplicazione dpi
		public CDpi( CDpi sample )
		{
			// Copies the type, pictogram and category, but not the ID or the risk list. The
			// pictogram passes through the Image getter and setter, so it is re-encoded into a new
			// byte array.
			this.Tipologia = sample.Tipologia;
			this.Pittogramma = sample.Pittogramma;
			this.Categoria = sample.Categoria;
		}
		//-------------------------------------------------------------------------
		public string Tipologia
		{
			get { return m_tipologia; }
			set 
			{ 
				// Null or empty is rejected, so copying or deserializing a source with no type
				// throws here.
				if( string.IsNullOrEmpty( value ) )
					throw new InvalidDataException( "Tipologia non specificata." );
				m_tipologia = value; 
			}
		}

		//-----------------------------------------------------------------------------
		public byte[] DataPittogramma
		{
			get
			{
				return m_dataPittogramma;
			}

			set
			{
				m_dataPittogramma = value;
			}
		}

		//-----------------------------------------------------------------------------
		public Image Pittogramma
		{
			get
			{
				if( this.DataPittogramma == null )
					return null;
				
				BinaryFormatter binFormatter = new BinaryFormatter();
				// The binder accepts only types assignable to Image. Any other type makes it
				// throw, and the catch below turns that into a null result.
				binFormatter.Binder = new PittogrammaBinder();
				using( MemoryStream imgStream = new MemoryStream( DataPittogramma ) )
				{
					object o;
					// Any deserialization failure yields null instead of an exception. A result
					// that is not an Image also gives null through the as cast.
					try { o = binFormatter.Deserialize( imgStream ); }
					catch( Exception ) { o = null; }
					finally { imgStream.Close(); }
					return o as Image;
				}
			}
			set
			{
				if( value == null )
				{
					this.DataPittogramma = null;
					return;
				}

				BinaryFormatter binFormatter = new BinaryFormatter();
				using( MemoryStream imgStream = new MemoryStream() )
				{
					try
					{
						binFormatter.Serialize( imgStream, value );
					}
					catch
					{
						this.DataPittogramma = null;
						return;
					}
					this.DataPittogramma = imgStream.ToArray();
				}
			}
		}

		//-----------------------------------------------------------------------------
		public IList< CDpiRischio > DPIRischi
		{
			get
			{
				return m_dpiRischi;
			}
			set
			{
				m_dpiRischi = value;
			}
		}

		//-----------------------------------------------------------------------------
		public override int GetHashCode()
		{
			// The hash is built from the type name, Tipologia and ID, so changing Tipologia
			// changes the hash.
			return ( this.GetType().FullName + "|" + this.Tipologia + "|" + this.ID).GetHashCode();
		}
		
		//-----------------------------------------------------------------------------
		#region Implementazione di IStoreableObject

		public CDpi( SerializationInfo info, StreamingContext ctxt )
		{
			// Use helper class to read info into local variables
			int version;
			SerializationReader reader = SerializationReader.GetReader( info, this, out version );

			// Version 1 data has no category, so Categoria stays null. Any version other than 1 or
			// 2 reads nothing.
			if( version == 1 )
			{
				this.Tipologia = reader.ReadString();
				this.Pittogramma = reader.ReadObject() as Image;
			}
			else if( version == 2 )
			{
				this.Tipologia = reader.ReadString();
				this.Pittogramma = reader.ReadObject() as Image;
				this.Categoria = reader.ReadString();
			}
		}

		public void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Use helper class to write info from local variables
			SerializationWriter writer = SerializationWriter.GetWriter( this );
				writer.Write( this.Tipologia );
				writer.WriteObject( this.Pittogramma );
				// A null category is written as an empty string, so reading the data back yields
				// "" rather than null.
				writer.Write( this.Categoria ?? "" );
			writer.AddToInfo( info );
		}

		public string DefaultName
		{
			get { return Tipologia; }
		}

		public int Version
		{
			// Version 2 matches the three values that GetObjectData writes: type, pictogram and
			// category.
			get { return 2; }
		}
		#endregion


		//-----------------------------------------------------------------------------
		public string Categoria
		{
			get
			{
				return m_categoria;
			}
			set
			{
				m_categoria = value;
			}
		}

		//-----------------------------------------------------------------------------
		public bool SetCategoriaFromView( string c )
		{
			// Example: " <INDEFINITO> " trims and matches the placeholder, so it becomes "". If
			// Categoria is already "", the method returns false. If Categoria is null, the
			// case-sensitive compare differs, so "" is stored and the method returns true.
			c = c.Trim();
			if( String.Compare( c, UNDEF_CAT, true ) == 0 ) c = "";
			
			if( String.Compare( c, this.Categoria, false ) == 0 ) return false; //non cambio
			
			this.Categoria = c;
			return true;
		}

		//-----------------------------------------------------------------------------
		public string CategoriaForView
		{
			get
			{
				// Both null and empty categories are shown as the placeholder.
				return ( String.IsNullOrEmpty( this.Categoria ) ? UNDEF_CAT : this.Categoria );
			}
		}

		//-----------------------------------------------------------------------------
		public static int ComparerCDpi( CDpi x, CDpi y )
		{
			// Null categories sort as empty strings. Categories are compared ignoring case, and
			// equal categories fall back to comparing Tipologia.
			int c = String.Compare( x.Categoria ?? "", y.Categoria ?? "", true );
			if( c != 0 ) return c;
			return String.Compare( x.Tipologia, y.Tipologia, true );
		}

		//-----------------------------------------------------------------------------
		private sealed class PittogrammaBinder : SerializationBinder
		{
			public override Type BindToType( string assemblyName, string typeName )
			{
				// Passing false makes GetType return null for an unknown type instead of throwing,
				// and that null is then rejected just below.
				Type t = Type.GetType( typeName + ", " + assemblyName, false );
				if( t == null || !typeof( Image ).IsAssignableFrom( t ) )
					throw new SerializationException( "Tipo non ammesso: " + typeName );
				return t;
			}
		}


	}
	#endregion //classe CDpi

	#region Classe CContesto
	public class CContesto : DomainObject< int >
	{
		private string m_codice;
		private string m_nome;
		private string m_helpData;


		//--------------------------------------------------------------------------
		public string Nome
		{
			get { return m_nome; }
			set { m_nome = value; }
		}

		public string HelpData
		{
			get { return m_helpData; }
			set { m_helpData = value; }
		}

		public string Codice
		{
			get { return m_codice; }
			set { m_codice = value; }
		}

		public override int GetHashCode()
		{
			// The hash comes from the type name, Nome and Codice, so changing either property
			// changes the hash.
			return ( this.GetType().FullName + "|" + this.Nome + "|" + this.Codice ).GetHashCode();
		}


	}
	#endregion



}
