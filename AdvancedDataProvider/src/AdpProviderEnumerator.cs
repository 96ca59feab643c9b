/*
 * Walks an AdpProviderCollection, whose enumerator yields DictionaryEntry items, and exposes each
 * entry's value as an AdpProvider through the typed Current.
 */
using System.Collections;
namespace Advanced.Data.Provider
{
	public class AdpProviderEnumerator : IEnumerator
	{
		IEnumerator enumerator;
		IEnumerable enumerable;
		public AdpProviderEnumerator(AdpProviderCollection mappings)
		{
			enumerable = mappings;
			enumerator = enumerable.GetEnumerator();
		}
		#region IEnumerator Members

		object IEnumerator.Current
		{
			get
			{
				return this.enumerator.Current;
			}
		}
		public AdpProvider Current
		{
			// Unboxes the DictionaryEntry and casts its Value; the untyped Current returns the
			// whole entry instead.
			get{return (AdpProvider)((DictionaryEntry)this.enumerator.Current).Value;}
		}

		bool IEnumerator.MoveNext()
		{
			return this.enumerator.MoveNext();
		}
		public bool MoveNext()
		{
			return this.enumerator.MoveNext();
		}

		void IEnumerator.Reset()
		{
			this.enumerator.Reset();
		}
		public void Reset()
		{
			this.enumerator.Reset();
		}
		#endregion
	}
}
