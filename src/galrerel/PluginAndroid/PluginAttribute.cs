/*
 * Marker for classes that carries no data; PluginRegistry.Startup hands this type to plugin
 * registration.
 */
using UnityEngine;
using System;

[global::System.AttributeUsage(global::System.AttributeTargets.Class)]
public class PluginAttribute : System.Attribute
{
	public PluginAttribute()
	{
	}
}
