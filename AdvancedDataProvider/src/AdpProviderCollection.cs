/*
 * A DictionaryBase of AdpProvider keyed by each provider's Name. Add throws on a name already
 * present, the indexer setter replaces the entry, and a missing name reads as null.
 */
using System.Collections;

namespace Advanced.Data.Provider
{
	/// <summary>
	/// Providers keyed by name.
	/// </summary>
	public class AdpProviderCollection : DictionaryBase
	{
		public AdpProvider this[string name]
		{
			get{return (AdpProvider)this.Dictionary[name];}
			set{this.Dictionary[name] = value;}
		}

		public bool Contains(string name)
		{
			return this.Dictionary.Contains(name);
		}

		public void Add(AdpProvider provider)
		{
			this.Dictionary.Add(provider.Name, provider);
		}

		public new AdpProviderEnumerator GetEnumerator()
		{
			return new AdpProviderEnumerator(this);
		}
	}
}
