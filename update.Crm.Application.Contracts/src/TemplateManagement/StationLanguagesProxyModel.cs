/*
 * Asks for and returns a station's languages. The request has no fields, and the response carries
 * an array of StationLanguage entries, each with a code, display text, a catalogue-base-language
 * flag and a culture string. All three types expose DataMember properties for data-contract
 * serialization, compare field by field through ObjectTools.Equals, hash by addition, and clone
 * through a virtual MakeClone that calls the copy constructor. The response hands its array to
 * ObjectTools together with per-element functions for equality, hashing and cloning. Apply and
 * ApplyNonNulls, by contrast, only reassign the array reference.
 */
using System.Runtime.Serialization;
using System.Linq;
using System;
using update.Lib.Contracts;

namespace update.Crm.Contracts.TemplateManagement {
#pragma warning disable 1591

    /// <summary>
    /// With no fields, every instance carries the same content.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [DataContractAttribute(Namespace = "http://schema.vendor.example/eight/data")]
    public class StationLanguagesRequest : ICloneable, IEquatable<StationLanguagesRequest> {
      
      public StationLanguagesRequest() {
      }
      
      /// <summary>
      /// There is nothing to copy. The parameter is never read, so a null argument does not throw.
      /// </summary>
      public StationLanguagesRequest(StationLanguagesRequest toClone) {
      }
      
      public bool Equals(StationLanguagesRequest other) {
        return Equals((object)other);
      }
      
      /// <summary>
      /// Returns true because there are no fields to compare.
      /// </summary>
      protected bool IsEquals(StationLanguagesRequest other) {
        return true;
      }
      
      /// <summary>
      /// Any StationLanguagesRequest, including a derived one, equals any other; null and other
      /// types do not.
      /// </summary>
      public override bool Equals(object obj) {
        return obj is StationLanguagesRequest;
      }
      
      public override int GetHashCode() {
        // The hash comes from the type object, so all instances share it, which matches the rule
        // that all instances are equal.
        return typeof(StationLanguagesRequest).GetHashCode();
      }
      
      /// <summary>
      /// Apply properties from object to this instance.
      /// </summary>
      /// <param name="other">Object to get properties from</param>
      public void Apply(StationLanguagesRequest other) {
      }
      
      /// <summary>
      /// Apply non-null properties from an object to this instance.
      /// </summary>
      /// <param name="other">Object to copy non-null properties from</param>
      public void ApplyNonNulls(StationLanguagesRequest other) {
      }
      
      /// <summary>
      /// Virtual hook for both Clone overloads. An override must return a StationLanguagesRequest
      /// or the typed Clone's cast throws.
      /// </summary>
      protected virtual object MakeClone() {
        return new StationLanguagesRequest(this);
      }
      
      /// <summary>
      /// Clone this instance to a new instance.
      /// </summary>
      /// <returns>Cloned instance</returns>
      public StationLanguagesRequest Clone() {
        return ((StationLanguagesRequest)(this.MakeClone()));
      }

      object ICloneable.Clone()
      {
          return MakeClone();
      }
    }
    
    /// <summary>
    /// The array defaults to null. A null array and an empty array are separate states, and
    /// ApplyNonNulls treats them differently.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [DataContractAttribute(Namespace = "http://schema.vendor.example/eight/data")]
    public class StationLanguagesResponse : ICloneable, IEquatable<StationLanguagesResponse> {
      
      private StationLanguage[] _stationLanguages;
      
      public StationLanguagesResponse() {
      }
      
      /// <summary>
      /// Keeps the caller's array reference, so later changes to that array's elements show through
      /// this response.
      /// </summary>
      public StationLanguagesResponse(StationLanguage[] stationLanguages) {
        this._stationLanguages = stationLanguages;
      }
      
      public StationLanguagesResponse(StationLanguagesResponse toClone) {
        // Passes the array together with ObjectTools.Clone as the per-element function. Apply, by
        // contrast, simply shares the reference.
        this._stationLanguages = ObjectTools.Clone(toClone._stationLanguages, ObjectTools.Clone);
      }
      
      [DataMember()]
      public StationLanguage[] StationLanguages {
        get { return this._stationLanguages; }
        set { this._stationLanguages = value; }
      }
      
      public bool Equals(StationLanguagesResponse other) {
        return Equals((object)other);
      }
      
      protected bool IsEquals(StationLanguagesResponse other) {
        // Compares the arrays by giving ObjectTools.Equals a per-element comparer, instead of
        // comparing the two array references directly.
        return (ObjectTools.Equals(this._stationLanguages, other._stationLanguages, ObjectTools.Equals));
      }
      
      public override bool Equals(object obj) {
        StationLanguagesResponse h = obj as StationLanguagesResponse;
        return ((h != null) 
                    && this.IsEquals(h));
      }
      
      public override int GetHashCode() {
        // Hashes with the same per-element pairing as IsEquals, passing ObjectTools.GetHashCode
        // for each element.
        return ObjectTools.GetHashCode(this._stationLanguages, ObjectTools.GetHashCode);
      }
      
      /// <summary>
      /// Apply properties from object to this instance.
      /// </summary>
      /// <param name="other">Object to get properties from</param>
      public void Apply(StationLanguagesResponse other) {
        // Assigns the reference, so both responses then share one array and editing an element
        // through one shows in the other.
        this._stationLanguages = other._stationLanguages;
      }
      
      /// <summary>
      /// Apply non-null properties from an object to this instance.
      /// </summary>
      /// <param name="other">Object to copy non-null properties from</param>
      public void ApplyNonNulls(StationLanguagesResponse other) {
        // Only a null array is skipped. An empty array in the source replaces a filled one here.
        if ((other._stationLanguages != null)) {
          this._stationLanguages = other._stationLanguages;
        }
      }
      
