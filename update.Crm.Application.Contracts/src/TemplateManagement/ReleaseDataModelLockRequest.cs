using System;
using System.Runtime.Serialization;
using update.Lib.Contracts;
using System.CodeDom.Compiler;


namespace update.Crm.Contracts.TemplateManagement
{
	[DataContract( Namespace = "http://schema.vendor.example/update.eight/data" )]
	[GeneratedCode( "update.xsd.codegenerator.wcf", "8.0" )]
	public class ReleaseDataModelLockRequest : IEquatable<ReleaseDataModelLockRequest>, ICloneable
	{
		public ReleaseDataModelLockRequest() { }

		public ReleaseDataModelLockRequest( long recordId )
		{
			_recordId = recordId;
		}

		/// <summary>The cloning ctor should only be used inside a derived classes MakeClone</summary>
		public ReleaseDataModelLockRequest( ReleaseDataModelLockRequest toClone )
		{
			this._recordId = ObjectTools.Clone( toClone._recordId );
		}

		private long _recordId;
		[DataMember]
		public long RecordId
		{
			get { return this._recordId; }
			set { this._recordId = value; }
		}

		public bool Equals( ReleaseDataModelLockRequest other ) { return this.Equals( (object)other ); }

		protected bool IsEquals( ReleaseDataModelLockRequest other )
		{
			return 
				ObjectTools.Equals( this._recordId , other._recordId ) 
			;
		}

		public override bool Equals( object obj ) { ReleaseDataModelLockRequest h = obj as ReleaseDataModelLockRequest; return h != null && this.IsEquals( h ); }
		public override int GetHashCode()
		{
			return 
				ObjectTools.GetHashCode( this._recordId ) + 
			0;
		}

		public void Apply( ReleaseDataModelLockRequest other )
		{
			this._recordId = other._recordId;
		}

		public void ApplyNonNulls( ReleaseDataModelLockRequest other )
		{
			this._recordId = other._recordId;
		}

		protected virtual Object MakeClone() { return new ReleaseDataModelLockRequest( this ); }
		public ReleaseDataModelLockRequest Clone() { return (ReleaseDataModelLockRequest)this.MakeClone(); }
		Object ICloneable.Clone() { return this.MakeClone(); }
	}


}
