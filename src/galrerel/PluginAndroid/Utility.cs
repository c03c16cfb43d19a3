/*
 * Reads typed settings from a string dictionary, such as module backend data, and falls back to a
 * caller-supplied default. Every getter goes through GetStringProperty, so a missing key and a
 * stored null value both yield the default. Failures while parsing numbers and booleans are caught
 * and also yield the default.
 */
using UnityEngine;
using System.Collections.Generic;

namespace galrerel
{
	public class Utility 
	{
		public static string GetStringProperty(string propertyName, Dictionary<string, string> data)
		{
			return GetStringProperty(propertyName, data, null);
		}
		
		/// <summary>
		/// data must not be null, since TryGetValue is called on it directly.
		/// </summary>
		public static string GetStringProperty(string propertyName, Dictionary<string, string> data, string defaultValue)
		{
			string value = null;
			if(value == null) 
				data.TryGetValue(propertyName, out value);
			if(value == null)
				value = defaultValue;
			return value;
		}
		
		public static int GetIntegerProperty(string propertyName, Dictionary<string, string> data, int defaultValue)
		{
			string value = GetStringProperty(propertyName, data, null);
			if(value == null) return defaultValue;
			
			int returnValue = 0;
			try {
				// Convert.ToInt32 parses with the current culture; the float getter below uses the
				// invariant culture, so "1.5" reads the same on every device.
				returnValue = System.Convert.ToInt32(value);
			}
			catch(System.Exception) {
				returnValue = defaultValue;
			}
			return returnValue;
		}
		
		public static float GetFloatProperty(string propertyName, Dictionary<string, string> data, float defaultValue)
		{
			string value = GetStringProperty(propertyName, data, null);
			if(value == null) return defaultValue;
			
			float returnValue = 0.0f;
			try {
				returnValue = System.Convert.ToSingle(value, System.Globalization.CultureInfo.InvariantCulture);
			}
			catch(System.Exception) {
				returnValue = defaultValue;
			}
			return returnValue;
		}
		
		public static bool GetBooleanProperty(string propertyName, Dictionary<string, string> data, bool defaultValue)
		{
			string value = GetStringProperty(propertyName, data, null);
			if(value == null) return defaultValue;
			
			bool returnValue = false;
			try {
				// Convert.ToBoolean accepts true and false in any letter case, with surrounding
				// whitespace; "1" or "yes" fail and give the default.
				returnValue = System.Convert.ToBoolean(value);
			}
			catch(System.Exception) {
				returnValue = defaultValue;
			}
			return returnValue;
		}
	}
}
