// Stand-in for the device library's HTTP.WebRequest class: hands on to System.Net.HttpWebRequest.
using System.Net;

namespace HTTP
{
    public class WebRequest
    {
        private readonly HttpWebRequest request;

        public WebRequest(string url)
        {
            request = (HttpWebRequest)System.Net.WebRequest.Create(url);
        }

        public int TimeOut
        {
            get { return request.Timeout; }
            set { request.Timeout = value; }
        }

        public object GetResponse()
        {
            return request.GetResponse();
        }
    }
}
