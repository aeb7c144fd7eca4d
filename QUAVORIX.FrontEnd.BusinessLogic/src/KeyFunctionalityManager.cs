/*
 * Tracks which key functions are disabled or hidden, each as a map from function code to
 * parameters, where a null or empty list covers every parameter of the code. Init fills the
 * disabled map for order-taking tills.
 */
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic {
	public class KeyFunctionalityManager : IKeyFunctionalityManager {
		protected readonly BLogic BL;
		protected Dictionary<int, List<int>> disabledKeys;
		protected Dictionary<int, List<int>> hiddenKeys;

		public KeyFunctionalityManager(BLogic bl) {
			BL = bl;
			hiddenKeys = new Dictionary<int, List<int>>();
			disabledKeys = new Dictionary<int, List<int>>();
		}

		/// <summary>
		/// Only order-taking tills get defaults; codes 7 and 45 are limited to the listed
		/// parameters, the other codes are disabled outright.
		/// </summary>
		public virtual void Init() {
			if (BL.DB.Till.IsOrderTakingOnly) {
				disabledKeys.Add(13, null); // M - Shortcuts
				disabledKeys.Add(51, null); // E - Toolsbar -> Advanced
				disabledKeys.Add(59, null); // AP - ATM Printing
				disabledKeys.Add(130, null); // Only in edit mode

				List<int> menus = new List<int>() {1, 11, 12, 13, 14, 30, 31, 32, 33, 35, 37, 42, 43, 44, 45, 46, 55, 56, 60, 61, 62, 63, 64, 65, 70, 71, 72, 73, 75, 76, 80, 81, 82, 83, 120, 136, 908, 913, 914};
				List<int> hardware = new List<int>() { 2, 9};

				// With neither printer present, printing-related parameters are added, and code
				// 128 is disabled unless empty transactions are not printed.
				if (!BL.IsPrinterPresent() && !BL.IsSlipPrinterPresent()) {
					menus.Add(38); // Invoice
					menus.Add(39); // Delivery note
					menus.Add(300); // Prepayment - Advance payment

					hardware.Add(1); // Cash drawer

					if (!BL.DB.Till.DontPrintEmptyTransactions)
						disabledKeys.Add(128, null); //Only in edit or payment mode
				}

				disabledKeys.Add(7, menus); // Menus
				disabledKeys.Add(45, hardware); // Hardware
			}

		}

		public virtual bool IsKeyDisabled(KeyData key) {
			// Uses the KeyData extension overload; a key is also disabled when the operator's
			// permission level is below its access level.
			return disabledKeys.ContainsKey(key) || BL.OperatorPermissionLevel < key.AccessLevel;
		}

		public void DisableKey(KeyData key) {
			// Disables the whole function code whatever the parameter; Dictionary.Add throws if
			// the code is already present.
			disabledKeys.Add(key.FunctionCode, null);
		}

		public void DisableKey(int keyCode, int keyParam) {
			disabledKeys.Add(new KeyData(keyCode, keyParam));
		}

		public void HideKey(KeyData key) {
			hiddenKeys.Add(key.FunctionCode, null);
		}

		public void HideKey(int keyCode, int keyParam) {
			hiddenKeys.Add(new KeyData(keyCode, keyParam));
		}

		public virtual bool IsKeyHidden(KeyData key) {
			return hiddenKeys.ContainsKey(key);
		}

	}

}
