using System;
using System.Text;

using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.Pagers {
	///<summary>CST pager</summary>>
	public class CSTPager : IPagerDevice {
		///<summary>Owner of license.</summary>
		protected DevManager Owner;
		enum Protocols { Waveware, Scope };

		private readonly bool isSerial;
		private readonly int pagerBaseID;
		private readonly Protocols protocol = Protocols.Scope;

		private SerialPort pagerSerialPort;

		public CSTPager(DevManager owner, IniValue param) {
			#region 3. Initialise pager paramenters
			string portParam = param.ValueOf("Port", "");

			// Only COM ports are accepted. The port name is compared case-insensitively, and TCP
			// is refused explicitly.
			if(portParam.ToUpper().StartsWith("COM")) {
				isSerial = true;
				pagerSerialPort = new SerialPort(portParam, "Pager CST", SerialPort.Handshaking.None);
			} else if(portParam.ToUpper().StartsWith("TCP")) {
				throw new ArgumentException("CST pager: TCP port is currently not implemented");
			} else {
				throw new ArgumentException("CST pager: unknown port type " + portParam);
			}

			pagerBaseID = Convert.ToInt32(param.ValueOf("BaseID", "0"));

			// A missing BaseID falls back to "0" and is rejected here. A value that is not a
			// number already throws from Convert.ToInt32.
			if(pagerBaseID == 0) {
				throw new ArgumentException("CST pager: pager base ID not set");
			}

			if(param.ValueOf("Protocol", "Scope").ToUpper() == "WAVEWARE") {
				protocol = Protocols.Waveware;
			} else {
				//scope is default
				protocol = Protocols.Scope;
			}

			Trace.Log("Pager created. Model: CST, Port: {0}, Protocol: {1}", portParam, protocol);
			#endregion
		}


		#region SendNotificationToPager for CST pager
		/// <summary>
		/// <para>Sends notification to the pager through the CST pager cradle (base) </para>
		/// Info: CST Protocol 
		/// - Base ID is a fixed 3 digit identification number 
		/// - Pager identification number  has 4 digits, the number of the pager (1 Byte on the air) is the value * 8
		/// </summary>
		/// <param name="pagerNum">Real pager number (not multiprieded)</param>
		/// <param name="messageCode">pre defined message code for this site</param>
		/// <returns></returns>
		public bool SendNotificationToPager(int pagerNum, int messageCode) {
			Trace.TrcFull("CST pager. Sending notification to pager number {0}. Message: {1}", pagerNum, messageCode);
			try {
				//Compute pager address:
				pagerNum *= 8;	// + don't know why but the real pager address is pagerNum * 8
				// Pager number is multiplied by 8 first. Example: base 12 and pager 5 give "012"
				// plus "0040", so the identifier is "0120040".
				string pagerIdentifier = string.Format("{0}{1}", pagerBaseID.ToString().PadLeft(3, '0'), pagerNum.ToString().PadLeft(4, '0')); //compose 7 byte identification number

				//compose pager commands
				if(protocol == Protocols.Waveware) {
					//waveware protocol compose: {0x01}3,1,{Base ID}{Pager ID}{0x04}
					string pagerCommandScope = string.Format("3,1,{0}", pagerIdentifier);
					if(isSerial) {
						// The buffer has two bytes more than the text, for the 0x01 lead byte and
						// the 0x04 trailing byte around the ASCII command.
						byte[] sendCommand = new byte[pagerCommandScope.Length + 2];
						sendCommand[0] = 0x01;
						Encoding.ASCII.GetBytes(pagerCommandScope, 0, pagerCommandScope.Length, sendCommand, 1);
						sendCommand[sendCommand.Length - 1] = 0x04;
						return pagerSerialPort.SendBytes(sendCommand);
					} else {
						return false;
					}
				} else {
					//scope protocol compose: NF{pager}A{msg}{CR}
					string msgID = string.Format("{0:000}", messageCode).Substring(0, 3);
					string pagerCommandService = string.Format("NF{0}A{1}\r", pagerIdentifier, msgID);
					if(isSerial) {
						byte[] sendCommand = new byte[pagerCommandService.Length];
						Encoding.ASCII.GetBytes(pagerCommandService, 0, pagerCommandService.Length, sendCommand, 0);
						return pagerSerialPort.SendBytes(sendCommand);
					} else {
						return false;
					}
				}
			} catch(Exception ex) {
				// Failures are logged without rethrowing, so the caller only sees false.
				Trace.LogException(ex, "CST pager error", false);
			}
			return false;
		}
		#endregion


		/// <summary>
		/// Close is safe to call when no serial port was created.
		/// </summary>
		public void Close() {
			if(pagerSerialPort != null) {
				pagerSerialPort.Close();
			}
		}

	}
}
