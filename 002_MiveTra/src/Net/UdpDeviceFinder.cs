/*
 * Finds devices on the local network by sending SearchId as a UDP broadcast to SearchPort from
 * each IPv4 address of this host and collecting the replies. Each address gets its own socket on a
 * system-chosen port, so the broadcast leaves through every adapter and the replies come back to
 * that socket. Reading stops at the first receive timeout, so every call blocks for at least that
 * timeout per IPv4 address. ScanAllDevices reports each reply as it arrives through
 * EndpointInfoFound, while FindAllDevices returns them as a list that the two filter methods
 * narrow down.
 */
using MiveTra.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace MiveTra.Net
{

    /// <summary>
    /// Find Ethernet Adapters within local network via UDP-Broadcast
    /// Use device specific message as server response to detect specific device (useful if many device are available)
    /// </summary>
    public static class UdpDeviceFinder
    {


        public static void ScanAllDevices()
        {

            foreach (IPAddress host in Dns.GetHostAddresses(Dns.GetHostName()))
            {
                if (host.AddressFamily == AddressFamily.InterNetwork)
                {
                    // Port 0 lets the system choose a free local port.
                    IPEndPoint localEp = new IPEndPoint(host, 0);

                    using (UdpClient client = new UdpClient(localEp))
                    {

                        // Failures in setup or sending for one address are ignored, and the scan
                        // moves on to the next address.
                        try
                        {
                            client.Client.ReceiveTimeout = 1000;
                            client.EnableBroadcast = true;
                            IPEndPoint bcEp = new IPEndPoint(IPAddress.Broadcast, SearchPort);
                            // Encoding.Default depends on the platform; replies are decoded with
                            // the same encoding the request is sent with.
                            byte[] bytesBC = Encoding.Default.GetBytes(SearchId);
                            client.Send(bytesBC, bytesBC.Length, bcEp);

                            while (true)
                            {
                                // The first failed receive, normally the 1000 ms timeout, ends the
                                // loop for this address.
                                try
                                {
                                    IPEndPoint remoteEp = null;
                                    var bytesReceived = client.Receive(ref remoteEp);

                                    EndPointInfo info = new EndPointInfo(Encoding.Default.GetString(bytesReceived), remoteEp, localEp);
                                    OnEndpointInfoFound(info); // Event is fired, when an endpoint is found
                                }
                                catch { break; }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }

        }

        public static event EventHandler<EndpointInfoEventArgs> EndpointInfoFound;
        /// <summary>
        /// Raised with a null sender, since the class is static.
        /// </summary>
        private static void OnEndpointInfoFound(object endpointinfo) => EndpointInfoFound?.Invoke(null, new EndpointInfoEventArgs(endpointinfo));


        public static event EventHandler<MessageEventArgs> Message;
        private static void OnMessage(string msg) => Message?.Invoke(null, new MessageEventArgs(msg));




        public static List<EndPointInfo> GetNetGatewayEndpoints()
        {
            List<EndPointInfo> endpoints = FindAllDevices();
            // Keeps the replies whose Echo contains SearchId. GetAdDeviceEndpoints runs its own
            // scan and keeps the replies that do not.
            endpoints.RemoveAll(info => !info.Echo.Contains(SearchId));
            return endpoints;
        }

        public static List<EndPointInfo> GetAdDeviceEndpoints()
        {
            List<EndPointInfo> endpoints = FindAllDevices();
            endpoints.RemoveAll(info => info.Echo.Contains(SearchId));
            return endpoints;

        }

        public static List<EndPointInfo> FindAllDevices()
        {

            List<EndPointInfo> endpoints = new List<EndPointInfo>();

            foreach (IPAddress host in Dns.GetHostAddresses(Dns.GetHostName()))
            {
                if (host.AddressFamily == AddressFamily.InterNetwork)
                {
                    IPEndPoint localEp = new IPEndPoint(host, 0);

                    using (UdpClient client = new UdpClient(localEp))
                    {

                        try
                        {
                            // Waits 1500 ms for each reply, longer than the 1000 ms in
                            // ScanAllDevices.
                            client.Client.ReceiveTimeout = 1500;

                            client.EnableBroadcast = true;
                            IPEndPoint bcEp = new IPEndPoint(IPAddress.Broadcast, SearchPort);
                            byte[] bytesBC = Encoding.Default.GetBytes(SearchId);
                            client.Send(bytesBC, bytesBC.Length, bcEp);

                            do
                            {
                                try
                                {
                                    IPEndPoint remoteEp = null;
                                    var bytesReceived = client.Receive(ref remoteEp);
                                    EndPointInfo info = new EndPointInfo(Encoding.Default.GetString(bytesReceived), remoteEp, localEp);
                                    endpoints.Add(info);
                                }
                                // Replies are taken until none arrives within the timeout.
                                catch { break; }
                            }
                            while (true);

                        }
                        catch
                        {
                        }
                    }
                }
            }

            return endpoints;

        }

        /// <summary>
        /// The trailing space is part of both the broadcast text and the filter match.
        /// </summary>
        public static readonly string SearchId = "NETGW-100 ";
        public static readonly int SearchPort = 44444;
    }
}
