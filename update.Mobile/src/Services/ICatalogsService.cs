/*
 * Builds catalog models: a value selector and a value list from option objects, and a single value
 * from a catalog id and value id.
 */
using update.Crm.Contracts;
using update.Lib.Contracts.Annotations;
using update.Mobile.Extensions;
using update.Mobile.Models.Catalogs;

// ReSharper disable once CheckNamespace
namespace update.Mobile.Services
{
    public interface ICatalogsService
    {
        [NotNull]
        CatalogValueSelector CreateSelector(CatalogSelectorOptions options);

        [NotNull]
        CatalogValueList CreateValueList(CatalogValueListOptions options);

        /// <summary>
        /// Callers must handle null here; the other two methods are annotated non-null.
        /// </summary>
        [CanBeNull]
        CatalogValue CreateValue(CatalogUid catalog, CatalogValueUid value);
    }
}
