using System;
using System.Text;

using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.Pagers {
	///<summary>LRS pager</summary>>
	public class LRSPager : IPagerDevice {
		///<summary>Owner of license.</summary>
		protected DevManager Owner;
		
		SerialPort pagerSerialPort;

		public LRSPager(DevManager owner, IniValue param) {
			string portParam = param.ValueOf("Port", "");

			// Only COM ports are accepted, case-insensitively. Any other port string throws and no
			// device is created.
			if (portParam.ToUpper().StartsWith("COM"))
			{
				pagerSerialPort = new SerialPort(portParam, "Pager LRS", SerialPort.Handshaking.None);
			}
			else
			{
				throw new ArgumentException("LRS pager: unknown port type " + portParam);
			}

			Trace.Log("Pager created. Model: LRS, Port: {0}", portParam);
		}


		#region SendNotificationToPager for LRS pager
		/// <summary>
		/// <para>Sends notification to the pager through the LRS pager cradle (base) </para>
		/// </summary>
		/// <param name="pagerNum">Real pager number (not multiprieded)</param>
		/// <param name="messageCode">pre defined message code for this site</param>
		/// <returns></returns>
		public bool SendNotificationToPager(int pagerNum, int messageCode) {
			try {

				// The base command uses only the pager number. Example: pager 12 gives
				// "CPG,12,01,4\n\r", terminated by LF then CR.
				string pagerCommand = string.Format("CPG,{0},01,4\n\r", pagerNum);

				byte[] sendCommand = Encoding.ASCII.GetBytes(pagerCommand);

				return pagerSerialPort.SendBytes(sendCommand);
			} catch(Exception ex) {
				// Exceptions are logged and turned into a false result.
				Trace.LogException(ex, "LRS pager error", false);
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
