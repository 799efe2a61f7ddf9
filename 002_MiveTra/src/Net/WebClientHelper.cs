/*
 * Downloads text and files with one shared WebClient that sends a fixed user-agent header. It
 * stamps each downloaded file with the server's Last-Modified time, converted to UTC, when that
 * header is present and parses.
 */
using System;
using System.IO;
using System.Net;

namespace MiveTra.Net
{
    public static class WebClientHelper
    {
        static readonly WebClient client = new WebClient();
        static readonly string UserAgent = "AD-Studio 3";
        public static string DownloadString(string uri)
        {
            client.Headers.Add("user-agent", UserAgent);
            return client.DownloadString(uri);
        }

        public static void DownloadFile(Uri uri, FileInfo fileInfo)
        {
            client.Headers.Add("user-agent", UserAgent);
            client.DownloadFile(uri, fileInfo.FullName);
            if (DateTime.TryParse(client.ResponseHeaders["Last-Modified"], null, System.Globalization.DateTimeStyles.AdjustToUniversal, out DateTime lastok))
            {
                fileInfo.LastWriteTimeUtc = lastok;
            }
        }
    }
}
