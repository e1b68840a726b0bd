using System;
using update.Mobile.Models;

namespace update.Mobile.Services
{
    /// <summary>
    /// Adds custom logic around a record save for one model type.
    /// </summary>
    public interface IRecordSaver
    {
        /// <summary>
        /// Gets a model type which is used as model discriminator.
        /// </summary>
        Type ModelType { get; }

        /// <summary>
        /// Runs before the record is written; may change the business object in the context.
        /// </summary>
        void PreSave(IRecordSaverContext context, ISaveModel model);
        /// <summary>
        /// Runs after the record is written, so links and saved data are available.
        /// </summary>
        void PostSave(IRecordSaverContext context, ISaveModel model);
    }
}
