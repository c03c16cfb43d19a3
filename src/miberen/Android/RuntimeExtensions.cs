/*
 * Adds an extension method that exposes Type.IsEnum as a method call.
 */
using System;

using UnityEngine;

public static class RuntimeExtensions
{
	public static bool IsEnum(this System.Type typeObject)
	{
		return typeObject.IsEnum;
	}
}
