/*
 * Helpers for REST results. As picks a deserializer from the content's media type and reads Data
 * as a string for both JSON and XML. For any other media type it logs the failure, plus the body
 * when it is text, and then throws NotSupportedException. ThrowOnError checks a response's HTTP
 * status and passes null through unchanged.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using update.Lib.Logging;
using update.Lib.Web.Json;
using update.Lib.Web.Json.Serialization;

namespace update.Lib.Web.Rest
{
    /// <summary>
    /// REST框架重用的若干工具方法。
    /// </summary>
    public static class RestExtensions
    {
        /// <summary>
        /// 将 REST 调用的返回值作为指定类型的返回值返回。
        /// </summary>
        /// <typeparam name="T">返回值的类型。</typeparam>
        /// <param name="content">REST 调用返回的内容。</param>
        /// <returns>转换后得到的指定类型的返回值。</returns>
        public static T As<T>(this RestContent content)
        {
            // A null content yields default(T), for example null for a class or 0 for int, without
            // logging anything.
            if (content == null)
            {
                return default(T);
            }

            string mediaType = content.MediaType;
            if (MimeTypes.IsJson(mediaType))
            {
                return new JsonDeserializer().Deserialize<T>((string) content.Data);
            }
            if (MimeTypes.IsXml(mediaType))
            {
                using (StringReader textReader = new StringReader((string) content.Data))
                {
                    var xmlSerializer = new XmlSerializer(typeof (T));
                    return (T) xmlSerializer.Deserialize(textReader);
                }
            }

            string msg = string.Format(CultureInfo.InvariantCulture, "REST Response containing media type '{0}' cannot be converted to type '{1}'.",
                mediaType, typeof (T).Name);
            Log.Current.Write(LogFacilities.Rest, LogLevel.Error, msg);

            // The body is logged only when Data is a string; other data is left out of the log,
            // but the exception below is thrown either way.
            string text = content.Data as string;
            if (text != null)
            {
                Log.Current.Write(LogFacilities.Rest, LogLevel.Error, text);
            }

            throw new NotSupportedException(msg);
        }

        /// <summary>
        /// 若返回的 HTTP 状态出错，将触发异常。
        /// </summary>
        /// <param name="response">REST 调用返回的内容。</param>
        /// <returns>若方法正常返回，则返回 response 参数（若 response 参数为 null，则无返回值）。</returns>
        public static RestResponse ThrowOnError(this RestResponse response)
        {
            if (response != null)
            {
                // EnsureSuccessStatusCode throws HttpRequestException for any non-success status,
                // so reaching the return means the status was in the 2xx range.
                response.Message.EnsureSuccessStatusCode();
            }
            return response;
        }
    }
}
