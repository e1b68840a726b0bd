using System;
using System.Runtime.Serialization;
using update.Lib.Contracts;
using System.CodeDom.Compiler;


namespace update.Crm.Contracts.TemplateManagement
{
	[DataContract( Namespace = "http://schema.vendor.example/update.eight/data" )]
	[GeneratedCode( "update.xsd.codegenerator.wcf", "8.0" )]
	public class UpdateFormatsVersionRequest : IEquatable<UpdateFormatsVersionRequest>, ICloneable
	{
		public UpdateFormatsVersionRequest() { }

		public UpdateFormatsVersionRequest( String[] templateItemUris, string packageVersion, string packageName )
		{
			_templateItemUris = templateItemUris;
			_packageVersion = packageVersion;
			_packageName = packageName;
		}

		/// <summary>The cloning ctor should only be used inside a derived classes MakeClone</summary>
		public UpdateFormatsVersionRequest( UpdateFormatsVersionRequest toClone )
		{
			this._templateItemUris = ObjectTools.Clone<String>( toClone._templateItemUris, ObjectTools.Clone );
			this._packageVersion = ObjectTools.Clone( toClone._packageVersion );
			this._packageName = ObjectTools.Clone( toClone._packageName );
		}

		private String[] _templateItemUris;
		[DataMember]
		public String[] TemplateItemUris
		{
			get { return this._templateItemUris; }
			set { this._templateItemUris = value; }
		}

		private string _packageVersion;
		[DataMember]
		public string PackageVersion
		{
			get { return this._packageVersion; }
			set { this._packageVersion = value; }
		}

		private string _packageName;
		[DataMember]
		public string PackageName
		{
			get { return this._packageName; }
			set { this._packageName = value; }
		}

		public bool Equals( UpdateFormatsVersionRequest other ) { return this.Equals( (object)other ); }

		protected bool IsEquals( UpdateFormatsVersionRequest other )
		{
			return 
				ObjectTools.Equals<String>( this._templateItemUris , other._templateItemUris , ObjectTools.Equals ) &&
				ObjectTools.Equals( this._packageVersion , other._packageVersion ) &&
				ObjectTools.Equals( this._packageName , other._packageName ) 
			;
		}

		public override bool Equals( object obj ) { UpdateFormatsVersionRequest h = obj as UpdateFormatsVersionRequest; return h != null && this.IsEquals( h ); }
		public override int GetHashCode()
		{
			return 
				ObjectTools.GetHashCode<String>( this._templateItemUris , ObjectTools.GetHashCode ) + 
				ObjectTools.GetHashCode( this._packageVersion ) + 
				ObjectTools.GetHashCode( this._packageName ) + 
			0;
		}

		public void Apply( UpdateFormatsVersionRequest other )
		{
			this._templateItemUris = other._templateItemUris;
			this._packageVersion = other._packageVersion;
			this._packageName = other._packageName;
		}

		public void ApplyNonNulls( UpdateFormatsVersionRequest other )
		{
			if ( !object.Equals( other._templateItemUris, null ) ) this._templateItemUris = other._templateItemUris;
			if ( !object.Equals( other._packageVersion, null ) ) this._packageVersion = other._packageVersion;
			if ( !object.Equals( other._packageName, null ) ) this._packageName = other._packageName;
		}

		protected virtual Object MakeClone() { return new UpdateFormatsVersionRequest( this ); }
		public UpdateFormatsVersionRequest Clone() { return (UpdateFormatsVersionRequest)this.MakeClone(); }
		Object ICloneable.Clone() { return this.MakeClone(); }
	}


}
