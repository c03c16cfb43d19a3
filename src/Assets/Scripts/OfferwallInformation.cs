/*
 * Serializable plain holder of two public integer fields, with no logic of its own.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[Serializable]
public class OfferwallInformation
{
	public int Sponsorpay;
	public int SuperSonic;
}
