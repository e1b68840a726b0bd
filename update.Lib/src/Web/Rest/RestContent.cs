namespace update.Lib.Web.Rest
{
    /// <summary>
    /// Represents the content of a REST API request or response.
    /// </summary>

    public class RestContent
    {
        /// <summary>
        /// Gets or sets the media type of the content.
        /// </summary>
        
        public string MediaType { get; set; }

        /// <summary>
        /// Gets or sets the data of the content.
        /// </summary>
        
        public object Data { get; set; }
    }
}
