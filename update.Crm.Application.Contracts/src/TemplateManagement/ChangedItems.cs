/*
 * Carries a changed-items query and its answer. The request names a template item URI, a filter
 * and a body richness, and the response returns the result as one XML string. Both classes expose
 * their fields as DataMember properties for data-contract serialization. Equality compares every
 * field through ObjectTools.Equals, the hash adds the per-field hashes, and both Clone overloads
 * go through a virtual MakeClone that calls the copy constructor. Apply overwrites every field,
 * while ApplyNonNulls overwrites only the fields the source has set.
 */
using System.Runtime.Serialization;
using System.Linq;
using System;
using update.Lib.Contracts;

namespace update.Crm.Contracts.TemplateManagement {
#pragma warning disable 1591


  

    /// <summary>
    /// This is the request half of the exchange. A default-constructed instance has a null URI, a
    /// null filter and the default BodyRichness until the properties or Apply fill them.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [DataContractAttribute(Namespace = "http://schema.vendor.example/eight/data")]
    public class GetChangedItemsRequest : ICloneable, IEquatable<GetChangedItemsRequest> {
      
      private string _templateItemURI;
      
      private ChangedItemsFilterRequest _filter;
      
      private BodyRichness _bodyRichness;
      
      public GetChangedItemsRequest() {
      }
      
      /// <summary>
      /// Stores the arguments as given without checking them, so a null URI or a null filter is
      /// kept as is.
      /// </summary>
      public GetChangedItemsRequest(string templateItemURI, ChangedItemsFilterRequest filter, BodyRichness bodyRichness) {
        this._templateItemURI = templateItemURI;
        this._filter = filter;
        this._bodyRichness = bodyRichness;
      }
      
      /// <summary>
      /// Copy constructor used by MakeClone. Each field passes through ObjectTools.Clone, and a
      /// null toClone throws NullReferenceException as soon as its first field is read.
      /// </summary>
      public GetChangedItemsRequest(GetChangedItemsRequest toClone) {
        this._templateItemURI = ObjectTools.Clone(toClone._templateItemURI);
        this._filter = ObjectTools.Clone(toClone._filter);
        this._bodyRichness = ObjectTools.Clone(toClone._bodyRichness);
      }
      
      [DataMember()]
      public string TemplateItemURI {
        get { return this._templateItemURI; }
        set { this._templateItemURI = value; }
      }
      
      [DataMember()]
      public ChangedItemsFilterRequest Filter {
        get { return this._filter; }
        set { this._filter = value; }
      }
      
      [DataMember()]
      public BodyRichness BodyRichness {
        get { return this._bodyRichness; }
        set { this._bodyRichness = value; }
      }
      
      /// <summary>
      /// Routes through Equals(object), so a null argument returns false instead of reaching
      /// IsEquals.
      /// </summary>
      public bool Equals(GetChangedItemsRequest other) {
        return Equals((object)other);
      }
      
      /// <summary>
      /// Compares the URI, then the filter, then the body richness, and stops at the first
      /// mismatch. It reads the other instance's fields without a null check, so callers must pass
      /// a non-null instance.
      /// </summary>
      protected bool IsEquals(GetChangedItemsRequest other) {
        return (ObjectTools.Equals(this._templateItemURI, other._templateItemURI) && (ObjectTools.Equals(this._filter, other._filter) && ObjectTools.Equals(this._bodyRichness, other._bodyRichness)));
      }
      
      /// <summary>
      /// The as cast yields null for a null argument or a different type, so those compare unequal.
      /// A derived instance passes the cast and is compared on these three fields only.
      /// </summary>
      public override bool Equals(object obj) {
        GetChangedItemsRequest h = obj as GetChangedItemsRequest;
        return ((h != null) 
                    && this.IsEquals(h));
      }
      
      /// <summary>
      /// Adds the three field hashes, which are the same fields IsEquals compares. Unless the
      /// project enables overflow checking, a large sum wraps around.
      /// </summary>
      public override int GetHashCode() {
        return ((ObjectTools.GetHashCode(this._templateItemURI) + ObjectTools.GetHashCode(this._filter)) 
                + ObjectTools.GetHashCode(this._bodyRichness));
      }
      
      /// <summary>
      /// Apply properties from object to this instance.
      /// </summary>
      /// <param name="other">Object to get properties from</param>
      public void Apply(GetChangedItemsRequest other) {
        // Assigns references, so after the call both instances share the same filter object.
        this._templateItemURI = other._templateItemURI;
        this._filter = other._filter;
        this._bodyRichness = other._bodyRichness;
      }
      
