namespace update.Lib.Web.Pipes.Shared
{
    /// <summary>
    /// Task operation status object.
    /// </summary>
    public class TaskResult
    {
        /// <summary>
        /// Gets or sets a value indicating whether is success or not
        /// </summary>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// Gets or sets error message if the operation is not success
        /// </summary>
        public string ErrorMessage { get; set; }
    }
}
