using System;
using System.Collections;

namespace QUAVORIX.FrontEnd.UserInterface
{
	/// <summary>
	/// Contains all information of component objects of the frontEnd interface
	/// </summary>
	public class InformationContainer
	{
		/// <summary>
		/// Delegate function used to send messages to the interfacePage
		/// </summary>
		/// <param name="updatedInfo"></param>
		public delegate void InformationUpdatedEvent(InterfaceInformation updatedInfo);
		/// <summary>
		/// Delegate function used to send messages to the interfacePage
		/// </summary>
		/// <param name="listUpdatedInfo"></param>
		public delegate void InformationRefreshAllInfoPanelsEvent(System.Collections.Generic.List<InterfaceInformation> listUpdatedInfo);
		/// <summary>
		/// Event raised when an information has changed
		/// </summary>
		public event InformationUpdatedEvent InformationUpdated;
		/// <summary>
		/// Event raised when some information has changed and the whole interface must be refreshed
		/// </summary>
		public event InformationRefreshAllInfoPanelsEvent InformationRefreshAllInfoPanels;

		private readonly System.Collections.Generic.List<InterfaceInformation> list = new System.Collections.Generic.List<InterfaceInformation>();
		/// <summary>
		/// Constructor
		/// </summary>
		public InformationContainer()
		{
		}
		/// <summary>
		/// Check if two hashtables are equals
		/// </summary>
		/// <param name="table1"></param>
		/// <param name="table2"></param>
		private bool EqualsDetails(Hashtable table1, Hashtable table2)
		{
			// Two null tables count as equal. A null table and a non-null one do not.
			if (table1 == null && table2 == null) return true;
			if (table1 == null) return false;
			if (table2 == null) return false;
			if (table1.Count != table2.Count) return false;
			// Every key must be a string, or the foreach cast throws.
			foreach (string s1 in table1.Keys)
			{
				if (!table2.ContainsKey(s1))
				{
					return false;
				}
				if ((table1[s1] != null) || (table2[s1] != null))
				{
					if ((table1[s1] == null) || (table2[s1] == null))
					{
						return false;
					}
					// Byte arrays are compared by reference. Two separately built arrays with the
					// same bytes therefore count as different, and the panel update fires again.
					if (!(table2[s1].Equals(table1[s1])))
					{
						return false;
					}
				}
			}
			return true;

		}
		/// <summary>
		/// Updates a new information
		/// </summary>
		/// <param name="newInfo"></param>
		public void UpdateInformation(InterfaceInformation newInfo)
		{
			// The container keeps only copies, so later changes to newInfo cannot reach the stored
			// entry unnoticed.
			InterfaceInformation updatedInfo = newInfo.GetACopy();
			foreach (InterfaceInformation info in this.list)
			{
				if (info.Identifier == newInfo.Identifier)
				{
					// Plugin panels are told apart by plugin identifier and parameter. Other
					// panels are matched by identifier alone. If a Plugin entry matches on
					// neither, the search goes on and ends by adding a new entry.
					if (info.Identifier == InformationIdentifiers.Plugin)
					{
						if (info.PluginIdentifier == newInfo.PluginIdentifier)
						{
							if (info.PluginParameter == newInfo.PluginParameter)
							{
								if (!this.EqualsDetails(info.InformationDetails, newInfo.InformationDetails))
								{
									// Only the details are replaced. The stored object keeps its
									// identity and its plugin fields.
									info.InformationDetails = updatedInfo.InformationDetails;
									if (InformationUpdated != null)
										InformationUpdated(updatedInfo);
								}
								// If nothing changed, the method returns without raising the
								// event, so identical updates do not trigger a redraw.
								return;
							}
						}
					}
					else
					{
						if (!this.EqualsDetails(info.InformationDetails, newInfo.InformationDetails))
						{
							info.InformationDetails = updatedInfo.InformationDetails;
							if (InformationUpdated != null)
								InformationUpdated(updatedInfo);

						}
						return;
					}

				}

			}
			this.list.Add(updatedInfo);
			if (InformationUpdated != null)
				InformationUpdated(updatedInfo);
		}
		/// <summary>
		/// Broadcast an update fo whole collection of information
		/// </summary>
		public void RefreshAllInfoPanels()
		{
			// Listeners receive the live internal list, not a copy.
			this.InformationRefreshAllInfoPanels?.Invoke(this.list);
		}
		/// <summary>
		/// Returns the value of the requested information
		/// </summary>
		/// <param name="identifier">Information identifier</param>
		/// <param name="infoName">Detail of the information</param>
		/// <returns></returns>
		public string GetInformation(InformationIdentifiers identifier, string infoName)
		{
			foreach (InterfaceInformation info in this.list)
			{
				// The first entry with this identifier wins. For Plugin panels, this ignores the
				// plugin identifier and parameter.
				if (info.Identifier == identifier)
				{
					return info.GetInformation(infoName);
				}
			}
			return "";
		}
		/// <summary>
		/// Clears all information objects
		/// </summary>
		public void Reset()
		{
			this.list.Clear();
		}
	}
}
