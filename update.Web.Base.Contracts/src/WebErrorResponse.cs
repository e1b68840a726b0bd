/*
 * Wraps one WebError; its text is empty when no error is set, otherwise the error's own text.
 */
namespace update.Web.Base.Contracts
{
	public class WebErrorResponse
	{
		public WebError Error { get; set; }

        public override string ToString()
        {
            if (Error == null)
                return string.Empty;

            return Error.ToString();
        }
    }
}
