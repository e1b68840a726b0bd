/*
 * Collects named values published through IPublishDataService. The first publish under a name
 * stores the value as it is, and later ones turn the entry into a list.
 */
using System.Collections.Generic;
using update.Web.Base.Contracts.Services;
using update.Lib.Contracts;

namespace update.Web.Base
{
	[Export(typeof(IPublishDataService))]
	public sealed class PublishDataService : IPublishDataService
	{
		readonly IDictionary<string, object> _values = new Dictionary<string, object>();

		public void Publish(string valueName, object value)
		{
			object oldValue;
			if (!_values.TryGetValue(valueName, out oldValue))
			{
				_values[valueName] = value;
			}
			else
			{
				// Once an entry is a list, further values are appended to it, so publishing a, b
				// and c under one name gives [a, b, c].
				var valueList = oldValue as IList<object>;
				if (valueList != null)
					valueList.Add(value);
				else
					_values[valueName] = new List<object> {oldValue, value};
			}
		}

		public bool TryRead(string valueName, out object value)
		{
			return _values.TryGetValue(valueName, out value);
		}
	}
}
