// Stand-in for Microsoft.Http, the WCF REST Starter Kit's HTTP client, which no registry serves:
// the members that WebForm1 calls, handing the work on to System.Net.Http.
using System.IO;
using System.Net.Http;

namespace Microsoft.Http
{
    public class HttpClient
    {
        private readonly System.Net.Http.HttpClient client = new System.Net.Http.HttpClient();
        public HttpResponseMessage Get(string uri) => new HttpResponseMessage { response = client.GetAsync(uri).Result };
        public HttpResponseMessage Post(string uri, HttpContent content) =>
            new HttpResponseMessage { response = client.PostAsync(uri, content.content).Result };
    }

    public class HttpContent
    {
        internal System.Net.Http.HttpContent content;
        public static HttpContent Create(Stream stream) => new HttpContent { content = new StreamContent(stream) };
        public string ReadAsString() => content.ReadAsStringAsync().Result;
        public void WriteTo(Stream stream) => content.CopyToAsync(stream).Wait();
    }

    public class HttpResponseMessage
    {
        internal System.Net.Http.HttpResponseMessage response;
        public HttpContent Content => new HttpContent { content = response.Content };
        public void EnsureStatusIsSuccessful() => response.EnsureSuccessStatusCode();
    }
}
