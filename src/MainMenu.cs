using System;
using UnityEngine;
using System.Collections;
#if !UNITY_WEBPLAYER 
using ArabicSupport; 
#endif
using System.Text;
using System.Collections.Generic;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
	public AudioClip bgMusic;
	public AudioSource _mainMusic;
	public int characterNumber = 1;
	public bool soundOn { get; set; }

	public bool arabicLanguage {get; set;}

	public Toggle english;
	public Toggle arabic;
	public Toggle sound;
	int tankNumber = 1;

	public GameObject[] charChoose;
	public GameObject[] charSelection;
	public GameObject[] charLocked;
	public GameObject[] charUnlocked;

	public Image Tank;
	public Sprite[] Tanks;

	public GameObject shopPannel;
	public GameObject charPannel;
	public Shop _shop;

//	startTanks
	public GameObject[] Tanks_Obj;
	public GameObject[] Tanks_Locks;
	public GameObject[] Tanks_UnLocks;
	public GameObject[] Tanks_Choose;
	bool secondmove = false;
	public GameObject airPlane;
	int pos_far = 0;
	public Transform[] pos_airplane_far;
	public GameObject playBtn;
	public GameObject nextBtn;
	public GameObject backBtn;
	public AudioClip[] startClip;

	#region Language

	public void ChangeLanguage()
	{
		if (arabicLanguage)
		{
			PlayerPrefs.SetString("GAME_LANGUAGE", "AR");
		}
		else
		{
			PlayerPrefs.SetString("GAME_LANGUAGE", "EN");
		}

		LanguageManager.currentLang = PlayerPrefs.GetString("GAME_LANGUAGE");
	}

	#endregion
	
	#region Sounds

	public void ChanageSound()
	{
		if (!soundOn)
		{
			PlayerPrefs.SetInt("GAME_SOUND", 0);
		}
		else
		{
			PlayerPrefs.SetInt("GAME_SOUND", 1);
		}

		AudioListener.pause = !System.Convert.ToBoolean(PlayerPrefs.GetInt("GAME_SOUND"));
	}

	#endregion

	#region Character

	public void ChanageCharacter(int i)
	{
		if (PlayerPrefs.GetInt("abusqer") <= 0) return;
		characterNumber = i;
	}
	void openShop_character()
	{
		shopPannel.SetActive(true);
		_shop.BuyCharacter();
	}
	public void UpdateCharacter(int i)
	{
		float soundLength = 0f;
		print("eeeee  "+PlayerPrefs.GetInt("abusqer"));
		if (i == 2 && PlayerPrefs.GetInt("abusqer") <= 0)
		{
			charPannel.SetActive(false);
			Invoke("openShop_character",0.5f);
			GameObject CameraMain =  GameObject.FindGameObjectWithTag ("MainCamera");
			AudioSource.PlayClipAtPoint (startClip[1],CameraMain.transform.position);
			soundLength = startClip [1].length;
		}
		else if (i == 2 && PlayerPrefs.GetInt("abusqer") == 1)
		{
			Config._config.CharacterNumber =  i;
			charChoose[1].SetActive(true);
			charChoose[0].SetActive(false);
			charLocked[1].SetActive(false);
			charSelection[0].SetActive(false);
			charSelection[1].SetActive(true);
			GameObject CameraMain =  GameObject.FindGameObjectWithTag ("MainCamera");
			AudioSource.PlayClipAtPoint (startClip[1],CameraMain.transform.position);
			soundLength = startClip [1].length;
			print("**");
			nextScreen();
		}
		else if(i == 1)
		{
			Config._config.CharacterNumber =  i;
			charChoose[0].SetActive(true);
			charChoose[1].SetActive(false);
			charSelection[0].SetActive(true);
			charSelection[1].SetActive(false);
			print("*");
			GameObject CameraMain =  GameObject.FindGameObjectWithTag ("MainCamera");
			AudioSource.PlayClipAtPoint (startClip[0],CameraMain.transform.position);
			soundLength = startClip [0].length;
			nextScreen();

		}
	}

	void nextScreen()
	{
		charPannel.SetActive (false);
		nextBtn.transform.parent.gameObject.SetActive (true);
		LoadTanks ();
		StartCoroutine(AirpLaneMove_Far(pos_far));
	}

	#endregion

	#region Tanks

	public void LoadTanks()
	{
		for (int i = 1; i < 6; i++) {
			if (PlayerPrefs.GetInt ("Tank" + i.ToString ()) == 0) {
				Tanks_Locks [i - 1].SetActive (true);
				Tanks_UnLocks [i - 1].SetActive (false);
				Tanks_Choose [i - 1].SetActive(false);
			} else {
				Tanks_Locks [i - 1].SetActive (false);
				Tanks_UnLocks [i - 1].SetActive (true);
				Tanks_Choose [i - 1].SetActive(false);
			}
		}
		Tanks_Choose[0].SetActive (true);
	}

	public void selectTank(int i)
	{
		print (Config._config.TankNumber);
		if (PlayerPrefs.GetInt ("Tank"+i.ToString()) == 1) {
			for (int x = 1; x < 6; x++) {
				if (i == x) {
					Tanks_Choose [x - 1].SetActive (true);
					secondmove = true;
					StopCoroutine ("AirpLaneMove_Far");
					moveAirplane (Tanks_Choose[x -1]);
					Config._config.TankNumber = i;
				} else {
					Tanks_Choose [x - 1].SetActive (false);
				}
			}
		} 
		else if(PlayerPrefs.GetInt ("Tank"+i.ToString()) == 0)
		{
			nextBtn.transform.parent.gameObject.SetActive (false);
			shopPannel.SetActive (true);
			_shop.BuyTank ();
		}
		playAnimation ();
	}
	void moveAirplane(GameObject tank)
	{
		StopCoroutine ("AirpLaneMove_Far");
		if (airPlane.transform.localScale.x == 50) {
			iTween.ScaleTo (airPlane.gameObject, iTween.Hash ("x", 100, "y", 100, "time", 5, "easeType", iTween.EaseType.spring, "delay", 0.2));
			iTween.MoveTo (airPlane.gameObject, iTween.Hash ("x", tank.transform.position.x, "time", 5, "easeType", iTween.EaseType.spring, "delay", 0.2));
		} else {
			iTween.MoveTo (airPlane.gameObject, iTween.Hash ("x", tank.transform.position.x, "time", 3, "easeType", iTween.EaseType.spring, "delay", 0.2));
		}
	}
	IEnumerator AirpLaneMove_Far(int pos)
	{
		pos_far = pos_far % pos_airplane_far.Length;
		iTween.MoveTo (airPlane.gameObject, iTween.Hash ("x", pos_airplane_far [pos_far].position.x, "y", pos_airplane_far [pos_far].position.y, "time", 4, "easeType", iTween.EaseType.spring, "delay", 0.2));
		pos_far++;
		print (pos_far);
		yield return new WaitForSeconds (4.2f);
		if (!secondmove) {
			StartCoroutine (AirpLaneMove_Far (pos_far));
		}
	}
	void playAnimation()
	{
		iTween.PunchScale (playBtn, iTween.Hash ("y", 0.5f, "x", 0.5f,"time", 1,"easeType","easeInOutBounce","delay",0.5));
	}
	public void UpdateTank_Back()
	{
		tankNumber--;
		if(tankNumber<=0)
		{
			tankNumber =Tanks.Length;
		}
		Tank.sprite = Tanks[tankNumber-1];
	}
	public void UpdateTank_Next()
	{
		tankNumber++;
		if(tankNumber>Tanks.Length)
		{
			tankNumber =1;
		}
		Tank.sprite = Tanks[tankNumber-1];
	}
	#endregion

	#region Menu
	void Start()
	{
		_mainMusic.clip = bgMusic;
		_mainMusic.Play ();

		//bounce
		if(PlayerPrefs.HasKey("Bounce") == false) PlayerPrefs.SetInt("Bounce", 0);
		
		//protection
		if(PlayerPrefs.HasKey("Protection") == false) PlayerPrefs.SetInt("Protection", 0);
		
		//rocketlvl2
		if(PlayerPrefs.HasKey("Rocketlvl2") == false) PlayerPrefs.SetInt("Rocketlvl2", 0);
		
		//rocketlvl3
		if(PlayerPrefs.HasKey("Rocketlvl3") == false) PlayerPrefs.SetInt("Rocketlvl3", 0);
		
		//rocketlvl4
		if(PlayerPrefs.HasKey("Rocketlvl4") == false) PlayerPrefs.SetInt("Rocketlvl4", 0);
		
		//rocketlvl5
		if(PlayerPrefs.HasKey("Rocketlvl5") == false) PlayerPrefs.SetInt("Rocketlvl5", 0);
		
		//bounceLvl2
		if(PlayerPrefs.HasKey("Bounce2") == false) PlayerPrefs.SetInt("Bounce2", 0);
		
		//bounceLvl3
		if(PlayerPrefs.HasKey("Bounce3") == false) PlayerPrefs.SetInt("Bounce3", 0);
		
		//bounceLvl4
		if(PlayerPrefs.HasKey("Bounce4") == false) PlayerPrefs.SetInt("Bounce4", 0);

		//Tanks
		if(PlayerPrefs.HasKey("Tank1") == false) PlayerPrefs.SetInt("Tank1", 1);
		if(PlayerPrefs.HasKey("Tank2") == false) PlayerPrefs.SetInt("Tank2", 0);
		if(PlayerPrefs.HasKey("Tank3") == false) PlayerPrefs.SetInt("Tank3", 0);
		if(PlayerPrefs.HasKey("Tank4") == false) PlayerPrefs.SetInt("Tank4", 0);
		if(PlayerPrefs.HasKey("Tank5") == false) PlayerPrefs.SetInt("Tank5", 0);

		if(PlayerPrefs.HasKey("abusqer") == false) PlayerPrefs.SetInt("abusqer", 0);

		// language
		if (PlayerPrefs.GetString ("GAME_LANGUAGE") == "AR") {
			arabic.isOn = true;
			english.isOn = false;
		} else {
			arabic.isOn = false;
			english.isOn = true;
		}
		print(PlayerPrefs.GetInt("GAME_SOUND"));
		if (PlayerPrefs.GetInt ("GAME_SOUND") == 1) {
			sound.isOn = true;
			soundOn = true;
		} else {
			sound.isOn = false;
			soundOn = false;
		}
		AudioListener.pause = !System.Convert.ToBoolean(PlayerPrefs.GetInt("GAME_SOUND"));

//	open character butoons
		if (PlayerPrefs.GetInt ("abusqer") <= 0) {
			charChoose [0].SetActive (true);
			charLocked [0].SetActive (false);
			charSelection [0].SetActive (true);
			charChoose [1].SetActive (false);
			charLocked [1].SetActive (true);
			charSelection [1].SetActive (false);
			charUnlocked [1].SetActive (false);
		} else {
			charChoose [0].SetActive (true);
			charLocked [0].SetActive (false);
			charSelection [0].SetActive (true);
			charChoose [1].SetActive (false);
			charLocked [1].SetActive (false);
			charSelection [1].SetActive (false);
			charUnlocked [1].SetActive (true);
		}
		deleteExtraConfig ();
	}

	void deleteExtraConfig()
	{
		GameObject[] saveGame = GameObject.FindGameObjectsWithTag ("Config");
		int i = 0;
		foreach (GameObject game in saveGame) {
			if (i != 0) {
				Destroy (game);
			} else {
				print ("one config");
			}
			i++;
		}
	}

	public void CharChangeStatus()
	{

		if (PlayerPrefs.GetInt ("abusqer") <= 0) {
			charChoose [0].SetActive (true);
			charLocked [0].SetActive (false);
			charSelection [0].SetActive (true);
			charChoose [1].SetActive (false);
			charLocked [1].SetActive (true);
			charSelection [1].SetActive (false);
			charUnlocked [1].SetActive (false);
		} else {
			charChoose [0].SetActive (true);
			charLocked [0].SetActive (false);
			charSelection [0].SetActive (true);
			charChoose [1].SetActive (false);
			charLocked [1].SetActive (false);
			charSelection [1].SetActive (false);
			charUnlocked [1].SetActive (true);
		}
	}

	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Space)) {
			AudioSource.PlayClipAtPoint (startClip [1], GameObject.Find ("Main Camera").transform.position);
		}
	}
	public void OpenURL(string url)
	{
		Application.OpenURL(url);
	}
	#endregion
}
