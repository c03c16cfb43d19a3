/*
 * Pairs a language code with a country code. It offers English and US presets and a default locale
 * that is fetched lazily from Framework.GetCurrentLocale.
 */
using UnityEngine;

namespace galrerel
{
	public class Locale
	{
	
		public string LanguageCode {get; private set;}
		public string CountryCode {get; private set;}
	
		private static Locale defaultLocale = null; 
	
		public static readonly Locale ENGLISH = new Locale("en", string.Empty);
		public static readonly Locale US = new Locale("en", "US");
		
		public Locale(string language, string country) 
		{
			LanguageCode = language;
			CountryCode = country;
		}
		
		public static Locale Default {
			get {
				// The default is cached after the first non-null result; a null result is fetched
				// again on the next access.
				if(defaultLocale == null) {
					defaultLocale = Framework.GetCurrentLocale();
				}
				
				return defaultLocale;
			}
		}
	}
	
}
