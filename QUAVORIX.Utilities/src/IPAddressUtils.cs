/*
 * Tracks whether this machine has a usable network address and offers one-off network probes. The
 * static constructor starts a background loop that, every two seconds, resolves the host's own
 * name, publishes the addresses in LastIpAddressChecks and sets LastCheckIpAddressWasValid.
 * StaticIpAddress, when set, narrows which address counts as valid. GetActiveInternalIpAddress
 * finds the local address used for outbound traffic by opening a TCP connection, and GetCurrentMAC
 * matches that address against the network interfaces to return one hardware address.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.Utilities
{
	public static class IPAddressUtils
	{
		private const string DefaultUrl = "1.1.1.1";

		private const int DefaultPort = 80;

		private static readonly object checkStatusInProgress;

		public static readonly System.Threading.Timer isIpAddressesValidTimer;

		public static bool LastCheckIpAddressWasValid { get; internal set; }

		public static ConcurrentBag<IPAddress> LastIpAddressChecks { get; internal set; }

		/// <summary>
		/// When non-blank, the polling loop counts only an address equal to this one, ignoring
		/// case, as valid.
		/// </summary>
		public static string StaticIpAddress { internal get; set; }

		static IPAddressUtils()
		{
			IPAddressUtils.checkStatusInProgress = new object();
			IPAddressUtils.LastIpAddressChecks = new ConcurrentBag<IPAddress>();
			// The returned task is not awaited, and the loop keeps running for the life of the
			// process.
			Task.Run(new Func<Task>(IPAddressUtils.FindIPAddressesTimerTask));
		}

		/// <summary>
		/// Empty, but calling it forces the static constructor to run and so starts the polling
		/// loop.
		/// </summary>
		public static void Initialize()
		{
		}

		private static async Task FindIPAddressesTimerTask()
		{
			while (true)
			{
				bool isvalid = IPAddressUtils.LastCheckIpAddressWasValid;
				try
				{
					IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());
					// A new bag is filled and then swapped in whole, so readers get either the
					// previous list or the complete new one.
					ConcurrentBag<IPAddress> lastip = new ConcurrentBag<IPAddress>();
					IPAddress[] addressList = host.AddressList;
					for (int i = 0; i < addressList.Length; i = i + 1)
					{
						IPAddress hostaddr = addressList[i];
						lastip.Add(hostaddr);
					}
					IPAddressUtils.LastIpAddressChecks = lastip;
					// The check is valid if any address qualifies. IPv4 passes unless it is
					// link-local (169.254.x) or loopback (127.x); with StaticIpAddress set, it
					// passes only when it matches that value. IPv6 passes only when
					// StaticIpAddress is set, matches the address with its scope removed, and is
					// not loopback. For example, "fe80::1%12" is compared as "fe80::1".
					isvalid = host.AddressList.Any<IPAddress>((IPAddress ipa) => {
						string ipaStr = ipa.ToString();
						if (ipaStr.Contains("%"))
						{
							ipaStr = IPAddressUtils.RemoveIPV6ScopeID(ipaStr);
						}
						if (ipa.AddressFamily == AddressFamily.InterNetwork)
						{
							bool isValidAddress = !ipaStr.StartsWith("169.254.") && !ipaStr.StartsWith("127.");
							if (!string.IsNullOrWhiteSpace(IPAddressUtils.StaticIpAddress))
							{
								isValidAddress = ipaStr.ToLower() == IPAddressUtils.StaticIpAddress.ToLower();
							}
							return isValidAddress;
						}
						if (string.IsNullOrWhiteSpace(IPAddressUtils.StaticIpAddress) || ipa.AddressFamily != AddressFamily.InterNetworkV6 || !(ipaStr.ToLower() == IPAddressUtils.StaticIpAddress.ToLower()))
						{
							return false;
						}
						return !IPAddress.IsLoopback(ipa);
					});
				}
				catch
				{
					// Any failure, such as name resolution throwing, marks the check invalid until
					// the next pass.
					isvalid = false;
				}
				IPAddressUtils.LastCheckIpAddressWasValid = isvalid;
				await Task.Delay(2000);
			}
		}

		public static bool Ping(string address, int timeout)
		{
			bool flag;
			try
			{
				// Only the first resolved address is pinged. An empty result, a resolution error
				// or a ping error all yield false.
				IPAddress ip = Dns.GetHostAddresses(address)[0];
				using (Ping ping = new Ping())
				{
					PingReply pingReply = ping.Send(ip, timeout);
					flag = (pingReply == null ? false : pingReply.Status == IPStatus.Success);
				}
			}
			catch
			{
				flag = false;
			}
			return flag;
		}

		public static string RemoveIPV6ScopeID(string localIPAddress)
		{
			// Cuts from the last '%' to the end, so "fe80::1%12" gives "fe80::1". The input must
			// contain '%': otherwise LastIndexOf returns -1 and Remove throws.
			int percentCharIndex = localIPAddress.LastIndexOf("%");
			return localIPAddress.Remove(percentCharIndex, localIPAddress.Length - percentCharIndex);
		}

		public static IPAddress GetActiveInternalIpAddress()
		{
			TcpClient tcpClient = new TcpClient();
			try
			{
				// Connecting to a fixed public endpoint makes the OS pick the outbound route, and
				// the socket's local endpoint then reveals that route's address. The wait loop
				// allows about 2.5 s (5 × 500 ms) before giving up.
				tcpClient.Client.Connect(new IPEndPoint(Dns.GetHostAddresses("1.1.1.1")[0], 80));
				int counter = 5;
				while (!tcpClient.Connected)
				{
					if (counter != 0)
					{
						counter--;
						Thread.Sleep(500);
					}
					else
					{
						throw new Exception("Can't connect to the url and get the internal Ip Address");
					}
				}
			}
			catch
			{
				// On failure the client is disposed and the exception passes to the caller.
				tcpClient.Dispose();
				throw;
			}
			IPAddress ipAddress = ((IPEndPoint)tcpClient.Client.LocalEndPoint).Address;
			// A dual-mode socket can report an IPv4 address as ::ffff:a.b.c.d; mapping it back
			// keeps it comparable with interface addresses.
			if (ipAddress.IsIPv4MappedToIPv6)
			{
				ipAddress = ipAddress.MapToIPv4();
			}
			tcpClient.Client.Disconnect(false);
			tcpClient.Dispose();
			return ipAddress;
		}

		public static PhysicalAddress GetCurrentMAC()
		{
			// Throws whatever GetActiveInternalIpAddress throws when no connection can be made.
			IPAddress ipAddress = IPAddressUtils.GetActiveInternalIpAddress();
			NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
			if (nics == null)
			{
				return null;
			}
			// Pairs each interface's MAC with those of its unicast addresses that equal the active
			// address, normalizing IPv4-mapped ones first. Only interfaces with a match are kept.
			// Returns null if none match, and SingleOrDefault throws if more than one does.
			return nics.Select((NetworkInterface x) => {
				IEnumerable<IPAddress> iPAddresses;
				PhysicalAddress physicalAddress = x.GetPhysicalAddress();
				IPInterfaceProperties properties = x.GetIPProperties();
				if (properties == null)
				{
					iPAddresses = null;
				}
				else
				{
					UnicastIPAddressInformationCollection uniCast = properties.UnicastAddresses;
					iPAddresses = (uniCast == null ? null : from ua in uniCast
					where ua.Address != null
					select (!ua.Address.IsIPv4MappedToIPv6 ? ua.Address : ua.Address.MapToIPv4()) into i
					where i.Equals(ipAddress)
					select i);
				}
				return new { PhysicalAddress = physicalAddress, IpAddressToCompare = iPAddresses };
			}).Where(i => i.IpAddressToCompare.Any<IPAddress>()).Select(x => x.PhysicalAddress).SingleOrDefault<PhysicalAddress>();
		}
	}
}
