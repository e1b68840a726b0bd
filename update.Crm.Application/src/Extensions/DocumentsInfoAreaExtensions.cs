using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;

namespace update.Crm.Extensions
{
    /// <summary>
    /// Various extensions for <see cref="IDocumentsInfoAreaService"/>.
    /// </summary>
    public static class DocumentsInfoAreaExtensions
    {
        /// <summary>
        /// Gets the document key as provided in <paramref name="bo"/>.
        /// </summary>
        /// <param name="infoArea">The documents info area this method extends.</param>
        /// <param name="bo">Current business object.</param>
        /// <returns>The document key.</returns>
        public static string GetDocumentKey(this IDocumentsInfoAreaService infoArea, IBusinessObject bo)
        {
            // The field that holds the key comes from the info area's key schema, so different
            // document info areas can keep the key in different fields.
            return bo.Get(infoArea.KeySchema.DocumentKeyFieldId);
        }

        /// <summary>
        /// Sets the document key in <paramref name="bo"/> to <paramref name="documentKey"/> in memory and not persistent. 
        /// This method will not read nor validate a document key.
        /// </summary>
        /// <param name="infoArea">The documents info area this method extends.</param>
        /// <param name="bo">Current business object.</param>
        /// <param name="documentKey">The document key.</param>
        public static void SetDocumentKey(this IDocumentsInfoAreaService infoArea, IBusinessObject bo, string documentKey)
        {
            bo.Set(infoArea.KeySchema.DocumentKeyFieldId, documentKey);
        }

    }
}
