/*
 * Sends one batch of URLs to the Moz API and turns the JSON reply into MozStats rows.
 * GetStatsForUrlsBatchRequest waits for MozConnectionManager to allow a request, signs it with
 * CreateHashSignature from the stored credentials and an expiry five minutes ahead, posts the URL
 * list as a JSON array, and pairs each reply element with the URL at the same position. Failures
 * come back as a MozStatsObjectBulk with error set, and cancellation during the wait as one with
 * canceled set, rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Http;
using System.Security.Cryptography;
using System.Web;
using Newtonsoft.Json;
using System.Threading;
using System.Net;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Bulk_Moz_DA_Checker
{
    public class MozChecker
    {
        public MozStatsObjectBulk GetStatsForUrlsBatchRequest(List<string> websites, CancellationToken CancellationToken)
        {
            // Polls the shared gate in a tight loop; cancellation is only checked here, not during
            // the HTTP call.
            while (MozConnectionManager.CanWeSentRequestYet() == false)
            {
                if (CancellationToken.IsCancellationRequested)
                {
                    return new MozStatsObjectBulk { canceled = true };
                }
            }

            string requestBody = JsonConvert.SerializeObject(websites);


            // Unix seconds plus 300: a current time of 1,000,000 gives 1,000,300, which is both
            // the Expires value and the signed timestamp.
            int expires = (int)DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds + 300;
            string strSignature = CreateHashSignature(Properties.Settings.Default.MozAccessID, Properties.Settings.Default.MozSecretKey, expires.ToString());
            string page_attributes = "103079231520";
            string strRequestUri = Properties.Settings.Default.MozAPIUrl + "?Cols=" + page_attributes + "&AccessID=" + Properties.Settings.Default.MozAccessID + "&Expires=" + expires + "&Signature=" + strSignature;

            dynamic MozFromJson = null;


            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.Timeout = new TimeSpan(0, 0, 30); // 30 seconds
                    HttpContent content = new StringContent(requestBody);
                    // Both .Result calls block this thread; a timeout or transport failure
                    // surfaces as an exception and is caught below.
                    MozFromJson = JsonConvert.DeserializeObject(client.PostAsync(strRequestUri, content).Result.Content.ReadAsStringAsync().Result);
                }
            }
            catch (HttpRequestException)
            {
                return new MozStatsObjectBulk { error = true };
            }
            catch (WebException)
            {
                return new MozStatsObjectBulk { error = true };
            }
            catch (Exception)
            {
                return new MozStatsObjectBulk { error = true };
            }

            MozStatsObjectBulk MozStatsObject = new MozStatsObjectBulk();
            int SiteCounter = 0;
            try
            {
                foreach (var item in MozFromJson)
                {
                    MozStats MozStatsForThisURL = new MozStats();
                    MozStatsForThisURL.DA = item.pda;
                    MozStatsForThisURL.PA = item.upa;
                    MozStatsForThisURL.ueid = item.ueid;
                    MozStatsForThisURL.umrp = item.umrp;
                    // Assumes results come back in request order; a reply with more elements than
                    // URLs throws here and becomes an error result.
                    MozStatsForThisURL.URL = websites[SiteCounter];
                    // Rounds to two decimals after the dynamic assignment, e.g. 45.678 becomes
                    // 45.68.
                    MozStatsForThisURL.PA = Math.Round(MozStatsForThisURL.PA, 2);
                    MozStatsForThisURL.DA = Math.Round(MozStatsForThisURL.DA, 2);
                    MozStatsObject.MozStatList.Add(MozStatsForThisURL);
                    SiteCounter++;
                }
            }
            catch (Exception)
            {
                return new MozStatsObjectBulk { error = true };
            }

            return MozStatsObject;
        }

        /// <summary>
        /// Signs "AccessID\nTimestamp" with HMAC-SHA1 keyed by the secret's UTF-8 bytes, then
        /// Base64-encodes and URL-encodes the digest so '+', '/' and '=' survive in the query
        /// string.
        /// </summary>
        public string CreateHashSignature(string strMozAccessId, string strMozSecretKey, string strTimeStamp)
        {
            var stringToSignBuilder = new StringBuilder();
            stringToSignBuilder.Append(strMozAccessId);
            stringToSignBuilder.Append("\n");
            stringToSignBuilder.Append(strTimeStamp);

            string stringToSign = stringToSignBuilder.ToString();

            using (HMACSHA1 alg = new HMACSHA1(Encoding.UTF8.GetBytes(strMozSecretKey), true))
            {
                byte[] messageBytes = Encoding.ASCII.GetBytes(stringToSign);
                byte[] hashmessage = alg.ComputeHash(messageBytes);
                return HttpUtility.UrlEncode(Convert.ToBase64String(hashmessage));
            }
        }


    }

    /// <summary>
    /// Result of one batch request; MozStatList is filled only when neither error nor canceled is
    /// set.
    /// </summary>
    public class MozStatsObjectBulk
    {
        public bool error = false;
        public bool canceled = false;
        public List<MozStats> MozStatList = new List<MozStats>();
        public string errorMessage = "";
    }

    public class MozStats
    {
        public int ID { get; set; }
        public double DA { get; set; }
        public double PA { get; set; }
        public double ueid { get; set; }
        public double umrp { get; set; }
        public string URL { get; set; }
        public string SearchQuery { get; set; }
    }
}
