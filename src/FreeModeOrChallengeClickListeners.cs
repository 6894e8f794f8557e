/*
 * Mode selection screen. Touch-up on FreeMode sets StaticVariables.FreeMode and loads Level1
 * directly, skipping level selection. Challenge clears that flag and opens LevelSelection instead.
 * Back, or the Escape key, returns to DinoSelection. The touch-down handlers are subscribed but
 * have empty bodies.
 */
using System;
using UnityEngine;

public class FreeModeOrChallengeClickListeners : MonoBehaviour
{
    public GameObject FreeMode;
    public GameObject Challenge;
    public GameObject Back;
    private AudioScript mAudioScript;

    private void Start()
    {
        // Time.timeScale persists across scene loads, so this restores normal speed in case a
        // previous scene left it changed.
        Time.timeScale = 1f;
        this.FreeMode.GetComponent<DialogButton>().TouchDown_Click_Event += new Action<GameObject>(this.FreeModeClickListener);
        this.FreeMode.GetComponent<DialogButton>().TouchUp_Click_Event += new Action<GameObject>(this.FreeModeUpClickListener);
        this.Challenge.GetComponent<DialogButton>().TouchDown_Click_Event += new Action<GameObject>(this.ChallengeClickListener);
        this.Challenge.GetComponent<DialogButton>().TouchUp_Click_Event += new Action<GameObject>(this.ChallengeUpClickListener);
        this.Back.GetComponent<DialogButton>().TouchDown_Click_Event += new Action<GameObject>(this.BackClickListener);
        this.Back.GetComponent<DialogButton>().TouchUp_Click_Event += new Action<GameObject>(this.BackUpClickListener);
    }

    private void FreeModeClickListener(GameObject sender)
    {
    }

    private void FreeModeUpClickListener(GameObject sender)
    {
        // StaticVariables is static, so this flag keeps its value through the scene load on the
        // next line.
        StaticVariables.FreeMode = true;
        Application.LoadLevel("Level1");
    }

    private void ChallengeClickListener(GameObject sender)
    {
    }

    private void ChallengeUpClickListener(GameObject sender)
    {
        StaticVariables.FreeMode = false;
        Application.LoadLevel("LevelSelection");
    }

    private void BackClickListener(GameObject sender)
    {
    }

    private void BackUpClickListener(GameObject sender)
    {
        Application.LoadLevel("DinoSelection");
    }

    private void Update()
    {
        // Unity reports the Android back button as KeyCode.Escape, so the hardware back key does
        // the same thing as touch-up on Back.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("DinoSelection");
        }
    }
}
