/*
 * Drives the character selection screen. Start wires touch-down on Back, Select, Forward and
 * Backward to a click sound, and touch-up to each button's action. Forward and Backward step the
 * shared StaticVariables.DinoId, and Update eases MainCamera toward the CarFocusCube entry for the
 * current id. Update also hides whichever arrow would take the id outside 1 to 3. Select moves on
 * to ModeSelection and leaves DinoId set for later scenes to read.
 */
using System;
using UnityEngine;

public class DinoSelection : MonoBehaviour
{
    public GameObject Back;
    public GameObject Select;
    public GameObject Forward;
    public GameObject Backward;
    private AudioScript mAudioScript;
    /// <summary>
    /// Indexed by DinoId - 1, so it needs at least three entries, one for each id from 1 to 3.
    /// </summary>
    public GameObject[] CarFocusCube;
    private AudioSource audio;

    private void Start()
    {
        this.Back.GetComponent<DialogButton>().TouchDown_Click_Event += new Action<GameObject>(this.BackClickListener);
        this.Back.GetComponent<DialogButton>().TouchUp_Click_Event += new Action<GameObject>(this.BackUpClickListener);
        this.Select.GetComponent<DialogButton>().TouchDown_Click_Event += new Action<GameObject>(this.SelectClickListener);
        this.Select.GetComponent<DialogButton>().TouchUp_Click_Event += new Action<GameObject>(this.SelectUpClickListener);
        this.Forward.GetComponent<DialogButton>().TouchDown_Click_Event += new Action<GameObject>(this.ForwardClickListener);
        this.Forward.GetComponent<DialogButton>().TouchUp_Click_Event += new Action<GameObject>(this.ForwardUpClickListener);
        this.Backward.GetComponent<DialogButton>().TouchDown_Click_Event += new Action<GameObject>(this.BackwardClickListener);
        this.Backward.GetComponent<DialogButton>().TouchUp_Click_Event += new Action<GameObject>(this.BackwardUpClickListener);
        this.mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();
        this.mAudioScript.playMusic(-1);
    }

    private void BackClickListener(GameObject sender)
    {
        this.mAudioScript.playButtonClickSound();
    }

    private void BackUpClickListener(GameObject sender)
    {
        Application.LoadLevel("MainMenuScene");
    }

    private void SelectClickListener(GameObject sender)
    {
        this.mAudioScript.playButtonClickSound();
    }

    private void SelectUpClickListener(GameObject sender)
    {
        // DinoId is static, so the choice made on this screen survives this scene load.
        Application.LoadLevel("ModeSelection");
    }

    private void ForwardClickListener(GameObject sender)
    {
        this.mAudioScript.playButtonClickSound();
    }

    private void ForwardUpClickListener(GameObject sender)
    {
        // There is no bound check here; the id stays within 1 to 3 only because Update deactivates
        // Forward once DinoId reaches 3.
        StaticVariables.DinoId++;
    }

    private void BackwardClickListener(GameObject sender)
    {
        this.mAudioScript.playButtonClickSound();
    }

    private void BackwardUpClickListener(GameObject sender)
    {
        StaticVariables.DinoId--;
    }

    private void Update()
    {
        // DinoId must be at least 1 before the first frame, or the index becomes negative. Lerp
        // with Time.deltaTime moves the camera that fraction of the remaining gap each frame,
        // about 1/60 of it at 60 frames per second, so it slows as it nears the target. Rotation,
        // by contrast, snaps at once.
        GameObject.Find("MainCamera").transform.position = Vector3.Lerp(GameObject.Find("MainCamera").transform.position, this.CarFocusCube[StaticVariables.DinoId - 1].transform.position, Time.deltaTime);
        GameObject.Find("MainCamera").transform.rotation = this.CarFocusCube[StaticVariables.DinoId - 1].transform.rotation;
        // Backward is hidden at id 1 and Forward at id 3, so both arrows show only at id 2.
        if (StaticVariables.DinoId < 2)
        {
            this.Backward.SetActive(false);
        }
        else
        {
            this.Backward.SetActive(true);
        }
        if (StaticVariables.DinoId > 2)
        {
            this.Forward.SetActive(false);
        }
        else
        {
            this.Forward.SetActive(true);
        }
    }
}
