/*
 * Failure screen with two buttons, each of which plays the click sound on touch-down. On touch-up,
 * MainMenuButton clears StaticVariables.game_Pause and loads MainMenuScene. RetryButton instead
 * reloads the current scene by its build index.
 */
using System;
using UnityEngine;

public class GameFailerClickListeners : MonoBehaviour
{
    public GameObject MainMenuButton;
    public GameObject RetryButton;
    private AudioScript mAudioScript;

    private void Start()
    {
        this.mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();
        this.MainMenuButton.GetComponent<DialogButton>().TouchDown_Click_Event += new Action<GameObject>(this.MainMenuClickListener);
        this.MainMenuButton.GetComponent<DialogButton>().TouchUp_Click_Event += new Action<GameObject>(this.MainMenuUpClickListener);
        this.RetryButton.GetComponent<DialogButton>().TouchDown_Click_Event += new Action<GameObject>(this.RetryButtonClickListener);
        this.RetryButton.GetComponent<DialogButton>().TouchUp_Click_Event += new Action<GameObject>(this.RetryButtonUpClickListener);
    }

    private void MainMenuClickListener(GameObject sender)
    {
        this.mAudioScript.playButtonClickSound();
    }

    private void MainMenuUpClickListener(GameObject sender)
    {
        // game_Pause is static, so without this reset its value would carry into the menu scene.
        StaticVariables.game_Pause = false;
        Application.LoadLevel("MainMenuScene");
    }

    private void RetryButtonClickListener(GameObject sender)
    {
        this.mAudioScript.playButtonClickSound();
    }

    private void RetryButtonUpClickListener(GameObject sender)
    {
        // loadedLevel is the build index of the running scene, so retry restarts whichever level
        // failed without naming it; this path leaves game_Pause unchanged.
        Application.LoadLevel(Application.loadedLevel);
    }
}