      /// <summary>
      /// Apply non-null properties from an object to this instance.
      /// </summary>
      /// <param name="other">Object to copy non-null properties from</param>
      public void ApplyNonNulls(GetChangedItemsRequest other) {
        if ((other._templateItemURI != null)) {
          this._templateItemURI = other._templateItemURI;
        }
        if ((other._filter != null)) {
          this._filter = other._filter;
        }
        // BodyRichness is boxed and compared with null through object.Equals rather than with the
        // != null test used for the other fields. Whenever that comparison reports a value, it
        // replaces this instance's setting.
        if (!object.Equals(other._bodyRichness, null)) {
          this._bodyRichness = other._bodyRichness;
        }
      }
      
      /// <summary>
      /// This method is virtual so a derived type can produce its own kind. Both Clone overloads go
      /// through it, and the typed Clone casts the result, so an override must return a
      /// GetChangedItemsRequest or that cast throws InvalidCastException.
      /// </summary>
      protected virtual object MakeClone() {
        return new GetChangedItemsRequest(this);
      }
      
      /// <summary>
      /// Clone this instance to a new instance.
      /// </summary>
      /// <returns>Cloned instance</returns>
      public GetChangedItemsRequest Clone() {
        return ((GetChangedItemsRequest)(this.MakeClone()));
      }

      /// <summary>
      /// Explicit ICloneable member that returns the same kind of copy as the typed Clone, typed as
      /// object.
      /// </summary>
      object ICloneable.Clone()
      {
          return MakeClone();
      }
    }
    
    /// <summary>
    /// This is the response half of the exchange. The default constructor leaves the XML null.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [DataContractAttribute(Namespace = "http://schema.vendor.example/eight/data")]
    public class GetChangedItemsResponse : ICloneable, IEquatable<GetChangedItemsResponse> {
      
      private string _templateItemsXml;
      
      public GetChangedItemsResponse() {
      }
      
      public GetChangedItemsResponse(string templateItemsXml) {
        this._templateItemsXml = templateItemsXml;
      }
      
      public GetChangedItemsResponse(GetChangedItemsResponse toClone) {
        this._templateItemsXml = ObjectTools.Clone(toClone._templateItemsXml);
      }
      
      [DataMember()]
      public string TemplateItemsXml {
        get { return this._templateItemsXml; }
        set { this._templateItemsXml = value; }
      }
      
       /// <summary>
       /// A null argument or a different type returns false through Equals(object).
       /// </summary>
       public bool Equals(GetChangedItemsResponse other) {
        return Equals((object)other);
      }
      
      protected bool IsEquals(GetChangedItemsResponse other) {
        return (ObjectTools.Equals(this._templateItemsXml, other._templateItemsXml));
      }
      
      public override bool Equals(object obj) {
        GetChangedItemsResponse h = obj as GetChangedItemsResponse;
        return ((h != null) 
                    && this.IsEquals(h));
      }
      
      /// <summary>
      /// The hash is the XML string's hash only, which matches the single field IsEquals compares.
      /// </summary>
      public override int GetHashCode() {
        return ObjectTools.GetHashCode(this._templateItemsXml);
      }
      
      /// <summary>
      /// Apply properties from object to this instance.
      /// </summary>
      /// <param name="other">Object to get properties from</param>
      public void Apply(GetChangedItemsResponse other) {
        this._templateItemsXml = other._templateItemsXml;
      }
      
      /// <summary>
      /// Apply non-null properties from an object to this instance.
      /// </summary>
      /// <param name="other">Object to copy non-null properties from</param>
      public void ApplyNonNulls(GetChangedItemsResponse other) {
        // Only a null XML in the source is skipped; any other string replaces the current one.
        if ((other._templateItemsXml != null)) {
          this._templateItemsXml = other._templateItemsXml;
        }
      }
      
      protected virtual object MakeClone() {
        return new GetChangedItemsResponse(this);
      }
      
      /// <summary>
      /// Clone this instance to a new instance.
      /// </summary>
      /// <returns>Cloned instance</returns>
      public GetChangedItemsResponse Clone() {
        return ((GetChangedItemsResponse)(this.MakeClone()));
      }

      object ICloneable.Clone()
      {
          return MakeClone();
      }
    }
    
#pragma warning restore 1591
}
