/*
 * Captures an exception as a plain data record and renders it as text. The constructor copies the
 * message, short type name, source, target site and stack trace, recurses into InnerException to
 * build a chain of InnerError records, and adds the localized message and ErrorUid when the
 * exception is a BusinessLogicException. ToString walks the same chain through a private overload
 * that appends every level into one shared StringBuilder.
 */
using System;
using System.Text;
using update.Lib.Contracts;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Annotations;

namespace update.Web.Base.Contracts
{
	public class WebError
	{
		/// <summary>
		/// Leaves all properties unset, for building an instance by assigning properties.
		/// </summary>
		public WebError() { }

		public WebError([NotNull] Exception ex)
		{
			if(ex == null)
				throw new ArgumentNullException("ex");

			Message = ex.Message;
			// Only the short type name is kept, without its namespace.
			Type = ex.GetType().Name;
			Source = ex.Source;
			TargetSite = ex.TargetSite == null ? null : ex.TargetSite.ToString();
			StackTrace = ex.StackTrace;

			// Recursion creates one WebError per nested exception, so the chain is as deep as the
			// InnerException chain.
			if(ex.InnerException != null)
				InnerError = new WebError(ex.InnerException);

			var bizEx = ex as BusinessLogicException;
			if (bizEx != null)
			{
				LocalizedMessage = bizEx.LocalizedMessage;
				ErrorUid = bizEx.ErrorUid;
			}
		}

		public string Message { get; set; }

		public string LocalizedMessage { get; set; }

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods")]
		public string Type { get; set; }

		public ErrorUid ErrorUid { get; set; }

		public string StackTrace { get; set; }

		public string Source { get; set; }

		public string TargetSite { get; set; }

		public WebError InnerError { get; set; }

		/// <summary>
		/// Returns null for a null exception instead of throwing as the constructor does.
		/// </summary>
		public static WebError From(Exception ex)
		{
			return ex == null ? null : new WebError(ex);
		}

        public override string ToString()
        {
            var builder = new StringBuilder();
            ToString(builder);
            return builder.ToString();
        }

        private void ToString(StringBuilder builder)
        {
            // Output starts with the ErrorUid text and a colon, then the message lines.
            builder.Append(ErrorUid);
            builder.Append(": ");

            // The localized message is written only when present and different from Message, so
            // identical texts print once.
            if (!string.IsNullOrEmpty(LocalizedMessage) && string.CompareOrdinal(Message, LocalizedMessage) != 0)
            {
                builder.AppendLine(LocalizedMessage);
            }

            builder.AppendLine(Message);

            // Each labelled line appears only for a non-empty value; the labels are padded so the
            // values line up.
            if (!string.IsNullOrEmpty(Type))
            {
                builder.Append("Type:        ");
                builder.AppendLine(Type);
            }
            if (!string.IsNullOrEmpty(Source))
            {
                builder.Append("Source:      ");
                builder.AppendLine(Source);
            }
            if (!string.IsNullOrEmpty(TargetSite))
            {
                builder.Append("Target Site: ");
                builder.AppendLine(TargetSite);
            }

            if (!string.IsNullOrEmpty(StackTrace))
                builder.AppendLine(StackTrace);

            // Each nested error follows under its own "Inner Error:" heading, written by its outer error.
            var inner = InnerError;
            if (inner != null)
            {
                builder.AppendLine("Inner Error:");
                inner.ToString(builder);
            }
        }
	}
}
