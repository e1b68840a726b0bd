using System;
using System.Runtime.Serialization;
using update.Lib.Contracts;
using System.CodeDom.Compiler;


namespace update.Crm.Contracts.TemplateManagement
{
	[DataContract( Namespace = "http://schema.vendor.example/update.eight/data" )]
	[GeneratedCode( "update.xsd.codegenerator.wcf", "8.0" )]
	public class GetDataModelLockResponse : IEquatable<GetDataModelLockResponse>, ICloneable
	{
		public GetDataModelLockResponse() { }

		public GetDataModelLockResponse( bool alreadyLocked, long recordId, string userName )
		{
			_alreadyLocked = alreadyLocked;
			_recordId = recordId;
			_userName = userName;
		}

		/// <summary>The cloning ctor should only be used inside a derived classes MakeClone</summary>
		public GetDataModelLockResponse( GetDataModelLockResponse toClone )
		{
			this._alreadyLocked = ObjectTools.Clone( toClone._alreadyLocked );
			this._recordId = ObjectTools.Clone( toClone._recordId );
			this._userName = ObjectTools.Clone( toClone._userName );
		}

		private bool _alreadyLocked;
		[DataMember]
		public bool AlreadyLocked
		{
			get { return this._alreadyLocked; }
			set { this._alreadyLocked = value; }
		}

		private long _recordId;
		[DataMember]
		public long RecordId
		{
			get { return this._recordId; }
			set { this._recordId = value; }
		}

		private string _userName;
		[DataMember]
		public string UserName
		{
			get { return this._userName; }
			set { this._userName = value; }
		}

		public bool Equals( GetDataModelLockResponse other ) { return this.Equals( (object)other ); }

		protected bool IsEquals( GetDataModelLockResponse other )
		{
			return 
				ObjectTools.Equals( this._alreadyLocked , other._alreadyLocked ) &&
				ObjectTools.Equals( this._recordId , other._recordId ) &&
				ObjectTools.Equals( this._userName , other._userName ) 
			;
		}

		public override bool Equals( object obj ) { GetDataModelLockResponse h = obj as GetDataModelLockResponse; return h != null && this.IsEquals( h ); }
		public override int GetHashCode()
		{
			return 
				ObjectTools.GetHashCode( this._alreadyLocked ) + 
				ObjectTools.GetHashCode( this._recordId ) + 
				ObjectTools.GetHashCode( this._userName ) + 
			0;
		}

		public void Apply( GetDataModelLockResponse other )
		{
			this._alreadyLocked = other._alreadyLocked;
			this._recordId = other._recordId;
			this._userName = other._userName;
		}

		public void ApplyNonNulls( GetDataModelLockResponse other )
		{
			this._alreadyLocked = other._alreadyLocked;
			this._recordId = other._recordId;
			if ( !object.Equals( other._userName, null ) ) this._userName = other._userName;
		}

		protected virtual Object MakeClone() { return new GetDataModelLockResponse( this ); }
		public GetDataModelLockResponse Clone() { return (GetDataModelLockResponse)this.MakeClone(); }
		Object ICloneable.Clone() { return this.MakeClone(); }
	}


}
