/*
 * Converts between IANA (Olson) and Windows time zone IDs using a WindowsZones XML document
 * embedded in this assembly. On first use, LoadMappings parses it into an Olson-to-Windows
 * dictionary. Both conversion methods call it before reading that dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.XPath;

namespace QUAVORIX.Utilities
{
	public static class OLSONTimeZoneConverter
	{
		private static Dictionary<string, string> map;

		private static void LoadMappings()
		{
			if (OLSONTimeZoneConverter.map != null)
			{
				return;
			}
			OLSONTimeZoneConverter.map = new Dictionary<string, string>();
			foreach (XElement element in QUAVORIX.Utilities.OLSONTimeZoneConverter.GetWindowsZoneXML().XPathSelectElements("/supplementalData/windowsZones/mapTimezones/mapZone"))
			{
				// The type attribute may list several space-separated Olson IDs for one Windows
				// ID. Each becomes its own key, and a later element with the same Olson ID
				// overwrites an earlier one.
				string[] olsonIDs = element.Attribute("type")?.Value.Split(new char[] { ' ' });
				if (olsonIDs == null)
				{
					continue;
				}
				string windowsID = element.Attribute("other")?.Value;
				if (string.IsNullOrWhiteSpace(windowsID))
				{
					continue;
				}
				string[] strArrays = olsonIDs;
				for (int i = 0; i < strArrays.Length; i++)
				{
					string olsonID = strArrays[i];
					OLSONTimeZoneConverter.map[olsonID] = windowsID;
				}
			}
		}

		public static string ConvertOLSONToWindowsTimeZone(string olsonID)
		{
			QUAVORIX.Utilities.OLSONTimeZoneConverter.LoadMappings();
			// Throws KeyNotFoundException for an ID that is not in the mapping.
			return OLSONTimeZoneConverter.map[olsonID];
		}

		public static string ConvertWindowsTimeZoneToOLSON(string timeZoneID)
		{
			QUAVORIX.Utilities.OLSONTimeZoneConverter.LoadMappings();
			// A linear reverse lookup: the first key in dictionary order whose value matches wins,
			// and an unmatched ID is returned unchanged.
			foreach (string olsonId in OLSONTimeZoneConverter.map.Keys)
			{
				if (OLSONTimeZoneConverter.map[olsonId] == timeZoneID)
				{
					return olsonId;
				}
			}
			return timeZoneID;
		}

		public static XDocument GetWindowsZoneXML()
		{
			// The resource name is the assembly name plus ".WindowsZones.xml"; null is returned
			// when no such resource exists.
			string resourceName = string.Concat(Assembly.GetExecutingAssembly().GetName().Name, ".WindowsZones.xml");
			using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
			{
				if (stream != null)
				{
					return XDocument.Load(stream);
				}
			}
			return null;
		}
	}
}
