/*
 * Treats a map from function code to parameter list as a set of key rules, where a code with a
 * null or empty list matches every parameter of that code.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic {
	public static class DictionaryExtension {
		public static bool ContainsKey(this Dictionary<int, List<int>> dic, KeyData key) {
			bool b = false;
			if (dic.ContainsKey(key.FunctionCode)) {
				List<int> l = dic[key.FunctionCode];
				if (l == null) {
					b = true;
				} else if (l.Count == 0 || l.Contains(key.FunctionParameter)) {
					b = true;
				}
			}
			return b;
		}

		/// <summary>
		/// Creates the code's list on first use and skips parameters already listed.
		/// </summary>
		public static void Add(this Dictionary<int, List<int>> dic, KeyData key) {
			if (!dic.ContainsKey(key.FunctionCode))
				dic.Add(key.FunctionCode, new List<int>());
			if (!dic[key.FunctionCode].Contains(key.FunctionParameter))
				dic[key.FunctionCode].Add(key.FunctionParameter);
		}
	}
}
