/*
 * Reports on the Wi-Fi access point this machine is currently associated with. The public method
 * first checks that the WLAN service is running, then reads one interface's current connection
 * (SSID, BSSID, signal quality), lists every BSS entry seen by all interfaces for that SSID, and
 * returns the entry whose MAC equals the connection's BSSID. One WlanClient is created there and
 * passed to both private helpers. Failures come back as info objects with Error set rather than as
 * exceptions.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;

namespace QUAVORIX.FrontEnd.Devices.NativeWifi {

	public static class WlanInfo {

		/// <summary>Connection info structure</summary>
		public class WifiConnectionInfo {
			/// <summary>SSID - Service Set Identifier</summary>
			public readonly string SSID;
			/// <summary>BSSID - Basic Service Set Identifier</summary>
			public readonly string BSSID;
			public readonly uint SignalQuality;
			public readonly string Error;

			public WifiConnectionInfo(string SSID, string BSSID, uint SignalQuality) {
				this.SSID = SSID;
				this.BSSID = BSSID;
				this.SignalQuality = SignalQuality;
			}

			/// <summary>
			/// Only Error is set, so SSID and BSSID stay null and SignalQuality stays 0; callers
			/// tell success from failure by checking whether Error is null.
			/// </summary>
			public WifiConnectionInfo(string error) {
				Error = error;
			}
		}


		/// <summary>Connection node info structure</summary>
		public class WifiConnectionNodeInfo {
			/// <summary>SSID - Service Set Identifier</summary>
			public readonly string SSID;
			/// <summary>MAC - Basic Service Set Identifier (BSSID)</summary>
			public readonly string MAC;
			public readonly uint Signal;
			public readonly uint Frequency;
			public readonly int RSSID;
			/// <summary>
			/// Not readonly, unlike the other fields; it is null on success and set only by the
			/// error constructor.
			/// </summary>
			public string Error;

			public WifiConnectionNodeInfo(string SSID, string MAC, uint Signal, uint Frequency, int RSSID) {
				this.SSID = SSID;
				this.MAC = MAC;
				this.Signal = Signal;
				this.Frequency = Frequency;
				this.RSSID = RSSID;
			}

			public WifiConnectionNodeInfo(string error) {
				Error = error;
			}
		}


		///<summary>Get current connection 1st adapter</summary>>
		private static WifiConnectionInfo GetWifiCurrentConnectionInfo(int connectionNumber = 0, WlanClient client = null) {
			try {
				List<WifiConnectionInfo> connectedList = new List<WifiConnectionInfo>();

				if(client == null)
					client = new WlanClient();
				foreach(WlanClient.WlanInterface wlanIface in client.Interfaces) {
					string ssid = "";
					string bssid = "";
					uint signalQuality = 0;

					//first get the SSID of connected network
					Wlan.Dot11Ssid ssidI = wlanIface.CurrentConnection.wlanAssociationAttributes.dot11Ssid;
					// Only the first SSIDLength bytes are decoded, as ASCII.
					ssid = new string(Encoding.ASCII.GetChars(ssidI.SSID, 0, (int)ssidI.SSIDLength));

					//next find out the unique ID of the access point (BSSID)
					Wlan.WlanConnectionAttributes connAttrObj = wlanIface.CurrentConnection;
					bssid = connAttrObj.wlanAssociationAttributes.Dot11Bssid.ToString(); ;

					//and get the signal quality
					signalQuality = wlanIface.CurrentConnection.wlanAssociationAttributes.wlanSignalQuality;

					connectedList.Add(new WifiConnectionInfo(ssid, bssid, signalQuality));
				}

				// A connectionNumber past the end falls back to the last interface; for example,
				// with 2 interfaces and connectionNumber 5, index 1 is used. A negative value
				// makes the indexer throw, and the catch below turns that into an error result.
				return
					connectedList.Count > 0
					? (connectionNumber < connectedList.Count ? connectedList[connectionNumber] : connectedList[connectedList.Count - 1])
					: new WifiConnectionInfo("No wlan interfaces found");

			} catch(Exception x) {
				return new WifiConnectionInfo("GetWifiCurrentConnectionInfo: " + x.Message);
			}
		}

		///<summary>Get current connection all adapters</summary>>
		private static List<WifiConnectionNodeInfo> GetWifiCurrentConnectionNodeInfo(string currentSsid = null, WlanClient client = null) {
			List<WifiConnectionNodeInfo> connectedNodeList = new List<WifiConnectionNodeInfo>();

			// If enumeration fails, the entries gathered so far are returned, possibly none.
			try {

				if(client == null)
					client = new WlanClient();
				foreach(WlanClient.WlanInterface wlanIface in client.Interfaces) {
					foreach(Wlan.WlanBssEntry network in wlanIface.GetNetworkBssList()) {
						try {
							Wlan.WlanBssEntry currentNetwork = network;
							string ssid = new string(Encoding.ASCII.GetChars(currentNetwork.dot11Ssid.SSID, 0, (int)currentNetwork.dot11Ssid.SSIDLength));
							uint quality = currentNetwork.linkQuality;
							uint frequency = currentNetwork.chCenterFrequency;
							int RSSID = currentNetwork.rssi;
							string mac = "";
							foreach(byte part in currentNetwork.dot11Bssid) {
								// Each byte becomes two uppercase hex digits with no separator;
								// for example, bytes 0x0A and 0x1B give "0A1B".
								mac += part.ToString("x2").PadLeft(2, '0').ToUpper();
							}

							// A null currentSsid keeps entries for every network.
							if(currentSsid == null || currentSsid == ssid)
								connectedNodeList.Add(new WifiConnectionNodeInfo(ssid, mac, quality, frequency, RSSID));

						} catch(Exception x) {
							// A failing entry is recorded as an error node and the scan goes on.
							// Its MAC is null, so it never matches a BSSID, but it still counts
							// toward the list size.
							connectedNodeList.Add(new WifiConnectionNodeInfo("GetWifiCurrentConnectionNodeInfo: " + x.Message));
						}
					}
				}
			} catch(Exception) {
				/* Never mind..*/
			}
			return connectedNodeList;
		}

		///<summary>Get current connection info</summary>>
		public static WifiConnectionNodeInfo GetWifiCurrentConnectionActiveNodeInfo(int connectionNumber = 0) {

			// No WlanClient is created when the service is not running.
			if(WlanClient.IsWlansvcStarted) {
				try {
					var client = new WlanClient();
					var conn = GetWifiCurrentConnectionInfo(connectionNumber, client);
					if(conn.Error == null) {
						// get available nodes on the connection
						var nodes = GetWifiCurrentConnectionNodeInfo(conn.SSID, client);
						// This returns null rather than an error node when no entry's MAC equals
						// conn.BSSID.
						if(nodes.Count > 0) {
							// find the current one based on BSSID
							return nodes.Cast<WifiConnectionNodeInfo>().Where(n => n.MAC == conn.BSSID).FirstOrDefault();
						} else {
							return new WifiConnectionNodeInfo("GetWifiCurrentConnectionActiveNodeInfo: No nodes found");
						}
					} else {
						return new WifiConnectionNodeInfo("GetWifiCurrentConnectionActiveNodeInfo: " + conn.Error);
					}
				} catch(Exception x) {
					return new WifiConnectionNodeInfo("GetWifiCurrentConnectionActiveNodeInfo: " + x.Message);
				}
			} else {
				return new WifiConnectionNodeInfo("Wlansvc not started");
			}
		}

	}
}
