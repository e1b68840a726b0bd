/*
 * Defines a typed entity list that adds lookup by name and by id, replacement, XML serialization
 * and cloning. T must derive from EntityBase and have a public parameterless constructor. Build
 * either works on the collection's own items or takes a separate sequence of entities along with
 * the configuration.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using update.Configuration.Contracts;

namespace update.Configuration.Entities {
internal interface IEntityCollection<T> : IList<T>, IXmlSerializable, ICloneable where T : EntityBase, new() {
	ICollection<string> Names { get; }
	bool Replace(T item);
	bool Contains(string name);
	/// <summary>
	/// Follows the Try pattern: the bool result tells whether the out value was found.
	/// </summary>
	bool TryGetByName(string itemName, out T entity);
	bool TryGetById(int id, out T entity);
	void Build(IConfiguration config, IEnumerable<T> entities);
	void Build(IConfiguration config);
}
}
