/*
 * Handles the pause panel's buttons, each playing the click sound on touch-down and acting on
 * touch-up. They return to the main menu, resume play or reload the current level. Each button is
 * optional, and an unassigned one simply gets no listeners.
 */
using UnityEngine;

public class PauseMenuButtons : MonoBehaviour {

	public GameObject MainMenuButton;
	public GameObject NotNowButton;
	public GameObject PauseObj;
	public GameObject Restart;
	public GameObject Buttons;
	private AudioScript mAudioScript;

	void Start()
	{
		mAudioScript=GameObject.Find("HudCamera").GetComponent<AudioScript>();
		if (MainMenuButton != null)
		{
			MainMenuButton.GetComponent<DialogButton> ().TouchDown_Click_Event += new  System.Action<GameObject>(MainMenuClickListener);
			MainMenuButton.GetComponent<DialogButton> ().TouchUp_Click_Event += new System.Action<GameObject>(MainMenuUpClickListener); 
		}
		if (NotNowButton != null)
		{
			NotNowButton.GetComponent<DialogButton> ().TouchDown_Click_Event += new  System.Action<GameObject>(NotNowClickListener);
			NotNowButton.GetComponent<DialogButton> ().TouchUp_Click_Event += new System.Action<GameObject>(NotNowUpClickListener); 
		}
		if (Restart != null)
		{
			Restart.GetComponent<DialogButton> ().TouchDown_Click_Event += new  System.Action<GameObject>(RestartClickListener);
			Restart.GetComponent<DialogButton> ().TouchUp_Click_Event += new System.Action<GameObject>(RestartUpClickListener); 
		}
	}
	private void MainMenuClickListener(GameObject sender)
	{		
		mAudioScript.playButtonClickSound();
	}
	
	private void MainMenuUpClickListener(GameObject sender)
	{		
		// The pause flag is static and survives the scene load, so it is cleared first; while it
		// is set, the joystick ignores input.
		StaticVariables.game_Pause = false;
		Application.LoadLevel("MainMenuScene");
	}
	
	private void NotNowClickListener(GameObject sender)
	{		
		mAudioScript.playButtonClickSound();
	}
	
	/// <summary>
	/// Resuming hides the panel and restores the in-game buttons; MainScript's Update then restarts
	/// the timer once no panel is active.
	/// </summary>
	private void NotNowUpClickListener(GameObject sender)
	{
		PauseObj.SetActive (false);
		Buttons.SetActive (true);
	}
	
	private void RestartClickListener(GameObject sender)
	{		
		mAudioScript.playButtonClickSound();
	}
	
	private void RestartUpClickListener(GameObject sender)
	{	
		// Reloads the current scene by build index, so MainScript's Start runs again and calls
		// StaticVariables.reset.
		Application.LoadLevel(Application.loadedLevel);
	}
}
