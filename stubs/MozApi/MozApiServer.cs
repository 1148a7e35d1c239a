// Stand-in for the Moz links API's url-metrics endpoint, which can't be reached here: an
// HttpListener on a loopback prefix that checks the signed query as MozChecker builds it and
// answers each posted URL with its pda, upa, ueid and umrp from the table its caller hands it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace MozApi
{
    public class UrlMetrics
    {
        public double pda { get; set; }
        public double upa { get; set; }
        public double ueid { get; set; }
        public double umrp { get; set; }
    }

    public class MozApiServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string accessId;
        private readonly string secretKey;
        private readonly Dictionary<string, UrlMetrics> metrics;

        /// <summary>
        /// Listens on prefix, e.g. "http://127.0.0.1:5000/linkscape/url-metrics/", until disposed.
        /// </summary>
        public MozApiServer(string prefix, string accessId, string secretKey, Dictionary<string, UrlMetrics> metrics)
        {
            this.accessId = accessId;
            this.secretKey = secretKey;
            this.metrics = metrics;
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                using (HttpListenerResponse response = context.Response)
                {
                    string error = Refusal(context.Request);
                    object answer;
                    if (error != null)
                    {
                        response.StatusCode = 401;
                        answer = new Dictionary<string, string> { { "status", "401" }, { "error_message", error } };
                    }
                    else
                    {
                        List<string> urls;
                        using (StreamReader reader = new StreamReader(context.Request.InputStream))
                        {
                            urls = JsonConvert.DeserializeObject<List<string>>(reader.ReadToEnd());
                        }
                        // Each answer holds only pda, upa, ueid and umrp, whatever the query asks
                        // for, whereas the real url-metrics endpoint chooses its fields from the
                        // Cols bit flags in the query.
                        List<UrlMetrics> items = new List<UrlMetrics>();
                        foreach (string url in urls)
                        {
                            items.Add(metrics.TryGetValue(url, out UrlMetrics found) ? found : new UrlMetrics());
                        }
                        answer = items;
                    }
                    byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
                    response.ContentType = "application/json";
                    response.OutputStream.Write(body, 0, body.Length);
                }
            }
        }

        /// <summary>
        /// Why the signed query is refused, or null when AccessID, Expires and Signature hold.
        /// </summary>
        private string Refusal(HttpListenerRequest request)
        {
            string id = request.QueryString["AccessID"];
            string expires = request.QueryString["Expires"];
            if (id != accessId)
            {
                return "Unknown AccessID";
            }
            if (!long.TryParse(expires, out long expiry) || expiry < DateTimeOffset.UtcNow.ToUnixTimeSeconds())
            {
                return "Expires has passed";
            }
            using (HMACSHA1 hmac = new HMACSHA1(Encoding.UTF8.GetBytes(secretKey)))
            {
                string expected = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(id + "\n" + expires)));
                if (request.QueryString["Signature"] != expected)
                {
                    return "Signature does not match";
                }
            }
            return null;
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
