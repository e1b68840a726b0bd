namespace update.Lib
{
    public static class HttpHeaders
    {
        /// <summary>
        /// The User-Agent of the product's own HTTP requests.
        /// </summary>
        public static readonly string UserAgent = "update.CRM/" + typeof(HttpHeaders).Assembly.GetName().Version;
    }
}
