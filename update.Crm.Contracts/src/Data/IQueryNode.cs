using System;
using System.Collections.Generic;
using update.Crm.Contracts.Filters;
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Data
{
	/// <summary>
	/// Defines a node in a query definition.
	/// </summary>
	public interface IQueryNode : ICloneable
	{
		#region Properties

		/// <summary>
		/// Used internally!
		/// </summary>
		IQueryNode Parent { get; set; }
		/// <summary>
		/// Tells how this node's info area is linked within the query, such as With, Without or
		/// Plus.
		/// </summary>
		QueryLinkType LinkType { get; set; }
		string InfoAreaId { get; set; }
		string Alias { get; set; }
		IFilterNode Filter { get; set; }
		IList<IQueryNode> Children { get; set; }
		IQueryStatement Statement { get; set; }
		QueryKeyFilter Key { get; set; }
		int MaxRows { get; set; }
		CursorReadDirection ReadDirection { get; set; }
		int LinkId { get; set; }
		InfoAreaCursorFlags CursorFlags { get; set; }
		InfoAreaCursorFlags2 CursorFlags2 { get; set; }
		/// <summary>
		/// Count is read-only, unlike the other node settings.
		/// </summary>
		int Count { get; }
		bool Visible { get; set; }
		VirtualInfoAreaReadMode VirtualInfoAreaReadMode { get; set; }

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Attaches child under this node using linkType.
		/// </summary>
		IQueryNode Join(QueryLinkType linkType, IQueryNode child);

		#endregion // Methods
	}
}
