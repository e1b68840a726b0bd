/*
 * Uploads one local file as the body of an HTTP POST to Url through the HttpClient passed to the
 * constructor, blocking until the reply arrives and throwing unless it reports success.
 */
using System;
using System.Net.Http;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Lib.Web.Http
{
    public class HttpUpload : ICommand
    {
        public HttpUpload([NotNull] HttpClient client)
        {
            if(client == null)
            {
                throw new ArgumentNullException("client");
            }
            Client = client;
        }

        public HttpClient Client { get; private set; }

        public Uri Url { get; set; }

        public string FileName { get; set; }


        public string CsrfToken { get; set; }

        public void Execute()
        {
            // The file stays open until the POST finishes, because StreamContent reads it while
            // sending; FileShare.Read lets other readers open it meanwhile.
            using (var stream = new System.IO.FileStream(FileName,
                System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
            {
                var content = new StreamContent(stream);
                if (!string.IsNullOrEmpty(CsrfToken))
                {
                    content.Headers.Add("x-csrf-token", CsrfToken);
                }
                var task = Client.PostAsync(Url, content);
                // Wait blocks the calling thread, and a failed send surfaces here as an
                // AggregateException.
                task.Wait();
                task.Result.EnsureSuccessStatusCode();
            }
        }
    }
}
