/*
 * Holds one device found by discovery. The reply text is split into an id, a MAC address and an IP
 * address with port, and the optional endpoints of the exchange locate the local network interface
 * that received it. The properties only store values, and ToString combines them for display.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace MiveTra.Net
{
    public class EndPointInfo
    {
        /// <summary>
        /// Standard Modbus TCP port number.
        /// </summary>
        public static int ModbusTcpPort = 502;

        IPEndPoint localEndPoint;
        IPEndPoint remoteEndPoint;

        string localInterfaceName;
        NetworkInterface networkInterface;
        string echo = "";
        string idString = "";
        string macAdress = "";

        /// <summary>
        /// Expects the id, the MAC and ip:port separated by single spaces. Parsing stops silently
        /// at the first missing part and keeps what was already set; a port that is not a number
        /// becomes 0, and RemoteEndPoint stays null when the IP cannot be parsed.
        /// </summary>
        public EndPointInfo(string echo)
        {
            Echo = echo;
            try
            {
                string[] answers = echo?.Split(' ');
                IdString = answers[0];
                MacAdress = answers[1];
                string[] adress = answers[2].Split(':');
                IPAddress.TryParse(adress[0].Trim(), out IPAddress ip);
                int.TryParse(adress[1], out int port);
                if (ip != null)
                    RemoteEndPoint = new IPEndPoint(ip, port);
            }
            catch { }
        }

        /// <summary>
        /// The given remote endpoint replaces the one parsed from the reply, even when it is null.
        /// The local endpoint is set before the interface lookup because that lookup matches on it.
        /// </summary>
        public EndPointInfo(string echo, IPEndPoint remoteEndpoint, IPEndPoint localEndpoint) : this(echo)
        {
            RemoteEndPoint = remoteEndpoint;
            LocalEndPoint = localEndpoint;
            try
            {
                networkInterface = GetLocalNetworkInterface();
            }
            catch (Exception) { }

        }
        public NetworkInterface NetworkInterface { 
            get => networkInterface; 
            set { 
                if (networkInterface != value)
                {
                    networkInterface = value;
                }
            }
        }

        public string Echo
        {
            get => echo;
            set { if (echo != value)
                {
                    echo = value;
                }
            }
        }
        public string IdString
        {
            get => idString;
            set
            {
                if (idString != value)
                {
                    idString = value;
                }
            }
        }
        public string MacAdress
        {
            get => macAdress;
            set { if (macAdress != value)
                {
                    macAdress = value;
                }
            }
        }
        public IPEndPoint RemoteEndPoint
        {
            get => remoteEndPoint;
            set { if (remoteEndPoint != value)
                {
                    remoteEndPoint = value;
                }
            }
        }
        public IPEndPoint LocalEndPoint { 
            get => localEndPoint; 
            set { if (localEndPoint != value)
                {
                    localEndPoint = value;
                }
            }
        }

        /// <summary>
        /// A null RemoteEndPoint throws inside the try, so the text then carries the exception
        /// message instead of the fields.
        /// </summary>
        public override string ToString()
        {
            try
            {
                return String.Format("ID='{0}', MAC='{1}', IP='{2}', Interface='{3}, {4}'", IdString, MacAdress, RemoteEndPoint.Address, NetworkInterface, NetworkInterface?.Description);
            }
            catch (Exception e)
            {
                return "EndPointInfo.ToString(). " + e.Message;
            }
        }

        /// <summary>
        /// Scans every interface for a unicast address equal to the local endpoint's address and
        /// returns the first match, or null when there is no local endpoint or no match.
        /// </summary>
        public NetworkInterface GetLocalNetworkInterface()
        {
            if (LocalEndPoint == null)
                return null;
            
            foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                foreach (var ip in networkInterface.GetIPProperties().UnicastAddresses)
                {
                    if (LocalEndPoint.Address.Equals(ip.Address))
                    {
                        return networkInterface;
                    }
                }
            }
            return null;
        }
    }
}
