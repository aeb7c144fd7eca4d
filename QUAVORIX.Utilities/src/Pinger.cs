/*
 * Wraps a single ICMP ping to a host name or address, reporting success and the round-trip time.
 */
using System.Net.NetworkInformation;

namespace QUAVORIX.Utilities
{
	public class Pinger
	{
		public Pinger()
		{
		}

		public static bool PingHost(string nameOrAddress, int timeout, out long roundTripTime)
		{
			bool pingStatus;
			// Stays 0 unless the reply status is Success. Only PingException is caught, so other
			// errors reach the caller.
			roundTripTime = 0L;
			try
			{
				using (Ping pinger = new Ping())
				{
					PingReply reply = pinger.Send(nameOrAddress, timeout);
					if (reply != null)
					{
						pingStatus = reply.Status == IPStatus.Success;
						if (pingStatus)
						{
							roundTripTime = reply.RoundtripTime;
						}
					}
					else
					{
						pingStatus = false;
					}
				}
			}
			catch (PingException)
			{
				pingStatus = false;
			}
			return pingStatus;
		}
	}
}
