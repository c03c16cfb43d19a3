/*
 * Component with no behaviour that only declares a category enumeration.
 */
using UnityEngine;

public class ShopPopupController : MonoBehaviour
{
	public enum ShopCategory
	{
		/// <summary>
		/// Starts at 1, so the enum's default value 0 names no member.
		/// </summary>
		COINS = 1
	}
}
