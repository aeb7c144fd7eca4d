using System;
using System.Collections;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.UserInterface
{
	/// <summary>
	/// Details for one info panel, stored as name-to-value pairs. Values are strings or byte
	/// arrays.
	/// </summary>
	public class InterfaceInformation
	{
		/// <summary>
		/// Identifier
		/// </summary>
		private readonly InformationIdentifiers identifier;
		/// <summary>
		/// Plugin button identifier
		/// </summary>
		public int PluginIdentifier;
		/// <summary>
		/// Plugin Parameter
		/// </summary>
		public int PluginParameter;
		/// <summary>
		/// Hashtable with the information details
		/// </summary>
		public Hashtable InformationDetails = new Hashtable();
		/// <summary>
		/// Returns the interface identifier
		/// </summary>
		public InformationIdentifiers Identifier
		{
			get
			{
				return this.identifier;
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="id">Interface information identifier</param>
		public InterfaceInformation(InformationIdentifiers id)
		{
			this.identifier = id;
		}

		/// <summary>
		/// Add an information
		/// </summary>
		/// <param name="infoValue">Value of the informaiton</param>
		public void AddInformation(string infoValue)
		{
			// The key is the current entry count as text. Starting empty, three calls store "0",
			// "1" and "2". If a named key such as "1" already exists, it gets overwritten.
			this.InformationDetails[InformationDetails.Count.ToString()] = infoValue;
		}

		/// <summary>
		/// Add an information
		/// </summary>
		/// <param name="infoName">string identifier of the informaiton</param>
		/// <param name="infoValue">Value of the informaiton</param>
		public void AddInformation(string infoName, string infoValue)
		{
			this.InformationDetails[infoName] = infoValue;
		}
		/// <summary>
		/// Add an information
		/// </summary>
		/// <param name="infoName">string identifier of the informaiton</param>
		/// <param name="infoValue">Value of the informaiton</param>
		public void AddInformation(string infoName, int infoValue)
		{
			this.InformationDetails[infoName] = infoValue.ToString();
		}
		/// <summary>
		/// Add an information
		/// </summary>
		/// <param name="infoName">string identifier of the informaiton</param>
		/// <param name="infoValue">Value of the informaiton</param>
		public void AddInformation(string infoName, decimal infoValue, IFormatProvider numberFormat)
		{
			// Formats the value with the shared amount pattern and the given culture. The string
			// overload below uses the current culture instead.
			this.InformationDetails[infoName] = infoValue.ToString(Trl.AmountFormatString, numberFormat);
		}
		/// <summary>
		/// Add an information
		/// </summary>
		/// <param name="infoName">string identifier of the informaiton</param>
		/// <param name="infoValue">Value of the informaiton</param>
		public void AddInformation(string infoName, decimal infoValue, string numberFormat)
		{
			this.InformationDetails[infoName] = infoValue.ToString(numberFormat);
		}
		/// <summary>
		/// Add an information
		/// </summary>
		/// <param name="infoName">string identifier of the informaiton</param>
		/// <param name="infoByteData">Value of the informaiton</param>
		public void AddByteArrayInformation(string infoName, byte[] infoByteData)
		{
			this.InformationDetails[infoName] = infoByteData;
		}
		/// <summary>
		/// Get a part of the information
		/// </summary>
		/// <param name="infoName">string identifier of the informaiton</param>
		/// <returns>Value of the informaiton</returns>
		public string GetInformation(string infoName)
		{
			if (this.InformationDetails.ContainsKey(infoName))
				return (string)this.InformationDetails[infoName];
			else
				return "";
		}
		/// <summary>
		/// Get the value of the identifier
		/// </summary>
		/// <param name="infoName">string identifier of the informaiton</param>
		/// <returns>Value of the informaiton</returns>
		public byte[] GetByteArrayInformation(string infoName)
		{
			if (this.InformationDetails.ContainsKey(infoName))
				return (byte[])this.InformationDetails[infoName];
			else
				return null;
		}
		/// <summary>
		/// Returns a copy of the information
		/// </summary>
		/// <returns></returns>
		public InterfaceInformation GetACopy()
		{
			InterfaceInformation newInfo = new InterfaceInformation(this.Identifier)
            {
                PluginIdentifier = this.PluginIdentifier,
                PluginParameter = this.PluginParameter
            };
            // Every non-binary value is stored as a string. Byte arrays are shared with the
            // original instead of being duplicated.
            foreach (DictionaryEntry de in this.InformationDetails)
			{
                object value;
                if (de.Value is null)
                {
                    value = null;
                }
                else if (de.Value is byte[])
                {
                    value = de.Value;
                }
                else
                {
                    value = de.Value.ToString();
                }
                newInfo.InformationDetails.Add(de.Key.ToString(), value);
			}
			return newInfo;

		}
	}
}
