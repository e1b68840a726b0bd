/*
 * Contract that reads table captions using caller-supplied services; both argument and result are
 * marked non-null.
 */
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Services {
    public interface ITableCaptionReader {

        [NotNull]
        ITableCaptionBuilderResultCollection Read([NotNull] IServiceLocator services);
    }
}
