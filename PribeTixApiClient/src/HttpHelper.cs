using System.Net;
using System.Text;

namespace PribeTix.Helper.Net40
{
    /// <summary>
    /// HTTP requests that return the reply body as UTF-8 text; a failing request throws.
    /// </summary>
    public class HttpHelper
    {
        public string Get(string url)
        {
            using (var client = Client())
            {
                return client.DownloadString(url);
            }
        }

        /// <summary>
        /// Posts data as an application/x-www-form-urlencoded body.
        /// </summary>
        public string Post(string url, string data)
        {
            using (var client = Client())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded; charset=utf-8";
                return client.UploadString(url, data);
            }
        }

        private static WebClient Client()
        {
            return new WebClient { Encoding = Encoding.UTF8 };
        }
    }
}
