/*
 * Offers network services through one shared instance. It downloads with a fixed user-agent
 * header, looks up MAC addresses by ARP and checks sockets and usable network interfaces. An
 * internet check publishes its result through the InternetAvailable change notification. All
 * downloads reuse the instance's single WebClient.
 */
using MiveTra.Controls;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace MiveTra.Net
{
    public class NetUtils : PropertyChangedComponent
    {
        readonly WebClient client = new WebClient();

        readonly string UserAgent = "AD-Studio 3";

        /// <summary>
        /// Windows IP helper call that resolves an IPv4 address to a hardware address, writing up
        /// to PhyAddrLen bytes into pMacAddr.
        /// </summary>
        [DllImport("iphlpapi.dll", EntryPoint = "SendARP")]
        extern public static int SendARP(Int32 DestIP, Int32 SrcIP, [Out] byte[] pMacAddr, ref Int32 PhyAddrLen);

        private static NetUtils instance;
        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static NetUtils Instance
        {
            get
            {
                if (instance == null)
                    instance = new NetUtils();
                return instance;
            }
        }

        private bool internetAvailable;
        public bool InternetAvailable
        {
            get => internetAvailable;
            // Raises the change notification only on a real change, so listeners see each
            // transition once.
            set
            {
                if (internetAvailable != value)
                {
                    internetAvailable = value;
                    OnPropertyChanged("InternetAvailable");
                }
            }
        }

        /// <summary>
        /// Get the MAC address from an specific IP and sometimes it works.
        /// </summary>
        /// <param name="ip">IP address</param>
        /// <returns>MAC address as string</returns>
        [Obsolete("IPAddress.Address")]
        public static string RequestMACAddress(IPAddress ip)
        {
            // ip.Address gives the IPv4 address as an integer and throws for IPv6, which the catch
            // turns into an empty string, as is a lookup that fails; otherwise the bytes come back
            // as hexadecimal pairs joined by hyphens.
            byte[] macAddr = new byte[6];
            int macAddrLen = macAddr.Length;
            string ret = "";
            try
            {
                if (SendARP((Int32)ip.Address, 0, macAddr, ref macAddrLen) == 0)
                    ret = BitConverter.ToString(macAddr, 0, macAddrLen);
            }
            catch { }
            return ret;
        }

        public string DownloadString(string uri)
        {
            client.Headers.Add("user-agent", UserAgent);
            return client.DownloadString(uri);
        }

        /// <summary>
        /// Same flow as WebClientHelper.DownloadFile, but uses this instance's client and takes a
        /// path.
        /// </summary>
        public void DownloadFile(Uri uri, string fileName)
        {
            client.Headers.Add("user-agent", UserAgent);
            client.DownloadFile(uri, fileName);
            if (DateTime.TryParse(client.ResponseHeaders["Last-Modified"], null, System.Globalization.DateTimeStyles.AdjustToUniversal, out DateTime lastok))
            {
                File.SetLastWriteTimeUtc(fileName, lastok);
            }
        }

        /// <summary>
        /// A WebException marks the update as UpdateDenied and skips the timestamp step; other
        /// exceptions reach the caller.
        /// </summary>
        public void DownloadFile(UpdateInfo updateInfo)
        {
            Uri uri = updateInfo.GetLink();
            string file = updateInfo.LocalFileName;
            client.Headers.Add("user-agent", UserAgent);
            try { 
                client.DownloadFile(uri, file); 
            }
            catch (WebException) { 
                updateInfo.UpdateState = UpdateState.UpdateDenied;
                return;
            }

            if (DateTime.TryParse(client.ResponseHeaders["Last-Modified"], null, DateTimeStyles.AdjustToUniversal, out DateTime lastok))
            {
                File.SetLastWriteTimeUtc(updateInfo.LocalFileName, lastok);
            }
        }

        /// <summary>
        /// Returns false when there is no usable interface. A socket that polls readable either has
        /// data or was closed, and peeking one byte without consuming it tells these apart, since a
        /// closed connection returns 0. A socket that is not readable counts as open, and any
        /// exception counts as closed.
        /// </summary>
        public bool SocketIsOpen(Socket socket)
        {
            if (!IsNetworkAvailable()) return false;
            bool state = false;

            try
            {
                if ((socket != null) && (socket.Connected))
                {
                    if (socket.Poll(0, SelectMode.SelectRead))
                    {
                        state = (socket.Receive(new byte[1], SocketFlags.Peek) != 0);
                    }
                    else
                    {
                        state = true;
                    }
                }
            }
            catch { }
            return state;
        }

        public bool IsNetworkAvailable()
        {
            return GetNetworkInterfaces().Count > 0;
        }

        /// <summary>
        /// Keeps interfaces that are up, are not loopback or tunnel, report a non-negative speed
        /// and have no virtual in their name or description in any letter case. The list is empty
        /// when Windows reports no network at all.
        /// </summary>
        public List<NetworkInterface> GetNetworkInterfaces()
        {
            List<NetworkInterface> interfaces = new List<NetworkInterface>();
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if ((networkInterface.OperationalStatus == OperationalStatus.Up) 
                        && (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                        && (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Tunnel)
                        && (networkInterface.Speed >= 0) 
                        && (networkInterface.Description.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) < 0) 
                        && (networkInterface.Name.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) < 0)
                        && !networkInterface.Description.Equals("Microsoft Loopback Adapter", StringComparison.OrdinalIgnoreCase))
                    {
                        interfaces.Add(networkInterface);
                    }
                }
            }
            return interfaces;
        }

        /// <summary>
        /// A non-empty reply from uri sets InternetAvailable to true, while an empty reply or any
        /// exception sets it to false; the reply, or null after an error, is returned.
        /// </summary>
        public string CheckInternetAvailable(string uri)
        {
            string sHelp = null;
            try
            { 
                sHelp = DownloadString(uri);
                InternetAvailable = !string.IsNullOrEmpty(sHelp);
            }
            catch (Exception)
            {
                InternetAvailable = false;
            }
            return (sHelp);
        }

        /// <summary>
        /// Only a Success status counts as reachable; a host name that cannot be resolved makes
        /// Ping.Send throw to the caller.
        /// </summary>
        public bool Ping(string hostAdress)
        {
            using (Ping cHeartbeat = new Ping())
                return (cHeartbeat.Send(hostAdress).Status == IPStatus.Success);
        }
    }
}
