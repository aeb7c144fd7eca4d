using System;

using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.Pagers {
	///<summary>Discover Systems pager</summary>>
	public class DiscoverSystemsPager : IPagerDevice {
		///<summary>Owner of license.</summary>
		protected DevManager Owner;
		SerialPort pagerSerialPort;

		public DiscoverSystemsPager(DevManager owner, IniValue param) {
			string portParam = param.ValueOf("Port", "");

			// Only COM ports are accepted, case-insensitively. Any other port string throws.
			if(portParam.ToUpper().StartsWith("COM")) {
				pagerSerialPort = new SerialPort(portParam, "Pager DS", SerialPort.Handshaking.None);
			} else {
				throw new ArgumentException("Discover Systems pager: unknown port type " + portParam);
			}

			Trace.Log("Pager created. Model: DS, Port: {0}", portParam);
		}


		#region SendNotificationToPager for DS pager
		/// <summary>
		/// <para>Sends notification to the pager through the Discover Systems pager cradle (base) </para>
		/// Info: Discover Systems Protocol - Note:
		///		This is a wireless device transmitter. The data wire must be extended external to the metal cabinet. 
		///		The digital transmitter is installed within the system that also houses the modem and POS controller. 
		///		The transmitter operates at a radio frequency of 916.001 megahertz. The transmission rate is 19.2 thousand bits per second.
		/// - Base ID for pager is a fixed 1 or 2 digit (max value 255) identification number and is entered by a dipswitch in the pager
		/// - The pager ID is hardcoded in the pager transmitter and is an unique number between 1 and 65535. 
		///		The pager ID number may be read with dip-switch settings, taught during pager system initialization or viewed in the base software.
		/// </summary>
		/// <param name="pagerNum">Real pager number (not multiprieded)</param>
		/// <param name="messageCode">pre defined message code for this site</param>
		/// <returns></returns>
		public bool SendNotificationToPager(int pagerNum, int messageCode) {
			try {

				//Sends STX (0x02), Base ID (1), Data bytes (1), data_1 (1), data_2 (1), LRC (1)
				byte[] sendCommand = new byte[5];
				sendCommand[0] = 0x02;	//STX (Pager data begin character)
				// The base ID is always sent as 1, whatever the configuration holds.
				sendCommand[1] = 0x01;	//Base ID (is fixed, with dipswitch 1 or 2 bye identification number) set on pager
				// The pager number is split into a big-endian 16-bit address. Example: 300 gives
				// 0x01 then 0x2C. Bits above 16 are dropped by the byte casts.
				sendCommand[2] = (byte)(pagerNum >> 8);		//HI  - Data field for pager ID or team assigment. Sets the pager address for the data message being sent. 
				sendCommand[3] = (byte)(pagerNum & 0x00FF);	//LO  - If this field is set to 0x0000, then the pager does not check for Data_1 and Data_2 to react on the message with ring, 
																//vibration or display. In that case there will be only STX, Base ID, Data field and BCC
															//Example: STX, BASE_ID,0x80, 0x01, 0x01,BCC, Sends a vibration alert to pager ID 1 on Team 1.
															//Example: STX, BASE_ID,0x00, 0x00, 0x01,BCC,	Sends a ring command to all pager IDs on Team 1.
															//Example: STX, BASE_ID,0x02, 0x01, 0x00,BCC, Sends a repeating display command to Pager ID 1.

				sendCommand[4] = (byte)(sendCommand[1] ^ sendCommand[2] ^ sendCommand[3]);	//LRC (Longitudinal redundancy check, this is simple XOR-function - not a cyclic redundancy check (CRC)

				return pagerSerialPort.SendBytes(sendCommand);

			} catch(Exception ex) {
				// Exceptions are logged and turned into a false result.
				Trace.LogException(ex, "DS pager error", false);
			}
			return false;
		}
		#endregion


		public void Close() {
			if(pagerSerialPort != null) {
				pagerSerialPort.Close();
			}
		}
	}
}
