/*
 * Defines a writer that builds a nested structure of groups, collections and entities from named
 * values and can write it out as XML. The start calls take a group or table name, and WriteValue
 * adds a key and value pair at the current point. Collections, Data and CurrentEntity expose the
 * result as it builds.
 */
using System.Collections.Generic;
using System.Xml;

namespace update.Configuration.Entities {
internal interface IEntityWriter {

	IList<CollectionData> Collections { get; }
	
	EntityBase CurrentEntity { get; }

	IList<GroupData> Data { get; }
	/// <summary>
	/// Both root-collection getters carry the same constraint as IEntityCollection&lt;T&gt;.
	/// </summary>
	IEntityCollection<T> GetRootCollectionOrEmpty<T>() where T : EntityBase, new();
	IEntityCollection<T> GetRootCollectionOrNull<T>() where T : EntityBase, new();

	void WriteDataToXml(XmlWriter xmlWriter);

	/// <summary>
	/// Takes no name, so the writer itself must track which started scope is being closed.
	/// </summary>
	void WriteEnd();

	void WriteStartCollection(string tableName);

	void WriteStartEntity(string tableName);

	void WriteStartGroup(string groupName);

	void WriteValue(string key, object value);
}
}
