/*
 * Builds an image from a named filter and a record; the result may be null.
 */
using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Mobile.Services
{
    interface IImageService
    {
        [CanBeNull]
        Image CreateImageFromFilter([NotNull] string filterName, RecordUid uid);
    }
}
