using System;
using System.Net;

namespace Amazon.SyviTix.Util
{
    /// <summary>
    /// Finds this machine's address as the outside world sees it.
    /// </summary>
    public static class IPAddressUtil
    {
        const string EXTERNAL_IP_URL_VARIABLE = "SYVITIX_EXTERNAL_IP_URL";
        const string DEFAULT_EXTERNAL_IP_URL = "http://checkip.amazonaws.com/";

        /// <summary>
        /// Asks an outside web service for the caller's address, read from the setting
        /// SYVITIX_EXTERNAL_IP_URL on each call. Returns null when the service can't be reached
        /// or does not answer with an IP address.
        /// </summary>
        public static string DetermineIPFromExternalSource()
        {
            string url = Environment.GetEnvironmentVariable(EXTERNAL_IP_URL_VARIABLE);
            if (string.IsNullOrEmpty(url))
                url = DEFAULT_EXTERNAL_IP_URL;

            try
            {
                using (WebClient client = new WebClient())
                {
                    IPAddress address;
                    if (IPAddress.TryParse(client.DownloadString(url).Trim(), out address))
                        return address.ToString();
                }
            }
            catch (WebException)
            {
            }

            return null;
        }
    }
}
