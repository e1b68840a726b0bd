/*
 * A catalog entry that adds codes, an external key and text to the tenant/text key. ParentCode
 * starts at -1.
 */
namespace update.Configuration.Contracts.Maintenance {
  public class CatalogValue : UniqueCatalogKey {
    public CatalogValue() {
      ParentCode = -1;
    }

    public int Code {
      get; set;
    }
    public int ParentCode {
      get; set;
    }
    public string ExternalKey {
      get; set;
    }
    public string Text {
      get; set;
    }
  }
}
