using System;
using System.Threading;
using System.Runtime.InteropServices;

using QUAVORIX.Core.Debug;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.Devices.CoinDispensers {

	///<summary>Paylink coin dispenser</summary>>
	public class CoinDispenserPaylink : ICoinDispenser {
		/// <summary>
		/// The interface version is packed as major in the high word and minor in the low word:
		/// 0x10002 is 1.02.
		/// </summary>
		const int INTERFACE_VERSION = 0x10002;  // 1.02
		[DllImport("AesImhei.dll", EntryPoint = "_OpenMHEVersion@4")]
		static extern int OpenMHEVersion(int version);      // {This must be the first call}
		[DllImport("AesImhei.dll", EntryPoint = "_EnableInterface@0")]
		static extern void EnableInterface();               // {Call this after OpenMHE(Version)}
		[DllImport("AesImhei.dll", EntryPoint = "_DisableInterface@0")]
		static extern void DisableInterface();              // {Call this before CloseMHE}

		// OpenMHEVersion return codes
		const int MHE_SUCCESS                   = 0;    // {The call was sucessful}
		const int ERROR_INCOMPATIBLE            = 13;   // DLL, application or device at incompatible revision levels
		const int ERROR_BAD_UNIT                = 20;   // the device cannot be found
		const int ERROR_NOT_READY               = 21;   // the device is not ready
		const int ERROR_FILE_NOT_FOUND          = 31;   // driver program not running
		const int ERROR_NOT_CONNECTED           = 1167; // the USB cable is unplugged
		const int ERROR_ALREADY_CONNECTED       = 170;  // USB link is in use

		// PayOut status
		const int PAY_ONGOING               =  0;   // device still counting or paying out
		const int PAY_FINISHED              =  1;   // device has completed payout
		const int PAY_EMPTY                 = -1;   // not enough coins in stock to cover the payout
		const int PAY_JAMMED                = -2;   // an optical sensor blocked whilst device was idle
		const int PAY_US                    = -3;   // ACD050 is non functional and needs servicing
		const int PAY_FRAUD                 = -4;   // fraud attempt detected whilst idle e.g. ACD050's inductive sensor is covered before counting has finished
		const int PAY_FAILED_BLOCKED        = -5;   // a hopper's optical sensors blocked at the end/start
		const int PAY_NO_HOPPER             = -6;   // no dispenser found, or the only possible dispenser is inhibited
		const int PAY_INHIBITED             = -7;   // the only possible dispenser is inhibited
		const int PAY_SECURITY_FAIL         = -8;   // an internal security check has failed. The coin dispenser is re-initialised.
		const int PAY_HOPPER_RESET          = -9;   // the hopper reset in the middle of a count or dispense.
		const int PAY_NOT_EXACT             = -10;  // the hopper cannot payout the exact amount.
		const int PAY_GHOST                 = -11;  // this hopper does not really exist - it's part of another unit.

		[DllImport("AesImhei.dll", EntryPoint = "_PayOut@4")]
		static extern void PayOut(int amount);            // {amount in cents}
		[DllImport("AesImhei.dll", EntryPoint = "_LastPayStatus@0")]
		static extern int LastPayStatus();                // see PayOut status values
		[DllImport("AesImhei.dll", EntryPoint = "_CurrentPaid@0")]
		static extern int CurrentPaid();                  // amount currently paid in cents

		readonly decimal maxAmount;

		///<summary>Constructor.</summary>
		public CoinDispenserPaylink(IniValue param) {
			maxAmount = Convert.ToDecimal(param.ValueOf("MaxAmount", "5")); //decimal in euro 

			// This must be the first call into the driver. Every known error code aborts
			// construction with its own message.
			int res = OpenMHEVersion(INTERFACE_VERSION);
			//an error occurred
			switch(res) {
			case ERROR_INCOMPATIBLE:
				throw new ApplicationException("The DLL, application or device are\nat incompatible revision levels");
			case ERROR_BAD_UNIT:
				throw new ApplicationException("The system cannot find the device specified");
			case ERROR_NOT_READY:
				throw new ApplicationException("The device is not ready");
			case ERROR_FILE_NOT_FOUND:
				throw new ApplicationException("Driver program not running / no PCI card is system");
			case ERROR_ALREADY_CONNECTED:
				throw new ApplicationException("The USB link is is use");
			case ERROR_NOT_CONNECTED:
				throw new ApplicationException("The device is not connected");
			default:
				if(res != MHE_SUCCESS) { throw new ApplicationException(string.Format("Unknown error {0} during OpenMHE", res)); }
				break;
			}

			Trace.Log("Coin dispenser Paylink created");
		}


		///<summary>Closes the dispenser.</summary>
		public void Close() {
			DisableInterface();
		}


		///<summary>Gives the change.</summary>
		///<param name="amount">Amount to be given.</param>
		///<return>dispenser result</return>
		public CoinDispenserResult GiveChange(decimal amount) {
			CoinDispenserResult res = new CoinDispenserResult();
			res.Ok = false;

			// Only the remainder below MaxAmount (default 5) is paid. Example: 7.20 pays 2.20, and
			// a zero remainder returns Ok at once.
			amount %= maxAmount; //decrease modulo amount to be dispensed
			if(amount == 0) {
				res.Ok = true;
				return res;
			}

			Trace.Trc("Paylink: giving a change of {0:N}", amount);
			// The paid counter is read before the payout so a partial payout can be measured
			// afterwards.
			int oldPaid = CurrentPaid();
			Trace.Trc("Paylink: CurrentPaid={0}", oldPaid);

			EnableInterface();
			// The amount is converted to cents: 2.35 gives 235.
			PayOut(Convert.ToInt32(amount * 100)); //in cents
			int currentStatus;
			// Status is polled every 100 ms for as long as the driver reports an ongoing payout.
			while(true) {
				currentStatus = LastPayStatus();
				Trace.Trc("Paylink LastPayStatus={0}", currentStatus);
				if(currentStatus != PAY_ONGOING) break;
				Thread.Sleep(100);
			}

			if(currentStatus == PAY_FINISHED) {
				res.DispensedAmount = amount;
				res.Ok = true;
			} else {
				int newPaid = CurrentPaid();
				Trace.Trc("Paylink: NewPaid={0}", newPaid);
				// Only the coins actually paid are reported. Example: counter 1000 before and 1150
				// after gives 1.50.
				res.DispensedAmount = (decimal)(newPaid - oldPaid) / 100;

				switch(currentStatus) {
				case PAY_EMPTY:
					res.ErrorMessage = Trl.T("The dispenser is empty");
					break;
				case PAY_JAMMED:
					res.ErrorMessage = Trl.T("The dispenser is jammed");
					break;
				case PAY_US:
					res.ErrorMessage = Trl.T("Dispenser non functional");
					break;
				case PAY_FRAUD:
					res.ErrorMessage = Trl.T("Fraud attempt detected");
					break;
				case PAY_FAILED_BLOCKED:
					res.ErrorMessage = Trl.T("The dispenser optos are blocked");
					break;
				case PAY_NO_HOPPER:
					res.ErrorMessage = Trl.T("There are no dispensers");
					break;
				case PAY_INHIBITED:
					res.ErrorMessage = Trl.T("The only possible dispenser is inhibited");
					break;
				case PAY_SECURITY_FAIL:
					res.ErrorMessage = Trl.T("The internal security checks failed");
					break;
				case PAY_HOPPER_RESET:
					res.ErrorMessage = Trl.T("The hopper reset during a payout");
					break;
				case PAY_NOT_EXACT:
					res.ErrorMessage = Trl.T("The hopper cannot payout the exact amount");
					break;
				case PAY_GHOST:
					res.ErrorMessage = Trl.T("This hopper does not really exist - it's a part of another unit");
					break;
				default:
					res.ErrorMessage = Trl.T("Unknown error code {0}", currentStatus);
					break;
				}
			}
			
			// The interface is enabled for each payout and disabled again afterwards, on success
			// or failure.
			DisableInterface();
			return res;
		}
	}
}
