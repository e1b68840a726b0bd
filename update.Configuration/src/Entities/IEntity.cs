/*
 * Describes a configuration entity that can serialize itself as XML and carries ids and names.
 */
using System.Xml.Serialization;


namespace update.Configuration.Entities {
internal interface IEntity : IXmlSerializable {
	int ConfigId { get; }
	int Id { get; }
	string Name { get; }
	string SubName { get; }
	/// <summary>
	/// VerticalId is the only member that callers can set.
	/// </summary>
	int VerticalId { get; set; }
}
}
