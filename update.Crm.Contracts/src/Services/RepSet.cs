/*
 * Serializes to XML as a RepSet root holding a Name element and a Reps array, where each Rep item
 * carries its rep id as an id attribute.
 */
using System.Xml.Serialization;

namespace update.Crm.Contracts.Services
{
	[XmlRoot("RepSet")]
	public class RepSet
	{
		[XmlElement("Name")]
		public string Name { get; set; }

		[XmlArray("Reps")]
		[XmlArrayItem("Rep", typeof (RepSetItem))]
		public RepSetItem[] Items { get; set; }

		public static RepSet CreateFromRepIds(string[] repIds)
		{
			var repSet = new RepSet();

			// A null input leaves Items null, and an empty array gives an empty Items array.
			if (repIds != null)
			{
				repSet.Items = new RepSetItem[repIds.Length];
				// Each id becomes one item, in the same order as the input.
				for (int i = 0; i < repIds.Length; ++i)
				{
					repSet.Items[i] = new RepSetItem { RepId = repIds[i] };
				}
			}

			return repSet;
		}
	}

	public class RepSetItem
	{
		[XmlAttribute("id")]
		public string RepId { get; set; }
	}
}
