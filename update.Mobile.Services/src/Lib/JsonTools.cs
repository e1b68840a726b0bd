/*
 * Turns a JSON array of two-element arrays into a string dictionary. It reads the text with
 * DataContractJsonSerializer and converts both parts with the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace update.Mobile.Services.Lib
{
	internal static class JsonTools
	{
		/// <summary>
		/// Reads [[key, value], …] (keys text or numbers) into a dictionary; null for empty text.
		/// </summary>
		public static IDictionary<string, string> KeyValueArrayToDictionary(string json)
		{
			if (string.IsNullOrEmpty(json)) { return null; }
			object obj;
			using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
			{
				obj = new DataContractJsonSerializer(typeof(Array)).ReadObject(stream);
			}
			var result = new Dictionary<string, string>();
			// Each element is cast to an object array. A repeated key keeps its last value, so
			// [[1,"a"],[1,"b"]] maps "1" to "b".
			foreach (object[] pair in (object[])obj)
			{
				result[Convert.ToString(pair[0], CultureInfo.InvariantCulture)] = Convert.ToString(pair[1], CultureInfo.InvariantCulture);
			}
			return result;
		}
	}
}
