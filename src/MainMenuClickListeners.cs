/*
 * Runs the main menu. On Android it first sets up a native exit dialog through a Java class. It
 * then wires the sound, play and rate buttons, starts the music and shows a full-screen ad once
 * the ad service is ready. Each button plays the click sound on touch-down and acts on touch-up,
 * and the camera orbits a pivot every frame.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;

public class MainMenuClickListeners : MonoBehaviour {

	public GameObject Sound;
	public GameObject Play;
	public GameObject RateUs;
	public GameObject MainCamera;
	public GameObject Pivot;
	private AudioScript mAudioScript;
	private AndroidJavaClass exitClass;
	private AndroidJavaObject exitClassObject;
	private float rotationsPerMinute= 10F;

	void Start()
	{	
		// Only Android builds the exit dialog; on other platforms the two Java fields stay null.
		if (Application.platform == RuntimePlatform.Android) {
			exitClass = new AndroidJavaClass ("com.unity.exitdialog.MainActivity");
			exitClassObject = exitClass.CallStatic<AndroidJavaObject> ("instance");
			exitClassObject.Call ("CreateExitDialog");				
		}
		Sound.GetComponent<DialogButton> ().TouchDown_Click_Event += new System.Action<GameObject> (SoundClickListener);
		Play.GetComponent<DialogButton> ().TouchDown_Click_Event += new System.Action<GameObject> (PlayClickListener);
		Play.GetComponent<DialogButton> ().TouchUp_Click_Event += new System.Action<GameObject> (PlayUpClickListener);
		RateUs.GetComponent<DialogButton> ().TouchDown_Click_Event += new System.Action<GameObject> (RateUsClickListener);
		RateUs.GetComponent<DialogButton> ().TouchUp_Click_Event += new System.Action<GameObject> (RateUsUpClickListener);
		mAudioScript=GameObject.Find("HudCamera").GetComponent<AudioScript>();
		mAudioScript.playMusic(-1);
		// The setting lives in StaticVariables and outlives scene loads, so the icon reflects the
		// last toggle made in any earlier visit.
		if(StaticVariables.soundsEnabled)
		{
			Sound.GetComponent<SpriteRenderer>().sprite=Resources.Load("Sound", typeof(Sprite)) as Sprite;
		}
		else
		{
			Sound.GetComponent<SpriteRenderer>().sprite=Resources.Load("Mute", typeof(Sprite)) as Sprite;
		}
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID_MENU", false);
		StartCoroutine(ShowAdWhenReady());
	}

	/// <summary>
	/// Polls once per frame until an ad is ready, then shows it once; there is no timeout, and
	/// polling ends only when the ad shows or the scene unloads.
	/// </summary>
	private IEnumerator  ShowAdWhenReady()
	{
		while (!Advertisement.isReady()){
			yield return null;
		}		
		Advertisement.Show();
	}
	private void RateUsClickListener(GameObject sender)
	{
		mAudioScript.playButtonClickSound();
	}
	
	private void RateUsUpClickListener(GameObject sender)
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.dinogame");
	}
	
	/// <summary>
	/// Flips the shared flag, then swaps the icon and passes -1 or -2 to playMusic to match the new
	/// state.
	/// </summary>
	private void SoundClickListener(GameObject sender)
	{
		StaticVariables.soundsEnabled = !StaticVariables.soundsEnabled;
		if(StaticVariables.soundsEnabled)
		{
			Sound.GetComponent<SpriteRenderer>().sprite=Resources.Load("Sound", typeof(Sprite)) as Sprite;
			mAudioScript.playMusic(-1);
		}
		else
		{
			Sound.GetComponent<SpriteRenderer>().sprite=Resources.Load("Mute", typeof(Sprite)) as Sprite;	
			mAudioScript.playMusic(-2);
		}
	}
	
	private void PlayClickListener(GameObject sender)
	{
		mAudioScript.playButtonClickSound();
	}
	private void PlayUpClickListener(GameObject sender)
	{		
		Application.LoadLevel("DinoSelection");
	}

	/// <summary>
	/// Orbits about the vertical axis through Pivot at 20 degrees per second, so one full turn
	/// takes 18 seconds at any frame rate.
	/// </summary>
	void Update () {
		MainCamera.transform.RotateAround(Pivot.transform.position,Vector3.up*0.8f,20 * Time.deltaTime);

		}
}
