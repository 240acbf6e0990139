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
            // Returns an empty string whatever the url; the created request is neither sent nor
            // kept.
            WebRequest.CreateHttp(url);
            return string.Empty;
        }
    }
}
