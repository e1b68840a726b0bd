/*
 * Holds the inputs for importing catalog service items: an XML payload, a flag on core field ids,
 * an external station number and two identifier strings. All five are exposed as DataMember
 * properties for data-contract serialization. Equality, hashing, cloning and both Apply methods
 * cover all five fields in the same order. Because the bool and int fields cannot be null,
 * ApplyNonNulls always copies them and skips only null strings.
 */
using System.Runtime.Serialization;
using System.Linq;
using System;
using update.Lib.Contracts;

namespace update.Crm.Contracts.TemplateManagement {
#pragma warning disable 1591

    /// <summary>
    /// Default construction leaves the strings null, UseCoreFieldIds false and ExternalStationNo 0.
    /// A zero station number therefore looks the same as one that was never set.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [DataContractAttribute(Namespace = "http://schema.vendor.example/eight/data")]
    public class ImportCatalogServiceItemsRequest : ICloneable, IEquatable<ImportCatalogServiceItemsRequest> {
      
      private string _templateItemsXml;
      
      private bool _useCoreFieldIds;
      
      private int _externalStationNo;
      
      private string _dummyId;
      
      private string _dummyExtId;
      
      public ImportCatalogServiceItemsRequest() {
      }
      
      /// <summary>
      /// Stores each argument unchanged; nothing is validated.
      /// </summary>
      public ImportCatalogServiceItemsRequest(string templateItemsXml, bool useCoreFieldIds, int externalStationNo, string dummyId, string dummyExtId) {
        this._templateItemsXml = templateItemsXml;
        this._useCoreFieldIds = useCoreFieldIds;
        this._externalStationNo = externalStationNo;
        this._dummyId = dummyId;
        this._dummyExtId = dummyExtId;
      }
      
      /// <summary>
      /// Copy constructor behind MakeClone. It reads toClone's fields directly, so a null source
      /// throws NullReferenceException.
      /// </summary>
      public ImportCatalogServiceItemsRequest(ImportCatalogServiceItemsRequest toClone) {
        this._templateItemsXml = ObjectTools.Clone(toClone._templateItemsXml);
        this._useCoreFieldIds = ObjectTools.Clone(toClone._useCoreFieldIds);
        this._externalStationNo = ObjectTools.Clone(toClone._externalStationNo);
        this._dummyId = ObjectTools.Clone(toClone._dummyId);
        this._dummyExtId = ObjectTools.Clone(toClone._dummyExtId);
      }
      
      [DataMember()]
      public string TemplateItemsXml {
        get { return this._templateItemsXml; }
        set { this._templateItemsXml = value; }
      }
      
      [DataMember()]
      public bool UseCoreFieldIds {
        get { return this._useCoreFieldIds; }
        set { this._useCoreFieldIds = value; }
      }
      
      [DataMember()]
      public int ExternalStationNo {
        get { return this._externalStationNo; }
        set { this._externalStationNo = value; }
      }
      
      [DataMember()]
      public string DummyId {
        get { return this._dummyId; }
        set { this._dummyId = value; }
      }
      
      [DataMember()]
      public string DummyExtId {
        get { return this._dummyExtId; }
        set { this._dummyExtId = value; }
      }
      
      public bool Equals(ImportCatalogServiceItemsRequest other) {
        return Equals((object)other);
      }
      
      /// <summary>
      /// Short-circuits from the XML through the two value fields to the two identifiers. The other
      /// instance must be non-null because its fields are read directly.
      /// </summary>
      protected bool IsEquals(ImportCatalogServiceItemsRequest other) {
        return (ObjectTools.Equals(this._templateItemsXml, other._templateItemsXml) 
                    && (ObjectTools.Equals(this._useCoreFieldIds, other._useCoreFieldIds) 
                    && (ObjectTools.Equals(this._externalStationNo, other._externalStationNo) 
                    && (ObjectTools.Equals(this._dummyId, other._dummyId) 
                    && ObjectTools.Equals(this._dummyExtId, other._dummyExtId)))));
      }
      
      public override bool Equals(object obj) {
        ImportCatalogServiceItemsRequest h = obj as ImportCatalogServiceItemsRequest;
        return ((h != null) 
                    && this.IsEquals(h));
      }
      
      /// <summary>
      /// Sums the five field hashes, the same fields IsEquals compares, so requests that compare
      /// equal field by field get the same sum.
      /// </summary>
      public override int GetHashCode() {
        return (((ObjectTools.GetHashCode(this._templateItemsXml) + ObjectTools.GetHashCode(this._useCoreFieldIds)) 
                    + (ObjectTools.GetHashCode(this._externalStationNo) + ObjectTools.GetHashCode(this._dummyId))) 
                    + ObjectTools.GetHashCode(this._dummyExtId));
      }
      
      /// <summary>
      /// Apply properties from object to this instance.
      /// </summary>
      /// <param name="other">Object to get properties from</param>
      public void Apply(ImportCatalogServiceItemsRequest other) {
        this._templateItemsXml = other._templateItemsXml;
        this._useCoreFieldIds = other._useCoreFieldIds;
        this._externalStationNo = other._externalStationNo;
        this._dummyId = other._dummyId;
        this._dummyExtId = other._dummyExtId;
      }
      
      /// <summary>
      /// Apply non-null properties from an object to this instance.
      /// </summary>
      /// <param name="other">Object to copy non-null properties from</param>
      public void ApplyNonNulls(ImportCatalogServiceItemsRequest other) {
        if ((other._templateItemsXml != null)) {
          this._templateItemsXml = other._templateItemsXml;
        }
          // The value fields are copied unconditionally. For example, a source with
          // ExternalStationNo 0 and UseCoreFieldIds false overwrites a target that holds 5 and
          // true.
          this._useCoreFieldIds = other._useCoreFieldIds;
          this._externalStationNo = other._externalStationNo;
          // The identifier strings are copied only when the source has them set.
          if ((other._dummyId != null)) {
          this._dummyId = other._dummyId;
        }
        if ((other._dummyExtId != null)) {
          this._dummyExtId = other._dummyExtId;
        }
      }
      
      /// <summary>
      /// Virtual hook behind both Clone overloads. An override must return an
      /// ImportCatalogServiceItemsRequest or the typed Clone's cast throws.
      /// </summary>
      protected virtual object MakeClone() {
        return new ImportCatalogServiceItemsRequest(this);
      }
      
      /// <summary>
      /// Clone this instance to a new instance.
      /// </summary>
      /// <returns>Cloned instance</returns>
      public ImportCatalogServiceItemsRequest Clone() {
        return ((ImportCatalogServiceItemsRequest)(this.MakeClone()));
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
