using System.Net.Http;

namespace update.Lib.Web.Rest
{
    /// <summary>
    /// 一次REST响应。
    /// </summary>
    public class RestResponse : RestContent
    {
        /// <summary>
        /// HTTP响应消息。
        /// </summary>
        public HttpResponseMessage Message { get; set; }
    }
}
