/*
 * Handles the menu buttons, each playing a click sound. Play starts an ad, shows a loading screen
 * and opens the dino selection scene after two seconds. The other two buttons open links supplied
 * by AdNetwork.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;

public class NewMainMenuScript : MonoBehaviour {
	public GameObject LoadigScreen;
	public AudioClip ButtonClickSound;
	AudioSource audio;
	// Use this for initialization
	void Start () 
	{
		AdNetwork.showAdMob();
		// Time scale persists across scene loads, so this restores normal speed if an earlier
		// scene changed it.
		Time.timeScale=1;
		audio = GetComponent<AudioSource>();
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
	}
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void PlayButton()
	{
		StartCoroutine(ShowAdWhenReady());
		audio.PlayOneShot(ButtonClickSound);
		LoadigScreen.SetActive(true);
		StartCoroutine(wait ());	
	}
	 public void RateUs()
	{
	audio.PlayOneShot(ButtonClickSound);
	 	Application.OpenURL(AdNetwork.rateUsLink());
	}
	public void MoreApps()
	{
		audio.PlayOneShot(ButtonClickSound);
		Application.OpenURL(AdNetwork.moreAppsLink());
	}
	IEnumerator wait()
	{
		yield return new WaitForSeconds(2);
		Application.LoadLevel("DinoSelection");  

	}
	/// <summary>
	/// The coroutine runs on this object, so it stops polling if the scene changes before the ad is
	/// ready.
	/// </summary>
	private IEnumerator  ShowAdWhenReady()
	{
		while (!Advertisement.isReady()){
			yield return null;
		}		
		Advertisement.Show();
	}
}
