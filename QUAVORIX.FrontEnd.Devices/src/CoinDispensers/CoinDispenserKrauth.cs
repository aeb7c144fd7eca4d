using System;
using System.Globalization;

using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;
using QUAVORIX.Translation;

using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;

namespace QUAVORIX.FrontEnd.Devices.CoinDispensers {

	///<summary>Krauth coin dispenser. Connected through a serial port. The GAI is in 10 cent steps.</summary>>
	public class CoinDispenserKrauth : ICoinDispenser {
		private SerialPort port;
		private readonly decimal maxAmount;
		///<summary>Constructor.</summary>
		public CoinDispenserKrauth(IniValue param) {
			//open the port
			port = new SerialPort(param.ValueOf("Port", null), "Coin dispenser Krauth", SerialPort.Handshaking.None);
			maxAmount = Convert.ToDecimal(param.ValueOf("MaxAmount", "10")); //decimal in euro 
			Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
		}


		///<summary>Close the device.</summary>
		public void Close() {
			if(port != null) port.Close();
			port = null;
		}


		///<summary>Give coins in change.</summary>
		///<param name="amount">change amount</param>
		///<return>dispenser result</return>
		public CoinDispenserResult GiveChange(decimal amount) {
			CoinDispenserResult res = new CoinDispenserResult();

			// Only the remainder below MaxAmount is paid. Example: 12.30 with max 10 pays 2.30. An
			// exact multiple gives 0 and returns Ok without contacting the device.
			amount %= maxAmount;//decrease modulo amount to be dispensed
			if(amount == 0) {
				res.Ok = true;
				return res;
			}

			// Invariant "N" format sends two decimals with a dot, for example "2.30\n", whatever
			// the terminal culture.
			string stdAmount = string.Format(NumberFormatInfo.InvariantInfo, "{0:N}\n", amount);
			Trace.Trc("Krauth: giving a change of {0:N}", amount);

			//send the amount
			port.ClearBuffers();
			port.Send(stdAmount);

			//the answer can be with the decimal separator, with the thousands separator, numbers or with character E 
			string answer = "";
			char c;
			do {
				// Each character is awaited for up to 1000 ms. Reading stops at 'E' or newline.
				if(!port.Read(out c, 1000)) {
					Trace.Trc("Krauth: no answer. '{0}'", answer);
					res.ErrorMessage = Trl.T("Coin dispenser is not answering.");
					res.Ok = false;
					return res;
				}
				answer += c;
			} while(c != 'E' && c != '\n');
			Trace.Trc("Krauth: answer='{0}'", answer);

			// An answer ending in 'E' means failure. Ok stays at its default and DispensedAmount
			// is not set.
			if(!answer.EndsWith("E")) {
				res.DispensedAmount = amount;
				res.Ok = true;
			}

			return res;
		}

	}
}
