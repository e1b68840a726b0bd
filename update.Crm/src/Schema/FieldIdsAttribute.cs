#region Using directives
using System;
using update.Lib.Contracts;
#endregion
namespace update.Crm.Schema {
	/// <summary>
	/// Defines a list of field names for a specific info area or for the
	/// specifed class. The latter will use the current binding context.
	/// The FieldIdsAttribute may be used to target an assembly or class.
	/// </summary>
	[AttributeUsage ( AttributeTargets.Assembly | AttributeTargets.Class, AllowMultiple = true )]
	public sealed class FieldIdsAttribute : Attribute {
		#region Public Properties
		public string InfoAreaId { get; private set; }
		public VerticalType Vertical {
			get { return _vertical; }
			set { _vertical = value; }
		}
		#endregion

		#region Initialization
		/// <summary>
		/// With no info area id, the list applies to the class it decorates.
		/// </summary>
		public FieldIdsAttribute () { }
		/// <summary>
		/// A null id is rejected here; the parameterless constructor is used when no id is wanted.
		/// </summary>
		public FieldIdsAttribute ( string infoAreaId ) {
			if ( infoAreaId == null )
				throw new ArgumentNullException ( "infoAreaId" );
			InfoAreaId = infoAreaId;
		}
		#endregion

		#region Private Fields
		VerticalType _vertical;
		#endregion
	}
}
