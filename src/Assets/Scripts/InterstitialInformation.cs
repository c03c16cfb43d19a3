/*
 * Serializable plain holder of four public integer fields, with no logic of its own.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[Serializable]
public class InterstitialInformation
{
	public int show_after_level_value;
	public int Admob;
	public int ChartBoost;
	public int AdColonyNormalModule;
}
