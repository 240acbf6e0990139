using System;
using System.IO;
using System.Net;

namespace BriveTra.Net
{
    /// <summary>
    /// Http 请求操作
    /// </summary>
    public static class Http
    {
        /// <summary>
        /// 开始Http连接
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string RequestUrl(string url)
        {
            // Sends the GET and waits for the response, whose body is returned as text.
            HttpWebRequest request = WebRequest.CreateHttp(url);
            IAsyncResult result = request.BeginGetResponse(null, null);
            using (WebResponse response = request.EndGetResponse(result))
            {
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
