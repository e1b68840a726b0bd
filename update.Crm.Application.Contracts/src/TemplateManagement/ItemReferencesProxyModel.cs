/*
 * Describes a request to replace one item reference with another inside a template item, and the
 * reply that reports a status, a count and an error message. Each class exposes its fields as
 * DataMember properties for data-contract serialization. Equality compares every field through
 * ObjectTools.Equals, the hash adds the per-field hashes, and both Clone overloads share a virtual
 * MakeClone that calls the copy constructor. Apply overwrites all fields, while ApplyNonNulls
 * skips null strings in the source and always copies ItemsReplaced.
 */
using System.Runtime.Serialization;
using System.Linq;
using System;
using update.Lib.Contracts;

namespace update.Crm.Contracts.TemplateManagement {
#pragma warning disable 1591

    /// <summary>
    /// All three members are strings that default to null. The type carries them without checking
    /// that they are set or that they differ from one another.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [DataContractAttribute(Namespace = "http://schema.vendor.example/eight/data")]
    public class ReplaceTemplateReferenceRequest : ICloneable, IEquatable<ReplaceTemplateReferenceRequest> {
      
      private string _templateItemURI;
      
      private string _replaceItemUri;
      
      private string _replaceWithItemUri;
      
      public ReplaceTemplateReferenceRequest() {
      }
      
      /// <summary>
      /// Stores the three URIs exactly as given.
      /// </summary>
      public ReplaceTemplateReferenceRequest(string templateItemURI, string replaceItemUri, string replaceWithItemUri) {
        this._templateItemURI = templateItemURI;
        this._replaceItemUri = replaceItemUri;
        this._replaceWithItemUri = replaceWithItemUri;
      }
      
      /// <summary>
      /// Copy constructor reached from MakeClone. A null toClone throws when its first field is
      /// read.
      /// </summary>
      public ReplaceTemplateReferenceRequest(ReplaceTemplateReferenceRequest toClone) {
        this._templateItemURI = ObjectTools.Clone(toClone._templateItemURI);
        this._replaceItemUri = ObjectTools.Clone(toClone._replaceItemUri);
        this._replaceWithItemUri = ObjectTools.Clone(toClone._replaceWithItemUri);
      }
      
      [DataMember()]
      public string TemplateItemURI {
        get { return this._templateItemURI; }
        set { this._templateItemURI = value; }
      }
      
      [DataMember()]
      public string ReplaceItemUri {
        get { return this._replaceItemUri; }
        set { this._replaceItemUri = value; }
      }
      
      [DataMember()]
      public string ReplaceWithItemUri {
        get { return this._replaceWithItemUri; }
        set { this._replaceWithItemUri = value; }
      }
      
      /// <summary>
      /// Delegates to Equals(object), which turns a null argument into false.
      /// </summary>
      public bool Equals(ReplaceTemplateReferenceRequest other) {
        return Equals((object)other);
      }
      
      /// <summary>
      /// All three URIs must match. The comparison stops at the first difference, and the other
      /// instance must be non-null.
      /// </summary>
      protected bool IsEquals(ReplaceTemplateReferenceRequest other) {
        return (ObjectTools.Equals(this._templateItemURI, other._templateItemURI) 
                    && (ObjectTools.Equals(this._replaceItemUri, other._replaceItemUri) 
                    && ObjectTools.Equals(this._replaceWithItemUri, other._replaceWithItemUri)));
      }
      
      public override bool Equals(object obj) {
        ReplaceTemplateReferenceRequest h = obj as ReplaceTemplateReferenceRequest;
        return ((h != null) 
                    && this.IsEquals(h));
      }
      
      /// <summary>
      /// The three URI hashes are added together. Because addition is commutative, a request with
      /// ReplaceItemUri and ReplaceWithItemUri swapped gets the same hash, even though Equals tells
      /// the two requests apart.
      /// </summary>
      public override int GetHashCode() {
        return ((ObjectTools.GetHashCode(this._templateItemURI) + ObjectTools.GetHashCode(this._replaceItemUri)) 
                + ObjectTools.GetHashCode(this._replaceWithItemUri));
      }
      
      /// <summary>
      /// Apply properties from object to this instance.
      /// </summary>
      /// <param name="other">Object to get properties from</param>
      public void Apply(ReplaceTemplateReferenceRequest other) {
        this._templateItemURI = other._templateItemURI;
        this._replaceItemUri = other._replaceItemUri;
        this._replaceWithItemUri = other._replaceWithItemUri;
      }
      
      /// <summary>
      /// Apply non-null properties from an object to this instance.
      /// </summary>
      /// <param name="other">Object to copy non-null properties from</param>
      public void ApplyNonNulls(ReplaceTemplateReferenceRequest other) {
        // Each URI is taken from the source only when it is non-null, so a partial request can
        // patch just the replacement target.
        if ((other._templateItemURI != null)) {
          this._templateItemURI = other._templateItemURI;
        }
        if ((other._replaceItemUri != null)) {
          this._replaceItemUri = other._replaceItemUri;
        }
        if ((other._replaceWithItemUri != null)) {
          this._replaceWithItemUri = other._replaceWithItemUri;
        }
      }
      
      /// <summary>
      /// Virtual hook for both Clone overloads. An override must return a
      /// ReplaceTemplateReferenceRequest or the typed Clone's cast throws.
      /// </summary>
      protected virtual object MakeClone() {
        return new ReplaceTemplateReferenceRequest(this);
      }
      
