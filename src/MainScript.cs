/*
 * Runs one level: it shows the chosen dinosaur, reads the level's point target and time limit,
 * counts the timer down and ends the level as a win or a loss. Update reads StaticVariables.mScore
 * each frame and toggles the HUD around the objective, pause, success and fail panels. It writes
 * GameExit and UnlockedLevels for other code to read. The success and fail panels each appear
 * once, guarded by oneTimeAd and oneLevelFailed, and each shows an interstitial and a banner ad.
 */
using UnityEngine;

public class MainScript : MonoBehaviour 
{
	private int Points;
	public GameObject Buttons;
	public GameObject Bars;
	public GameObject Player;
	public GameObject Dino1;
	public GameObject Dino2;
	public GameObject Dino3;
	public GameObject PauseScreen;
	public GameObject ObjFail;
	public GameObject ObjSuccess;
	public GameObject Objective;
	public GameObject Score;
	private bool isonewin = true;
	private float targetTime;
	private AudioScript mAudioScript;
	public TextMesh TimeText;
	public TextMesh ScoreText;
	public TextMesh PointsText;
	public TextMesh TotalPoints;
	private bool oneTimeAd=true;
	private bool oneLevelFailed=false;
	
	void Awake()
	{
		// Any DinoId other than 1, 2 or 3 leaves all three dinosaurs as they were set in the
		// scene.
		if(StaticVariables.DinoId == 1)
		{
			Dino1.SetActive(true);
			Dino2.SetActive(false);
			Dino3.SetActive(false);
		}
		if(StaticVariables.DinoId == 2)
		{
			Dino1.SetActive(false);
			Dino2.SetActive(true);
			Dino3.SetActive(false);
		}
		if(StaticVariables.DinoId == 3)
		{
			Dino1.SetActive(false);
			Dino2.SetActive(false);
			Dino3.SetActive(true);
		}
	}
	// Use this for initialization
	void Start ()
	{
		AdNetwork.stopAdMob();
		AdNetwork.LoadInterstitail();
		StaticVariables.reset();
		mAudioScript=GameObject.Find("HudCamera").GetComponent<AudioScript>();
		mAudioScript.playMusic(-1);
		
		int SelectedLevel = PlayerPrefs.GetInt("SelectedLevel");
		// A SelectedLevel outside 1 to 10 leaves Points and targetTime at 0, so outside free mode
		// the first Update fails the level at once.
		switch(SelectedLevel)
		{
		case 1: Points = 200;
			targetTime = 300;
			break;
		case 2: Points = 300;
			targetTime = 300;
			break;
		case 3: Points = 400;
			targetTime = 300;
			break;
		case 4: Points = 500;
			targetTime = 400;
			break;
		case 5: Points = 650;
			targetTime = 400;
			break;
		case 6: Points = 750;
			targetTime = 500;
			break;
		case 7: Points = 850;
			targetTime = 500;
			break;
		case 8: Points = 1000;
			targetTime = 600;
			break;
		case 9: Points = 1200;
			targetTime = 600;
			break;
		case 10: Points = 1500;
			targetTime = 650;
			break;
		}
		PointsText.text="Get " + Points.ToString()+ " Points";
		TotalPoints.text = "/" + Points.ToString();
	}
	// Update is called once per frame
	void Update () 
	{
		// The player is found by tag every frame, so whichever dinosaur is active is the one used.
		Player = GameObject.FindGameObjectWithTag("Player");
		// Any open panel hides the in-game buttons and bars and clears GameExit; once every panel
		// is closed, the else branch shows them again and sets GameExit.
		if (ObjSuccess.activeInHierarchy || PauseScreen.activeInHierarchy || ObjFail.activeInHierarchy || Objective.activeInHierarchy)
		{
			StaticVariables.GameExit=false;
			Buttons.SetActive (false);
			Bars.SetActive (false);
		}
		else if (!ObjSuccess.activeInHierarchy || !PauseScreen.activeInHierarchy || !ObjFail.activeInHierarchy || !Objective.activeInHierarchy)
		{
			StaticVariables.GameExit=true;
			Buttons.SetActive (true);
			Bars.SetActive (true);
		}
		ScoreText.text = StaticVariables.mScore.ToString();
		// The timer runs only while all four panels are closed, so the objective and pause screens
		// freeze it.
		if(!PauseScreen.activeInHierarchy && !Objective.activeInHierarchy && !ObjSuccess.activeInHierarchy && !ObjFail.activeInHierarchy)
		{
			targetTime -= Time.deltaTime;
		}
		if(targetTime <=0)
			targetTime = 0;
		
		TimeText.text = ToHourseMinutesSeconds (targetTime);
		if(!StaticVariables.FreeMode)
		{
			// A win needs the score to reach Points with time still left. This branch runs on
			// every frame after that, but the success panel is scheduled only once, 2 seconds
			// later.
			if (Points <= StaticVariables.mScore && targetTime>0) 
			{
				StaticVariables.GameExit=false;
				Player.animation.Play("idle");
				Buttons.SetActive (false);
				// Unlocks the next level only if it is at most MaxLevels and above the stored value.
				// Replaying an earlier level never lowers UnlockedLevels.
				int nextLevel = PlayerPrefs.GetInt("SelectedLevel")+1;
				int unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
				if(nextLevel <= StaticVariables.MaxLevels && unlockedLevels<nextLevel)
				{
					PlayerPrefs.SetInt("UnlockedLevels",nextLevel);
				}
				if (oneTimeAd)
				{
					oneTimeAd = false;
					Invoke("WinAnimPlay",2);
				}
				
				
				
			} 
			else if (targetTime <= 0) 
			{
				StaticVariables.GameExit=false;
				Player.animation.Play("idle");
				// The fail panel and its ads fire only on the first frame the timer reads zero.
				if(!oneLevelFailed)
				{
					oneLevelFailed = true;
					
					ObjFail.SetActive (true);
					AdNetwork.showAdMobInterstitial();
					AdNetwork.showAdMob();
				}
			}
		}
		else
		{
			// Free mode hides the score and objective and never ends the level, though the timer
			// text still counts down.
			Bars.SetActive(false);
			Score.SetActive(false);
			Objective.SetActive (false);
		}
	}
	
	void WinAnimPlay()
	{
		ObjSuccess.SetActive (true);
		AdNetwork.showAdMobInterstitial();
		AdNetwork.showAdMob();
	}	
	/// <summary>
	/// Splits seconds into two-digit minutes and seconds, e.g. 125.7 gives 2 minutes and 5.7
	/// seconds, shown as "02:05".
	/// </summary>
	private string ToHourseMinutesSeconds(float seconds)
	{
		float secs = seconds % 60;
		int wholemins = (int)seconds / 60;
		
		return (ToDualDigit(wholemins) + ":" + ToDualDigit((int)secs));
	}
	/// <summary>
	/// Drops the seconds part when it is zero: 120 gives "02Minutes" and 125 gives "02Min, 05Sec".
	/// </summary>
	private string ToMinutesSeconds(float seconds)
	{
		float secs = seconds % 60;
		int wholemins = (int)seconds / 60;
		
		if(!ToDualDigit((int)secs).Equals("00"))
		{return(ToDualDigit(wholemins)+"Min, "+	ToDualDigit((int)secs)+"Sec");}else{
			return(ToDualDigit(wholemins)+"Minutes");
		}
	}
	/// <summary>
	/// Pads only values below 10, so 7 becomes "07" while 125 stays "125".
	/// </summary>
	private string ToDualDigit(int value)
	{
		if(value<10)
		{return("0"+value);}else{
			return(string.Empty+value);
		}
	}	

}
