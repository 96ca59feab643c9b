/*
 * Adapts a provider parameter behind IAdpParameter, forwarding each standard property to the
 * wrapped IDbDataParameter, which the owning command sets through the internal field. Its extra
 * AdpType property translates a type by enum member name. When DbType has no member of that name,
 * it falls back to the SQL Server or Oracle specific type property through reflection.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.OracleClient;
using System.Reflection;
using Advanced.Data.Interfaces;

namespace Advanced.Data.Provider
{
	public class AdpParameter : MarshalByRefObject, IAdpParameter
	{
		internal IDbDataParameter dataParameter;

		#region private methods

		private void SetParameterName(string name)
		{
			this.dataParameter.ParameterName = name;
		}

		#endregion

		#region public members

		public AdpType AdpType
		{
			get
			{
				// Maps by name: a DbType of Int32 yields AdpType.Int32, and a DbType name absent
				// from AdpType makes Enum.Parse throw.
				return (AdpType)Enum.Parse(typeof(AdpType), Enum.GetName(typeof(DbType), this.dataParameter.DbType));
			}
			set
			{
				try
				{
					// First attempt: the DbType member with the same name as the AdpType value;
					// Enum.Parse throws when none exists, which leads into the catch.
					this.dataParameter.DbType = (DbType)Enum.Parse(typeof(DbType), Enum.GetName(typeof(AdpType), value));
				}
				catch
				{
					// The fallback checks for SqlDbType first, then OracleType, using reflection
					// so the parameter's concrete type need not be referenced; if neither property
					// exists, the original exception is rethrown.
					PropertyInfo propiedad = this.dataParameter.GetType().GetProperty("SqlDbType");
					if(propiedad != null)
						this.dataParameter.GetType().InvokeMember("SqlDbType", 
							BindingFlags.SetProperty, 
							null, 
							this.dataParameter, 
							new object[]{System.Enum.Parse(typeof(SqlDbType), Enum.GetName(typeof(AdpType), value))});
					else
					{
						propiedad = this.dataParameter.GetType().GetProperty("OracleType");
						if(propiedad != null)
							this.dataParameter.GetType().InvokeMember("OracleType", 
								BindingFlags.SetProperty, 
								null, 
								this.dataParameter, 
								new object[]{System.Enum.Parse(typeof(OracleType), Enum.GetName(typeof(AdpType), value))});
					}

					if(propiedad == null)
						throw;
				}

				// Runs after the type has been set and overrides the OleDb type: DateTime becomes
				// OleDbType.Date and Date becomes DBDate.
				if(this.dataParameter is OleDbParameter)
				{
					if(value == AdpType.DateTime)
						(this.dataParameter as OleDbParameter).OleDbType = OleDbType.Date;
					else if(value == AdpType.Date)
						(this.dataParameter as OleDbParameter).OleDbType = OleDbType.DBDate;
				}
			}
		}
		public System.Data.ParameterDirection Direction
		{
			get{return this.dataParameter.Direction;}
			set{this.dataParameter.Direction = value;}
		}
		public System.Data.DbType DbType
		{
			get{return this.dataParameter.DbType;}
			set{this.dataParameter.DbType = value;}
		}
		public byte Precision
		{
			get{return this.dataParameter.Precision;}
			set{this.dataParameter.Precision = value;}
		}
		public byte Scale
		{
			get{return this.dataParameter.Scale;}
			set{this.dataParameter.Scale = value;}
		}
		public int Size
		{
			get{return this.dataParameter.Size;}
			set{this.dataParameter.Size = value;}
		}

		public object Value
		{
			get{return this.dataParameter.Value;}
			set{this.dataParameter.Value = value;}
		}
		public bool IsNullable
		{
			get{return this.dataParameter.IsNullable;}
		}
		public System.Data.DataRowVersion SourceVersion
		{
			get{return this.dataParameter.SourceVersion;}
			set{this.dataParameter.SourceVersion = value;}
		}
		public string ParameterName
		{
			get{return this.dataParameter.ParameterName;}
			set{this.SetParameterName(value);}
		}
		public string SourceColumn
		{
			get{return this.dataParameter.SourceColumn;}
			set{this.dataParameter.SourceColumn = value;}
		}

		#endregion
	}
}
