/*
 * Sets the Image sprite to the arabic or english sprite from the stored GAME_LANGUAGE preference,
 * both at start and each time the object is re-enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetTexture : MonoBehaviour
{
		public Sprite arabic;
		public Sprite english;
		
		void Start ()
		{

				Debug.Log (PlayerPrefs.GetString ("GAME_LANGUAGE"));

				if (PlayerPrefs.GetString ("GAME_LANGUAGE") == "AR") {
						GetComponent<Image> ().sprite = arabic;
				} else {
						GetComponent<Image> ().sprite = english;
				}
		}

		void OnEnable ()
		{

				// Any value other than "AR", including an unset key, selects english.
				if (PlayerPrefs.GetString ("GAME_LANGUAGE") == "AR") {
						GetComponent<Image> ().sprite = arabic;
				} else {
						GetComponent<Image> ().sprite = english;
			
				}
		}
}
