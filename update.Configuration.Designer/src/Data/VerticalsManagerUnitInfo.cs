/*
 * Plain data holders for one unit kind: its table, id and name columns, the text tables tied to it
 * (each with text group id and text id columns), and a Move delegate taking a connection and an
 * int and returning a string.
 */
using System;
using update.Configuration.Contracts;
using update.Configuration.Data;

namespace update.Configuration.Designer.Data
{
	internal class VerticalsManagerUnitInfo
	{
		public UnitType UnitType { get; set; }
		public string Text { get; set; }
		public string Table { get; set; }
		public string IdColumn { get; set; }
		public string NameColumn { get; set; }
		public VerticalsManagerUnitTextInfo[] Texts { get; set; }
		public Func<IDatabaseConnection, int, string> Move { get; set; }
	}

	internal class VerticalsManagerUnitTextInfo
	{
		public string Table { get; set; }
		public string TextGroupIdColumn { get; set; }
		public string TextIdColumn { get; set; }
	}
}
