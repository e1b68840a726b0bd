using System.Collections.Specialized;
using System.Text;

namespace update.Lib.Web.Rest
{
    /// <summary>
    /// 一次REST的请求。
    /// </summary>
    public class RestRequest : RestContent
    {
        /// <summary>
        /// 构造函数。
        /// </summary>
        public RestRequest()
        {
            // Defaults are JSON media type and UTF-8. Callers who send XML or form data must
            // override MediaType.
            MediaType = "application/json";
            Encoding = Encoding.UTF8;
        }

        public Encoding Encoding { get; set; }

        /// <summary>
        /// 用于读取HTTP头信息。
        /// </summary>
        public NameValueCollection Headers { get; set; }

        /// <summary>
        /// 通过 JSON 字符串构建 RestRequest 对象。
        /// </summary>
        /// <param name="json">传入的 JSON 字符串。</param>
        /// <returns>返回所构建的 RestRequest 对象。</returns>
        public static RestRequest FromJson(string json)
        {
            // The string is stored as the body unchanged, with no check that it is valid JSON.
            return new RestRequest {Data = json};
        }

        /// <summary>
        /// 为指定的数据构建 JSON 请求。
        /// </summary>
        /// <param name="data">传入的数据。</param>
        /// <returns>返回所构建的 RestRequest 对象。</returns>
        public static RestRequest FromJson(object data)
        {
            // A null object gives a null body, because ToJson returns null for null.
            return new RestRequest {Data = RestConvert.ToJson(data)};
        }
    }
}
