using System;
using System.Reflection;

namespace miberen
{
	public class PluginRegistrySupport
	{
		/// <summary>
		/// The private constructor means the class is used only through its static method.
		/// </summary>
		private PluginRegistrySupport()
		{
		}
		
		/// <summary>
		/// Calls the public static parameterless method <param name='methodName'/> of every class in the loaded 
		/// assemblies which is marked with the attribute <param name='attribute'/>.
		/// </summary>
		public static void RegisterPluginTypes(Type attribute, string methodName)
		{
			foreach(Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				foreach(Type type in assembly.GetTypes())
				{
					// With inherit false, the attribute must sit on the type itself; subclasses of
					// an attributed class are not picked up.
					if(!type.IsDefined(attribute, false))
						continue;
					
					// Methods that are non-public, instance or take parameters are not matched and
					// are skipped without error.
					MethodInfo method = type.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null);
					
					if(method != null)
						method.Invoke(null, null);
				}
			}
		}
	}
}
