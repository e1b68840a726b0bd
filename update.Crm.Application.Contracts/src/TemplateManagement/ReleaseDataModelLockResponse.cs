using System;
using System.Runtime.Serialization;
using update.Lib.Contracts;
using System.CodeDom.Compiler;


namespace update.Crm.Contracts.TemplateManagement
{
	[DataContract( Namespace = "http://schema.vendor.example/update.eight/data" )]
	[GeneratedCode( "update.xsd.codegenerator.wcf", "8.0" )]
	public class ReleaseDataModelLockResponse : IEquatable<ReleaseDataModelLockResponse>, ICloneable
	{
		public ReleaseDataModelLockResponse() { }

		public ReleaseDataModelLockResponse( bool success )
		{
			_success = success;
		}

		/// <summary>The cloning ctor should only be used inside a derived classes MakeClone</summary>
		public ReleaseDataModelLockResponse( ReleaseDataModelLockResponse toClone )
		{
			this._success = ObjectTools.Clone( toClone._success );
		}

		private bool _success;
		[DataMember]
		public bool Success
		{
			get { return this._success; }
			set { this._success = value; }
		}

		public bool Equals( ReleaseDataModelLockResponse other ) { return this.Equals( (object)other ); }

		protected bool IsEquals( ReleaseDataModelLockResponse other )
		{
			return 
				ObjectTools.Equals( this._success , other._success ) 
			;
		}

		public override bool Equals( object obj ) { ReleaseDataModelLockResponse h = obj as ReleaseDataModelLockResponse; return h != null && this.IsEquals( h ); }
		public override int GetHashCode()
		{
			return 
				ObjectTools.GetHashCode( this._success ) + 
			0;
		}

		public void Apply( ReleaseDataModelLockResponse other )
		{
			this._success = other._success;
		}

		public void ApplyNonNulls( ReleaseDataModelLockResponse other )
		{
			this._success = other._success;
		}

		protected virtual Object MakeClone() { return new ReleaseDataModelLockResponse( this ); }
		public ReleaseDataModelLockResponse Clone() { return (ReleaseDataModelLockResponse)this.MakeClone(); }
		Object ICloneable.Clone() { return this.MakeClone(); }
	}


}
