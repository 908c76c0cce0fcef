/*
 * Unlocks content in PlayerPrefs when Store.Purchase reports payment: the character purchase sets
 * abusqer to 1, and the tank purchase sets Tank2 to Tank5 to 1; a failed purchase only logs.
 */
using UnityEngine;

public class Shop : MonoBehaviour
{
	public void BuyCharacter ()
	{
		if (Store.Purchase ("abusqer"))
			PlayerPrefs.SetInt ("abusqer", 1);
		else
			Debug.Log ("The purchase of abusqer was not made");
	}

	public void BuyTank ()
	{
		if (Store.Purchase ("tanks")) {
			// One purchase unlocks every tank after the first.
			for (int i = 2; i <= 5; i++)
				PlayerPrefs.SetInt ("Tank" + i, 1);
		} else {
			Debug.Log ("The purchase of tanks was not made");
		}
	}
}
