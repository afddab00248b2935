// Stand-in for the device library's HTTP.WebResponse class: hands on to System.Net.HttpWebResponse.
using System.IO;
using System.Net;

namespace HTTP
{
    public class WebResponse
    {
        private HttpWebResponse response;

        public object Value
        {
            get { return response; }
            set { response = (HttpWebResponse)value; }
        }

        public long ContentLength
        {
            get { return response.ContentLength; }
        }

        public Stream GetStream()
        {
            return response.GetResponseStream();
        }

        public string GetString()
        {
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                return reader.ReadToEnd();
        }

        public void Close()
        {
            response.Close();
        }
    }
}
