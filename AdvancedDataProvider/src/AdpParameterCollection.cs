/*
 * Presents a provider's parameter collection as IAdpParameterCollection, passing every operation
 * through to the wrapped collection in _Collection, which the command assigns. Add, Insert and
 * Remove unwrap an AdpParameter to its provider parameter. The indexers and the enumerator hand
 * back provider parameters, not AdpParameter wrappers.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.OracleClient;
using System.Collections;
using Advanced.Data.Interfaces;

namespace Advanced.Data.Provider
{
	public class AdpParameterCollection : IAdpParameterCollection
	{
		/// <summary>
		/// Must be assigned before any member is used, since every member reads it.
		/// </summary>
		public System.Data.IDataParameterCollection _Collection;

		public int Count
		{
			get{return this._Collection.Count;}
		}

		public bool IsFixedSize
		{
			get{return this._Collection.IsFixedSize;}
		}

		public bool IsReadOnly
		{
			get{return this._Collection.IsReadOnly;}
		}

		public bool IsSynchronized
		{
			get{return this._Collection.IsSynchronized;}
		}

		public object this[string parameterName]
		{
			get{return this._Collection[parameterName];}
			set{this._Collection[parameterName] = value;}
		}
		object IList.this[int index]
		{
			get{return ((IList)this._Collection)[index];}
			set
			{
				((IList)this._Collection)[index] = value;
			}
		}

		public object SyncRoot
		{
			get{return this._Collection.SyncRoot;}
		}

		void IList.RemoveAt(int index)
		{
			((IList)this._Collection).RemoveAt(index);
		}
		public void RemoveAt(string parameterName)
		{
			this._Collection.RemoveAt(parameterName);
		}

		bool IList.Contains(object value)
		{
			return ((IList)this._Collection).Contains(value);
		}
		public bool Contains(string parameterName)
		{
			return this._Collection.Contains(parameterName);
		}

		int IList.IndexOf(object value)
		{
			return ((IList)this._Collection).IndexOf(value);
		}
		public int IndexOf(string parameterName)
		{
			return this._Collection.IndexOf(parameterName);
		}

		/// <summary>
		/// A value that is not an AdpParameter fails the cast with InvalidCastException, here and
		/// in Remove and Add.
		/// </summary>
		public void Insert(int index, object value)
		{
			this._Collection.Insert(index, ((AdpParameter)value).dataParameter);
		}

		public void Remove(object value)
		{
			this._Collection.Remove(((AdpParameter)value).dataParameter);
		}

		public void Clear()
		{
			this._Collection.Clear();
		}

		public int Add(object value)
		{
			// Returns the index the wrapped collection assigns to the provider parameter.
			return this._Collection.Add(((AdpParameter)value).dataParameter);
		}

		public void CopyTo(Array array, int index)
		{
			_Collection.CopyTo(array, index);
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			// Enumerated items are the provider's own parameter objects, which is why the command
			// iterates them as IDataParameter.
			return this._Collection.GetEnumerator();
		}
	}
}
