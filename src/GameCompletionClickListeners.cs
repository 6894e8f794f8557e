/*
 * Completion screen. Touch-down on NextButton plays the click sound, and touch-up returns to
 * LevelSelection. The null check lets this component sit in a scene that has no NextButton; there
 * it only looks up the audio reference.
 */
using System;
using UnityEngine;

public class GameCompletionClickListeners : MonoBehaviour
{
    public GameObject NextButton;
    private AudioScript mAudioScript;

    private void Start()
    {
        this.mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();
        if (this.NextButton != null)
        {
            this.NextButton.GetComponent<DialogButton>().TouchDown_Click_Event += new Action<GameObject>(this.NextButtonClickListener);
            this.NextButton.GetComponent<DialogButton>().TouchUp_Click_Event += new Action<GameObject>(this.NextButtonUpClickListener);
        }
    }

    private void NextButtonClickListener(GameObject sender)
    {
        this.mAudioScript.playButtonClickSound();
    }

    private void NextButtonUpClickListener(GameObject sender)
    {
        Application.LoadLevel("LevelSelection");
    }
}
