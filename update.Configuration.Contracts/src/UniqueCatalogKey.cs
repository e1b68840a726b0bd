/*
 * Identifies a catalog entry by tenant number and default text. Equality and hashing compare only
 * these two values.
 */
using System.CodeDom.Compiler;
using System.Globalization;

namespace update.Configuration.Contracts {
  public class UniqueCatalogKey {
    public UniqueCatalogKey( int tenantNo, string defaultText ) {
      TenantNo = tenantNo;
      DefaultText = defaultText;
    }

    public UniqueCatalogKey() {
    }

    public int TenantNo {
      get; set;
    }
    public string DefaultText {
      get; set;
    }

    /// <summary>
    /// Tenant 0 gives the bare text. For example, tenant 5 with the text "Open" gives "5/Open".
    /// </summary>
    public override string ToString() {
      if( TenantNo != 0 )
        return string.Format( CultureInfo.InvariantCulture, "{0}/{1}", TenantNo, DefaultText );
      return DefaultText;
    }

    #region Equals

    /// <summary>
    /// This typed overload skips the exact-type check in Equals(object), so a subclass instance can
    /// match a base key.
    /// </summary>
    public bool Equals( UniqueCatalogKey obj ) {
      if( obj == null )
        return false;
      if( ReferenceEquals( this, obj ) )
        return true;
      return obj.TenantNo == TenantNo && Equals( obj.DefaultText, DefaultText );
    }

    public override bool Equals( object obj ) {
      if( obj == null )
        return false;
      if( ReferenceEquals( this, obj ) )
        return true;
      if( obj.GetType() != GetType() )
        return false;

      return Equals( (UniqueCatalogKey) obj );
    }

    public override int GetHashCode() {
      unchecked {
        // Multiplying by 397 spreads TenantNo before the XOR. A null text adds 0, and unchecked
        // lets the product wrap.
        return ( TenantNo * 397 ) ^ ( DefaultText != null ? DefaultText.GetHashCode() : 0 );
      }
    }

    /// <summary>
    /// Static object.Equals handles null on either side, then calls the Equals(object) override
    /// with its type check.
    /// </summary>
    public static bool operator ==( UniqueCatalogKey left, UniqueCatalogKey right ) {
      return Equals( left, right );
    }

    public static bool operator !=( UniqueCatalogKey left, UniqueCatalogKey right ) {
      return !Equals( left, right );
    }

    #endregion
  }
}