      /// <summary>
      /// Virtual hook for both Clone overloads. An override must return a StationLanguagesResponse
      /// or the typed Clone's cast throws.
      /// </summary>
      protected virtual object MakeClone() {
        return new StationLanguagesResponse(this);
      }
      
      /// <summary>
      /// Clone this instance to a new instance.
      /// </summary>
      /// <returns>Cloned instance</returns>
      public StationLanguagesResponse Clone() {
        return ((StationLanguagesResponse)(this.MakeClone()));
      }

      object ICloneable.Clone()
      {
          return MakeClone();
      }
    }
    
    /// <summary>
    /// One entry in the response array. Its fields default to null strings and a false flag.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [DataContractAttribute(Namespace = "http://schema.vendor.example/eight/data")]
    public class StationLanguage : ICloneable, IEquatable<StationLanguage> {
      
      private string _languageCode;
      
      private string _languageText;

      private bool _isCatalogueBaseLanguage;
      
      private string _cultureInfo;
      
      public StationLanguage() {
      }
      
      /// <summary>
      /// Stores the arguments unchanged; the culture string is not parsed or checked here.
      /// </summary>
      public StationLanguage(string languageCode, string languageText, bool isCatalogueBaseLanguage, string cultureInfo) {
        this._languageCode = languageCode;
        this._languageText = languageText;
        this._isCatalogueBaseLanguage = isCatalogueBaseLanguage;
        this._cultureInfo = cultureInfo;
      }
      
      /// <summary>
      /// Copy constructor for MakeClone; a null toClone throws when its first field is read.
      /// </summary>
      public StationLanguage(StationLanguage toClone) {
        this._languageCode = ObjectTools.Clone(toClone._languageCode);
        this._languageText = ObjectTools.Clone(toClone._languageText);
        this._isCatalogueBaseLanguage = ObjectTools.Clone(toClone._isCatalogueBaseLanguage);
        this._cultureInfo = ObjectTools.Clone(toClone._cultureInfo);
      }
      
      [DataMember()]
      public string LanguageCode {
        get { return this._languageCode; }
        set { this._languageCode = value; }
      }
      
      [DataMember()]
      public string LanguageText {
        get { return this._languageText; }
        set { this._languageText = value; }
      }
      
      [DataMember()]
      public bool IsCatalogueBaseLanguage {
        get { return this._isCatalogueBaseLanguage; }
        set { this._isCatalogueBaseLanguage = value; }
      }
      
      [DataMember()]
      public string CultureInfo {
        get { return this._cultureInfo; }
        set { this._cultureInfo = value; }
      }
      
      public bool Equals(StationLanguage other) {
        return Equals((object)other);
      }
      
      /// <summary>
      /// Compares the code, the text, the base-language flag and the culture in that order,
      /// stopping at the first difference. The other instance must be non-null.
      /// </summary>
      protected bool IsEquals(StationLanguage other) {
        return (ObjectTools.Equals(this._languageCode, other._languageCode) 
                    && (ObjectTools.Equals(this._languageText, other._languageText) 
                    && (ObjectTools.Equals(this._isCatalogueBaseLanguage, other._isCatalogueBaseLanguage) 
                    && ObjectTools.Equals(this._cultureInfo, other._cultureInfo))));
      }
      
      public override bool Equals(object obj) {
        StationLanguage h = obj as StationLanguage;
        return ((h != null) 
                    && this.IsEquals(h));
      }
      
      /// <summary>
      /// Sums the four field hashes, the same fields IsEquals compares.
      /// </summary>
      public override int GetHashCode() {
        return ((ObjectTools.GetHashCode(this._languageCode) + ObjectTools.GetHashCode(this._languageText)) 
                + (ObjectTools.GetHashCode(this._isCatalogueBaseLanguage) + ObjectTools.GetHashCode(this._cultureInfo)));
      }
      
      /// <summary>
      /// Apply properties from object to this instance.
      /// </summary>
      /// <param name="other">Object to get properties from</param>
      public void Apply(StationLanguage other) {
        this._languageCode = other._languageCode;
        this._languageText = other._languageText;
        this._isCatalogueBaseLanguage = other._isCatalogueBaseLanguage;
        this._cultureInfo = other._cultureInfo;
      }
      
      /// <summary>
      /// Apply non-null properties from an object to this instance.
      /// </summary>
      /// <param name="other">Object to copy non-null properties from</param>
      public void ApplyNonNulls(StationLanguage other) {
        if ((other._languageCode != null)) {
          this._languageCode = other._languageCode;
        }
        if ((other._languageText != null)) {
          this._languageText = other._languageText;
        }
          // The base-language flag is always copied. A source with false therefore clears a true
          // flag here, even if the source set nothing else.
          this._isCatalogueBaseLanguage = other._isCatalogueBaseLanguage;
          // The culture string is skipped when the source's value is null.
          if ((other._cultureInfo != null)) {
          this._cultureInfo = other._cultureInfo;
        }
      }
      
      /// <summary>
      /// Virtual hook for both Clone overloads. An override must return a StationLanguage or the
      /// typed Clone's cast throws.
      /// </summary>
      protected virtual object MakeClone() {
        return new StationLanguage(this);
      }
      
      /// <summary>
      /// Clone this instance to a new instance.
      /// </summary>
      /// <returns>Cloned instance</returns>
      public StationLanguage Clone() {
        return ((StationLanguage)(this.MakeClone()));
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
