/*
 * Immutable name, version and disclaimer macro of a plugin, as listed by PluginRegistry. The
 * two-argument constructor uses an empty disclaimer macro.
 */
using System;

namespace galrerel
{
	public class PluginDescriptor
	{
		public PluginDescriptor(string pluginName, string pluginVersion, string disclaimerMacro)
		{
			this.Name = pluginName;
			this.Version = pluginVersion;
			this.DisclaimerMacro = disclaimerMacro;
		}

		public PluginDescriptor(string pluginName, string pluginVersion) : this(pluginName, pluginVersion, string.Empty)
		{
		}
		
		public string Name { get; private set; }
		public string Version { get; private set; }
		public string DisclaimerMacro { get; private set; }
	}
}
