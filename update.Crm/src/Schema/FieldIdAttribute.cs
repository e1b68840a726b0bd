#region Using directives
using System;
#endregion
namespace update.Crm.Schema {
	/// <summary>
	/// Defines a field id as used by the database server.
	/// The FieldIdAttribute may be used to target:
	///		a constant or field within an assembly, class, enum or structure.
	/// </summary>
	[AttributeUsage ( AttributeTargets.Field )]
	public sealed class FieldIdAttribute : Attribute {
		#region Initialization
		/// <summary>
		/// A null info area id is stored as it is when only a field name is given.
		/// </summary>
		public FieldIdAttribute ( string fieldName )
			: this ( null, fieldName ) { }
		public FieldIdAttribute ( string infoAreaId, string fieldName ) {
			InfoAreaId = infoAreaId;
			FieldName = fieldName;
		}
		#endregion
		#region Public Properties
		public string InfoAreaId { get; private set; }
		public string FieldName { get; private set; }
		public bool Optional { get; set; }
		#endregion
	}
}