      /// <summary>
      /// Clone this instance to a new instance.
      /// </summary>
      /// <returns>Cloned instance</returns>
      public ReplaceTemplateReferenceRequest Clone() {
        return ((ReplaceTemplateReferenceRequest)(this.MakeClone()));
      }

      object ICloneable.Clone()
      {
          return MakeClone();
      }
    }
    
    /// <summary>
    /// This is the reply to a replacement. A default-constructed instance has the default
    /// ReplaceTemplateReferenceResult, zero items replaced and a null message.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [DataContractAttribute(Namespace = "http://schema.vendor.example/eight/data")]
    public class ReplaceTemplateReferenceResponse : ICloneable, IEquatable<ReplaceTemplateReferenceResponse> {
      
      private ReplaceTemplateReferenceResult _responseStatus;
      
      private int _itemsReplaced;
      
      private string _errorMessage;
      
      public ReplaceTemplateReferenceResponse() {
      }
      
      /// <summary>
      /// The constructor enforces no consistency between the status, the count and the message.
      /// </summary>
      public ReplaceTemplateReferenceResponse(ReplaceTemplateReferenceResult responseStatus, int itemsReplaced, string errorMessage) {
        this._responseStatus = responseStatus;
        this._itemsReplaced = itemsReplaced;
        this._errorMessage = errorMessage;
      }
      
      /// <summary>
      /// Copy constructor for MakeClone; a null toClone throws when its fields are read.
      /// </summary>
      public ReplaceTemplateReferenceResponse(ReplaceTemplateReferenceResponse toClone) {
        this._responseStatus = ObjectTools.Clone(toClone._responseStatus);
        this._itemsReplaced = ObjectTools.Clone(toClone._itemsReplaced);
        this._errorMessage = ObjectTools.Clone(toClone._errorMessage);
      }
      
      [DataMember()]
      public ReplaceTemplateReferenceResult ResponseStatus {
        get { return this._responseStatus; }
        set { this._responseStatus = value; }
      }
      
      [DataMember()]
      public int ItemsReplaced {
        get { return this._itemsReplaced; }
        set { this._itemsReplaced = value; }
      }
      
      [DataMember()]
      public string ErrorMessage {
        get { return this._errorMessage; }
        set { this._errorMessage = value; }
      }
      
      public bool Equals(ReplaceTemplateReferenceResponse other) {
        return Equals((object)other);
      }
      
      /// <summary>
      /// Compares the status, then the count, then the message, stopping at the first mismatch. The
      /// other instance must be non-null.
      /// </summary>
      protected bool IsEquals(ReplaceTemplateReferenceResponse other) {
        return (ObjectTools.Equals(this._responseStatus, other._responseStatus) 
                    && (ObjectTools.Equals(this._itemsReplaced, other._itemsReplaced) 
                    && ObjectTools.Equals(this._errorMessage, other._errorMessage)));
      }
      
      public override bool Equals(object obj) {
        ReplaceTemplateReferenceResponse h = obj as ReplaceTemplateReferenceResponse;
        return ((h != null) 
                    && this.IsEquals(h));
      }
      
      /// <summary>
      /// Sums the three field hashes, the same fields IsEquals compares.
      /// </summary>
      public override int GetHashCode() {
        return ((ObjectTools.GetHashCode(this._responseStatus) + ObjectTools.GetHashCode(this._itemsReplaced)) 
                + ObjectTools.GetHashCode(this._errorMessage));
      }
      
      /// <summary>
      /// Apply properties from object to this instance.
      /// </summary>
      /// <param name="other">Object to get properties from</param>
      public void Apply(ReplaceTemplateReferenceResponse other) {
        this._responseStatus = other._responseStatus;
        this._itemsReplaced = other._itemsReplaced;
        this._errorMessage = other._errorMessage;
      }
      
      /// <summary>
      /// Apply non-null properties from an object to this instance.
      /// </summary>
      /// <param name="other">Object to copy non-null properties from</param>
      public void ApplyNonNulls(ReplaceTemplateReferenceResponse other) {
        // The status is boxed and compared with null through object.Equals. Whenever that
        // comparison finds a value, it replaces the current status.
        if (!object.Equals(other._responseStatus, null)) {
          this._responseStatus = other._responseStatus;
        }
        // The count is an int and is always copied. For example, a source with 0 resets a target
        // that had recorded 3 replacements.
        this._itemsReplaced = (other._itemsReplaced);
        // The current message is kept when the source's message is null.
        if ((other._errorMessage != null)) {
          this._errorMessage = other._errorMessage;
        }
      }
      
      /// <summary>
      /// Virtual hook for both Clone overloads. An override must return a
      /// ReplaceTemplateReferenceResponse or the typed Clone's cast throws.
      /// </summary>
      protected virtual object MakeClone() {
        return new ReplaceTemplateReferenceResponse(this);
      }
      
      /// <summary>
      /// Clone this instance to a new instance.
      /// </summary>
      /// <returns>Cloned instance</returns>
      public ReplaceTemplateReferenceResponse Clone() {
        return ((ReplaceTemplateReferenceResponse)(this.MakeClone()));
      }

      /// <summary>
      /// Explicit ICloneable member that returns the MakeClone result typed as object.
      /// </summary>
      object ICloneable.Clone()
      {
          return MakeClone();
      }
    }
    

#pragma warning restore 1591

}
