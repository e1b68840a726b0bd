using System;
using System.Collections.Generic;

using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Lib.Services {///<summary>Implements a dictionary translator.</summary>
	public class DictionaryTranslator : ITranslator {
		private readonly IDictionary<string, string> _dictionary;///<summary>Initializes a new instance of the <see cref="DictionaryTranslator"/> class.</summary>
		public DictionaryTranslator([NotNull] IDictionary<string, string> dictionary) {
			if (dictionary == null)
				throw new ArgumentNullException("dictionary");
			_dictionary = dictionary;
		}///<summary>Translates the specified text identifier.</summary>
			///<param name="textId">Original text and its identifier.</param>
			///<returns>A result or null.</returns>
		public string Translate(string textId) {
			string translation;
			// An unknown id gives null rather than the original text, so callers must supply their
			// own fallback. A null id throws for dictionaries that reject null keys.
			if (!_dictionary.TryGetValue(textId, out translation))
				return null;
			return translation;
		}
	}
}
