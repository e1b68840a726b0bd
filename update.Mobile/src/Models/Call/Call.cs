namespace update.Mobile.Models.Call
{
    using System.Diagnostics.CodeAnalysis;

    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    public class Call : CallOptions
    {
        public Call()
        {
        }

        public Call(CallOptions options)
            : base(options)
        {
        }

        public string Title { get; set; }

        /// <summary>
        /// Builds a new UrlAction on every read, so it reflects the option values at that moment.
        /// </summary>
        public UrlAction CallAction
        {
            get
            {
                return ToAction("action://call");
            }
        }

        public UrlAction CreateRecordAndCallAction
        {
            get
            {
                return ToAction("action://createandcall");
            }
        }
    }
}
