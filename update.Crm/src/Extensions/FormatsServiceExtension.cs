using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Lib.Extensions;
using FormatReadOptions = update.Crm.Contracts.Services.FormatReadOptions;

namespace update.Crm.Extensions
{
    public static class FormatsServiceExtension
    {
        /// <summary>
        /// Reads a specific form or table profile ( <paramref name="formatType"/> ) with given <paramref name="formatName"/>.
        /// </summary>
        /// <param name="formats"></param>
        /// <param name="formatType"></param>
        /// <param name="formatName"></param>
        /// <param name="scope"></param>
        /// <returns></returns>
        public static IBusinessObject Read(this IFormatsService formats, FormatType formatType, string formatName, FormatScope scope)
        {
            // Requires a session in the service container; its user is needed only for user-scoped
            // profiles.
            var principal = formats.Services.Get<ICrmBaseSession>().User;
            var key = new FormatKeyByName
                          {
                              FormatType = formatType,
                              FormatName = formatName,
                              UserName = scope == FormatScope.User ? principal.UserName : string.Empty
                          };
            return formats.Read(key);
        }

        /// <summary>
        /// Loads the contents of a specific form or table profile with given <paramref name="recordId"/> as XML.
        /// </summary>
        /// <param name="formats"></param>
        /// <param name="recordId"></param>
        /// <returns></returns>
        public static string ReadXml(this IFormatsService formats, RecordId recordId)
        {
            return formats.ReadContentsAsXml(recordId, FormatReadOptions.Default);
        }
    }
}
