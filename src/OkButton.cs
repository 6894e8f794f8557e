/*
 * Closes the objective panel: touch-down plays the click sound and touch-up hides Objective, which
 * lets MainScript's level timer run.
 */
using UnityEngine;

public class OkButton : MonoBehaviour {

	public GameObject OKbutton;
	public GameObject Objective;
	private AudioScript mAudioScript;

	void Start()
	{
		mAudioScript=GameObject.Find("HudCamera").GetComponent<AudioScript>();
		// If no button is assigned, no listeners are attached.
		if (OKbutton != null)
		{
			OKbutton.GetComponent<DialogButton> ().TouchDown_Click_Event += new  System.Action<GameObject>(OKbuttonClickListener);
			OKbutton.GetComponent<DialogButton> ().TouchUp_Click_Event += new System.Action<GameObject>(OKbuttonUpClickListener); 
		}
	}
	private void OKbuttonClickListener(GameObject sender)
	{		
		mAudioScript.playButtonClickSound();
	}
	
	private void OKbuttonUpClickListener(GameObject sender)
	{		
		Objective.SetActive (false);
	}
}
