// Billing stand-in, not a store: no purchase is ever paid. Only a test's own call may set paid.
using UnityEngine;

public static class Store
{
	public static bool paid;

	public static bool Purchase (string product)
	{
		Debug.Log ("Store: " + product + (paid ? " paid" : " not paid"));
		return paid;
	}
}
