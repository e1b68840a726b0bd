/*
 * Wraps the saving of an import log. The request carries the import information as one XML string,
 * and the response reports a single success flag. Each class exposes its one field as a DataMember
 * property for data-contract serialization, and that field alone drives equality, hashing, cloning
 * and the Apply methods. Clone and the explicit ICloneable.Clone both go through a virtual
 * MakeClone that calls the copy constructor.
 */
using System.Runtime.Serialization;
using System.Linq;
using System;
using update.Lib.Contracts;

namespace update.Crm.Contracts.TemplateManagement {
#pragma warning disable 1591

    /// <summary>
    /// The default constructor leaves the XML null. Nothing here checks that the string is
    /// well-formed XML.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [DataContractAttribute(Namespace = "http://schema.vendor.example/eight/data")]
    public class SaveImportLogRequest : ICloneable, IEquatable<SaveImportLogRequest> {
      
      private string _importInfosXml;
      
      public SaveImportLogRequest() {
      }
      
      public SaveImportLogRequest(string importInfosXml) {
        this._importInfosXml = importInfosXml;
      }
      
      /// <summary>
      /// Copy constructor used by MakeClone; a null toClone throws when its field is read.
      /// </summary>
      public SaveImportLogRequest(SaveImportLogRequest toClone) {
        this._importInfosXml = ObjectTools.Clone(toClone._importInfosXml);
      }
      
      [DataMember()]
      public string ImportInfosXml {
        get { return this._importInfosXml; }
        set { this._importInfosXml = value; }
      }
      
      /// <summary>
      /// A null argument or a non-request returns false through Equals(object).
      /// </summary>
      public bool Equals(SaveImportLogRequest other) {
        return Equals((object)other);
      }
      
      /// <summary>
      /// The other instance must be non-null; the single XML field decides equality.
      /// </summary>
      protected bool IsEquals(SaveImportLogRequest other) {
        return (ObjectTools.Equals(this._importInfosXml, other._importInfosXml));
      }
      
      public override bool Equals(object obj) {
        SaveImportLogRequest h = obj as SaveImportLogRequest;
        return ((h != null) 
                    && this.IsEquals(h));
      }
      
      /// <summary>
      /// The hash is the XML's hash, which matches IsEquals comparing only that field.
      /// </summary>
      public override int GetHashCode() {
        return ObjectTools.GetHashCode(this._importInfosXml);
      }
      
      /// <summary>
      /// Apply properties from object to this instance.
      /// </summary>
      /// <param name="other">Object to get properties from</param>
      public void Apply(SaveImportLogRequest other) {
        this._importInfosXml = other._importInfosXml;
      }
      
      /// <summary>
      /// Apply non-null properties from an object to this instance.
      /// </summary>
      /// <param name="other">Object to copy non-null properties from</param>
      public void ApplyNonNulls(SaveImportLogRequest other) {
        // Only a null XML is skipped; any other value replaces the current one.
        if ((other._importInfosXml != null)) {
          this._importInfosXml = other._importInfosXml;
        }
      }
      
      /// <summary>
      /// Virtual hook for both Clone overloads. An override must return a SaveImportLogRequest or
      /// the typed Clone's cast throws.
      /// </summary>
      protected virtual object MakeClone() {
        return new SaveImportLogRequest(this);
      }
      
      /// <summary>
      /// Clone this instance to a new instance.
      /// </summary>
      /// <returns>Cloned instance</returns>
      public SaveImportLogRequest Clone() {
        return ((SaveImportLogRequest)(this.MakeClone()));
      }

      object ICloneable.Clone()
      {
          return MakeClone();
      }
    }
    
    /// <summary>
    /// A default-constructed response reports false, which looks the same as an explicit failure.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [DataContractAttribute(Namespace = "http://schema.vendor.example/eight/data")]
    public class SaveImportLogResponse : ICloneable, IEquatable<SaveImportLogResponse> {
      
      private bool _success;
      
      public SaveImportLogResponse() {
      }
      
      public SaveImportLogResponse(bool success) {
        this._success = success;
      }
      
      public SaveImportLogResponse(SaveImportLogResponse toClone) {
        this._success = ObjectTools.Clone(toClone._success);
      }
      
      [DataMember()]
      public bool Success {
        get { return this._success; }
        set { this._success = value; }
      }
      
      public bool Equals(SaveImportLogResponse other) {
        return Equals((object)other);
      }
      
      /// <summary>
      /// Equality rests on the flag alone, so all successful responses equal one another.
      /// </summary>
      protected bool IsEquals(SaveImportLogResponse other) {
        return (ObjectTools.Equals(this._success, other._success));
      }
      
      public override bool Equals(object obj) {
        SaveImportLogResponse h = obj as SaveImportLogResponse;
        return ((h != null) 
                    && this.IsEquals(h));
      }
      
      public override int GetHashCode() {
        // The hash depends only on the flag, so two responses with the same flag get the same
        // hash.
        return ObjectTools.GetHashCode(this._success);
      }
      
      /// <summary>
      /// Apply properties from object to this instance.
      /// </summary>
      /// <param name="other">Object to get properties from</param>
      public void Apply(SaveImportLogResponse other) {
        this._success = other._success;
      }
      
      /// <summary>
      /// Apply non-null properties from an object to this instance.
      /// </summary>
      /// <param name="other">Object to copy non-null properties from</param>
      public void ApplyNonNulls(SaveImportLogResponse other) {
          // A bool has no null state, so this line always copies. When the source failed, it turns
          // a true flag here into false.
          this._success = other._success;
      }
      
      /// <summary>
      /// Virtual hook for both Clone overloads. An override must return a SaveImportLogResponse or
      /// the typed Clone's cast throws.
      /// </summary>
      protected virtual object MakeClone() {
        return new SaveImportLogResponse(this);
      }
      
      /// <summary>
      /// Clone this instance to a new instance.
      /// </summary>
      /// <returns>Cloned instance</returns>
      public SaveImportLogResponse Clone() {
        return ((SaveImportLogResponse)(this.MakeClone()));
      }

      object ICloneable.Clone()
      {
          return MakeClone();
      }
    }


#pragma warning restore 1591
}
