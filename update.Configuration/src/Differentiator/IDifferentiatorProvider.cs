/*
 * Declares the contract for filtering entity collections and for keeping registrations of fields
 * (by info area and field text id) and of units (by type and name). Filter takes a collection and
 * returns one of the same element type, so calls can be chained on any EntityBase collection.
 */
using System;
using update.Configuration.Entities;

namespace update.Configuration.Differentiator {
internal interface IDifferentiatorProvider {
	IEntityCollection<T> Filter<T>(IEntityCollection<T> collection) where T : EntityBase, new();
	void RegisterField(string infoAreaId, string fieldTextId);
	void RegisterUnit(Type type, string name);
	/// <summary>
	/// Takes the name first and the type second, the reverse of RegisterUnit and UnregisterUnit.
	/// </summary>
	bool IsRegisteredUnit(string name, Type type);
	void UnregisterUnit(Type type, string name);
}
}
