/*
 * Creates saved entries for 30 levels and shows them six per page over five pages, setting each
 * button's lock state, sprite and stars from its stored value. Start adds any missing entries and
 * then calls UpdatePage to redraw. NextPage and PrevPage wrap the page and redraw. LoadLevel
 * converts a slot to a level number, saves it and loads the story scene.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelsManager : MonoBehaviour
{
	
	public GameObject[] levelsButton;
	public Sprite enableSprite,disableSprite;
	public GameObject prevBtn,nextBtn;
	public int pageNumber =1;
	private void Start()
	{
		// Only missing keys are written, so existing progress is kept; level 1 starts unlocked at
		// 1 and the rest start locked at 0.
		for(int i=1;i<=30;i++)
		{
			if(i==1)
			{
				if(!PlayerPrefs.HasKey("level"+i))
				{
					PlayerPrefs.SetInt("level"+i,1);
				}
			}
			else
			{
			if(!PlayerPrefs.HasKey("level"+i))
			{
				PlayerPrefs.SetInt("level"+i,0);
			}
			}
		}
		UpdatePage();

	}

	private void Update()
	{

	}

	public void UpdatePage()
	{
		int levelButtonNumber;
		for(int i=0;i<6;i++)
		{
			// On page 3, slot i=2 gives (2*6)+3 = level 15.
			levelButtonNumber = ((pageNumber-1) * 6)+ (i+1);
			levelsButton[i].transform.Find("LevelName").GetComponent<Text>().text = levelButtonNumber.ToString();

			if(PlayerPrefs.GetInt("level"+levelButtonNumber) == 0)
			{
				levelsButton[i].GetComponent<Button>().enabled = false;
				levelsButton[i].transform.Find("LevelName").gameObject.SetActive(true);
				levelsButton[i].GetComponent<Image>().sprite = disableSprite;
				for(int s=0;s<3;s++)
				{
					levelsButton[i].transform.Find("Star"+(s+1)).gameObject.SetActive(false);
				}
			}
			else
			{
				levelsButton[i].GetComponent<Button>().enabled = true;
				levelsButton[i].transform.Find("LevelName").gameObject.SetActive(true);
				levelsButton[i].GetComponent<Image>().sprite = enableSprite;
				for(int s=0;s<3;s++)
				{				
					Debug.Log(PlayerPrefs.GetInt("level"+levelButtonNumber));
					// A star shows only if its number is at most the stored value minus 1, so 1
					// shows none and 4 shows all three.
					if((s+1)> PlayerPrefs.GetInt("level"+levelButtonNumber)-1)
					{
						levelsButton[i].transform.Find("Star"+(s+1)).gameObject.SetActive(false);
					}
					else
					{
						levelsButton[i].transform.Find("Star"+(s+1)).gameObject.SetActive(true);
					}
				}
			}

		}

		if(pageNumber == 1)
		{
			prevBtn.SetActive(false);
		}		
		else
		{
			prevBtn.SetActive(true);
		}

		if(pageNumber == 5)
		{
			nextBtn.SetActive(false);
			levelsButton[5].GetComponent<Button>().enabled = PlayerPrefs.GetInt("level30") != 0;
		}
		else
		{
			nextBtn.SetActive(true);
		}
	}

	public void NextPage()
	{
		pageNumber++;
		// Pages wrap: after 5 comes 1.
		if(pageNumber>=6)
		{
			pageNumber =1;
		}
		UpdatePage();
	}

	public void PrevPage()
	{
		pageNumber--;
		if(pageNumber<=0)
		{
			pageNumber =5;
		}
		UpdatePage();
	}

	public void LoadLevel(int level)
	{
		Play ();
		// level is the 1-based slot, so page 2, slot 4 gives level 10.
		int lvl = ((pageNumber-1) * 6)+ (level);
		PlayerPrefs.SetString("CurrentLevel",lvl.ToString());
		Application.LoadLevel ("Story");
	}

	private void Play()
	{
		Debug.Log ("Play Video");
	}
}
