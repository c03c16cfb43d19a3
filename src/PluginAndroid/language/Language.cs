/*
 * Holds one process-wide table of localized strings loaded from a Unity text resource, and looks
 * strings up by key with optional {name} substitution. Load picks the most specific resource that
 * exists: language_COUNTRY, then the language alone, then English. It parses every line containing
 * = by taking the text inside the first pair of quotes as the key and the text from the third
 * quote to the last quote as the value. Get falls back to the key itself, so callers always
 * receive a string.
 */
using UnityEngine;
using System.Collections.Generic;

namespace galrerel
{
	public class Language
	{
	
		private static Dictionary<string, string> languageItems = new Dictionary<string, string>();
		private static Locale currentLocale;
		
		/// <summary>
		/// Locales are compared by reference, so a new Locale with the same codes still causes a
		/// reload.
		/// </summary>
		public static void Load(string languagePath, Locale locale = null) 
		{
			if(locale == null) {
				locale = Locale.Default;
			}
			
			//if already active, do nothing
			if(locale == currentLocale) {
				return;
			}
			
			currentLocale = locale;
			// The table is cleared before any resource is found; if no file exists it stays empty
			// and Get returns the keys themselves.
			languageItems.Clear();
		
			//try full locale specifier
			string languageFile = languagePath + "/" + locale.LanguageCode + "_" + locale.CountryCode;
			TextAsset text = Resources.Load<TextAsset>(languageFile);
			if(text == null) {
				//try language only
				languageFile = languagePath + "/" + locale.LanguageCode;
				text = Resources.Load<TextAsset>(languageFile);
			}
			if(text == null) {
				
				//fallback to englsih
				languageFile = languagePath + "/" + Locale.ENGLISH.LanguageCode;
				text = (TextAsset) Resources.Load(languageFile, typeof(TextAsset));
			}
			if(text == null) {
				Debug.Log("no languages found");
				return;
			}
			
			// Lines are split on newline only, so a trailing carriage return from CRLF files stays
			// in the line, but it lies after the last quote and is dropped.
			string[] lines = text.text.Split(new char[] { '\n' } );
			
			foreach(string line in lines) {
				
				if(!line.Contains("=")) {
					continue;
				}
				
				// Example: for the line "T_INFO_OK" = "OK", keyBegin is 1 and keyEnd is 10, giving
				// the key T_INFO_OK; the value spans from after the third quote to the last quote,
				// giving OK.
				int keyBegin = line.IndexOf('"', 0) + 1;
				int keyEnd = line.IndexOf('"', keyBegin);
				int valueBegin = line.IndexOf('"', keyEnd + 1) + 1;
				int valueEnd = line.LastIndexOf('"');
				
				string key = line.Substring(keyBegin, keyEnd - keyBegin);
				string value = ConvertEscapes(line.Substring(valueBegin, valueEnd - valueBegin));
				// Add throws if the same key appears twice in one file.
				languageItems.Add(key, value);
			}			
		}
		
		public static string Get(string key) 
		{
			string result;
			if (languageItems.TryGetValue(key, out result)) {
				return result;
			}
			return key;
		}
		
		/// <summary>
		/// The first element is the key and the rest form name/value pairs; a trailing name without
		/// a value is ignored. Example: ("K", "n", "5") turns "got {n}" into "got 5".
		/// </summary>
		public static string GetStringWithParams(params string[] keyAndParams) 
		{
			string result = Get(keyAndParams[0]);
			
			//loop over pairs of param name and value
			for(int i = 1; i < keyAndParams.Length-1; i+=2)
			{
				ReplaceParams(keyAndParams[i], keyAndParams[i+1], ref result);
			}
			
			return result;
		}
		
		public static string GetStringWithParams(string key, Dictionary<string, string> paramMap) 
		{
			string result = Get(key);
			
			//loop over pairs of param name and value
			foreach(KeyValuePair<string, string> param in paramMap)
			{
				ReplaceParams(param.Key, param.Value, ref result);
			}
			
			return result;
		}
		
		
		private static void ReplaceParams(string paramName, string paramValue, ref string newString)
		{
			paramName = "{" + paramName + "}";
			newString = newString.Replace(paramName, paramValue);
		}
		
		/// <summary>
		/// needed for escaping of \n and \t in language resources
		/// </summary>
		private static string ConvertEscapes(string str)
		{
			string result = string.Empty;
			char[] chars = str.ToCharArray();
			
			for(int i = 0; i < chars.Length; i++) 
			{
				char currentChar = chars[i];
				
				if(currentChar == '\\' && i < chars.Length-1)
				{
					//get escapedChar
					i++;
					switch(chars[i])
					{
						case '\\':
							currentChar = '\\';
						break;
						case 'n':
							currentChar = '\n';
						break;
						
						case 't':
							currentChar = '\t';
						break;
						
						case 'u':
							string unicode = str.Substring(i+1, 4);
							uint unicodeValue = System.Convert.ToUInt32(unicode, 16);
							result += System.Convert.ToChar(unicodeValue);
							i += 4;
							continue; //including this char already
						
						default:
							//not supported -> skip
							continue;
					}
				}
				
				result += currentChar;
			}
			
			return result;				
		}
	}
	
}
