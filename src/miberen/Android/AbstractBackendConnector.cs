/*
 * Base for connectors that hold a module's identifier, type and class name. The manager calls the
 * abstract steps in order: Create (which returns false on failure), then Init, and later Dispose.
 * convertDictionary copies a string dictionary into a new Java HashMap so settings can be passed
 * to Java.
 */
using UnityEngine;
using System.Collections.Generic;

namespace miberen
{
	public abstract class AbstractBackendConnector 
	{
		public string ModuleIdentifier { get; private set; }
		public string ModuleType { get; private set; }
		public string ModuleClass { get; private set; }
		
		public AbstractBackendConnector(string moduleIdentifier, string moduleType, string moduleClass)
		{
			this.ModuleIdentifier 	= moduleIdentifier;
			this.ModuleType 		= moduleType;
			this.ModuleClass 		= moduleClass;
		}
		
		public abstract bool Create();
	
		public abstract void Init();
	
		public abstract void Dispose();
	
		protected AndroidJavaObject convertDictionary(Dictionary<string, string> data)
		{
			AndroidJavaObject hashMap = new AndroidJavaObject("java.util.HashMap");
			
			// The put method ID is resolved once and reused for every entry.
			System.IntPtr methodID = AndroidJNIHelper.GetMethodID(hashMap.GetRawClass(), "put", "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");
				
			object[] methodArgs = new object[2];
			
			foreach(KeyValuePair<string, string> property in data)
			{
				// The Java key and value wrappers are released after each put; the map keeps its
				// own references on the Java side.
				using (AndroidJavaObject jKey = new AndroidJavaObject("java.lang.String", property.Key)) 
				using (AndroidJavaObject jValue = new AndroidJavaObject("java.lang.String", property.Value)) {
					methodArgs[0] = jKey;
					methodArgs[1] = jValue;
					AndroidJNI.CallObjectMethod(hashMap.GetRawObject(), methodID, AndroidJNIHelper.CreateJNIArgArray(methodArgs));
				}
			}
			// Ownership of the returned Java object passes to the caller.
			return hashMap;
		}
	}
}
