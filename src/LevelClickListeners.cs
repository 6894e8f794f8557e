/*
 * Level selection screen. Start calls the two AdNetwork show methods and makes sure the saved
 * UnlockedLevels count is at least 1. It then uses that count to hide dark overlays and to enable
 * colliders only on unlocked buttons. Each LevelN button plays the click sound on touch-down; on
 * touch-up it re-checks UnlockedLevels, stores N as SelectedLevel and loads the single scene
 * "Level1". The chosen level number therefore travels through PlayerPrefs rather than through the
 * scene name. Back and Escape return to ModeSelection.
 */
using System;
using UnityEngine;

public class LevelClickListeners : MonoBehaviour
{
    /// <summary>
    /// Level1 to Level10 and Back must each carry a DialogButton, because Start subscribes to all
    /// eleven unconditionally.
    /// </summary>
    public GameObject Level1;
    public GameObject Level2;
    public GameObject Level3;
    public GameObject Level4;
    public GameObject Level5;
    public GameObject Level6;
    public GameObject Back;
    public GameObject Level7;
    public GameObject Level8;
    public GameObject Level9;
    public GameObject Level10;
    private AudioScript mAudioScript;

    /// <summary>
    /// Order matters here: the UnlockedLevels fallback must run before both loops, which read the
    /// count, and mAudioScript must be set before any touch-down handler can fire.
    /// </summary>
    private void Start()
    {
        // Time.timeScale persists across scene loads, so this resets it in case a level was left
        // slowed or stopped.
        Time.timeScale = 1f;
        AdNetwork.showChartboost();
        AdNetwork.showAdMob();
        // GetInt returns 0 for a key that was never saved, so a first run takes the branch below
        // and stores 1, unlocking only the first level.
        int unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
        if (unlockedLevels == 0)
        {
            unlockedLevels = 1;
            // Saving the fallback means the touch-up checks later read at least 1 instead of 0.
            PlayerPrefs.SetInt("UnlockedLevels", unlockedLevels);
        }
        GameObject darkButtons = GameObject.Find("DarkButtons");
        // Hides the dark overlay for each unlocked level. For example, unlockedLevels 3 hides
        // children 0 to 2. GetChild throws if DarkButtons has fewer than unlockedLevels children.
        for (int index = 0; index < unlockedLevels; ++index)
        {
            GameObject button = darkButtons.transform.GetChild(index).gameObject;
            if (index < unlockedLevels)
            {
                button.SetActive(false);
            }
        }
        // Both loops map levels to children by position, so the children under DarkButtons and
        // BrightButtons must be ordered level 1 first.
        GameObject brightButtons = GameObject.Find("BrightButtons");
        // BrightButtons needs at least StaticVariables.MaxLevels children. Colliders stay on only
        // for unlocked levels, so with unlockedLevels 3 only indices 0 to 2 respond to taps.
        for (int index = 0; index < StaticVariables.MaxLevels; ++index)
        {
            GameObject button = brightButtons.transform.GetChild(index).gameObject;
            if (index < unlockedLevels)
            {
                // Every bright button needs a BoxCollider, since GetComponent here is used without
                // a null check.
                button.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                button.GetComponent<BoxCollider>().enabled = false;
            }
        }
        // Every touch-down handler plays the click sound through this reference, so HudCamera with
        // an AudioScript must exist in this scene.
        this.mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();
        this.Level1.GetComponent<DialogButton>().TouchDown_Click_Event += new Action<GameObject>(this.Level1ClickListener);
        this.Level1.GetComponent<DialogButton>().TouchUp_Click_Event += new Action<GameObject>(this.Level1UpClickListener);
        this.Level2.GetComponent<DialogButton>().TouchDown_Click_Event += new Action<GameObject>(this.Level2ClickListener);
        this.Level2.GetComponent<DialogButton>().TouchUp_Click_Event += new Action<GameObject>(this.Level2UpClickListener);
        this.Level3.GetComponent<DialogButton>().TouchDown_Click_Event += new Action<GameObject>(this.Level3ClickListener);
        this.Level3.GetComponent<DialogButton>().TouchUp_Click_Event += new Action<GameObject>(this.Level3UpClickListener);
        this.Level4.GetComponent<DialogButton>().TouchDown_Click_Event += new Action<GameObject>(this.Level4ClickListener);
        this.Level4.GetComponent<DialogButton>().TouchUp_Click_Event += new Action<GameObject>(this.Level4UpClickListener);
        this.Level5.GetComponent<DialogButton>().TouchDown_Click_Event += new Action<GameObject>(this.Level5ClickListener);
        this.Level5.GetComponent<DialogButton>().TouchUp_Click_Event += new Action<GameObject>(this.Level5UpClickListener);
        this.Level6.GetComponent<DialogButton>().TouchDown_Click_Event += new Action<GameObject>(this.Level6ClickListener);
        this.Level6.GetComponent<DialogButton>().TouchUp_Click_Event += new Action<GameObject>(this.Level6UpClickListener);
        this.Level7.GetComponent<DialogButton>().TouchDown_Click_Event += new Action<GameObject>(this.Level7ClickListener);
        this.Level7.GetComponent<DialogButton>().TouchUp_Click_Event += new Action<GameObject>(this.Level7UpClickListener);
        this.Level8.GetComponent<DialogButton>().TouchDown_Click_Event += new Action<GameObject>(this.Level8ClickListener);
        this.Level8.GetComponent<DialogButton>().TouchUp_Click_Event += new Action<GameObject>(this.Level8UpClickListener);
        this.Level9.GetComponent<DialogButton>().TouchDown_Click_Event += new Action<GameObject>(this.Level9ClickListener);
        this.Level9.GetComponent<DialogButton>().TouchUp_Click_Event += new Action<GameObject>(this.Level9UpClickListener);
        this.Level10.GetComponent<DialogButton>().TouchDown_Click_Event += new Action<GameObject>(this.Level10ClickListener);
        this.Level10.GetComponent<DialogButton>().TouchUp_Click_Event += new Action<GameObject>(this.Level10UpClickListener);
        this.Back.GetComponent<DialogButton>().TouchDown_Click_Event += new Action<GameObject>(this.BackClickListener);
        this.Back.GetComponent<DialogButton>().TouchUp_Click_Event += new Action<GameObject>(this.BackUpClickListener);
        this.mAudioScript.playMusic(-1);
    }

    private void Update()
    {
        // Escape matches Back's touch-up, but goes to ModeSelection without the click sound.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("ModeSelection");
        }
    }

    private void AddClickListerToButton(GameObject button)
    {
        int unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
    }

    private void Level1ClickListener(GameObject sender)
    {
        // Only level 1 also saves currentLevel on touch-down; the other touch-down handlers only
        // play the sound.
        PlayerPrefs.SetInt("currentLevel", 1);
        this.mAudioScript.playButtonClickSound();
    }

    private void Level1UpClickListener(GameObject sender)
    {
        // Re-reads the saved count instead of relying on collider state, so a tap opens a level
        // only when UnlockedLevels is at least its number; level 1 always passes once Start has
        // stored 1.
        int unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
        if (unlockedLevels < 1)
        {
            return;
        }
        // All ten touch-up handlers load the same scene and differ only in the SelectedLevel value
        // they store; for example, tapping level 4 with UnlockedLevels 5 stores 4 and loads
        // Level1.
        PlayerPrefs.SetInt("SelectedLevel", 1);
        Application.LoadLevel("Level1");
    }

    private void Level2ClickListener(GameObject sender)
    {
        this.mAudioScript.playButtonClickSound();
    }

    private void Level2UpClickListener(GameObject sender)
    {
        int unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
        // With UnlockedLevels at 1 this returns early and nothing loads; at 2 or more it stores 2.
        if (unlockedLevels < 2)
        {
            return;
        }
        PlayerPrefs.SetInt("SelectedLevel", 2);
        Application.LoadLevel("Level1");
    }

    private void Level3ClickListener(GameObject sender)
    {
        this.mAudioScript.playButtonClickSound();
    }

    private void Level3UpClickListener(GameObject sender)
    {
        int unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
        if (unlockedLevels < 3)
        {
            return;
        }
        PlayerPrefs.SetInt("SelectedLevel", 3);
        Application.LoadLevel("Level1");
    }

    private void Level4ClickListener(GameObject sender)
    {
        this.mAudioScript.playButtonClickSound();
    }

    private void Level4UpClickListener(GameObject sender)
    {
        int unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
        if (unlockedLevels < 4)
        {
            return;
        }
        PlayerPrefs.SetInt("SelectedLevel", 4);
        Application.LoadLevel("Level1");
    }

    private void Level5ClickListener(GameObject sender)
    {
        this.mAudioScript.playButtonClickSound();
    }

    private void Level5UpClickListener(GameObject sender)
    {
        int unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
        if (unlockedLevels < 5)
        {
            return;
        }
        PlayerPrefs.SetInt("SelectedLevel", 5);
        Application.LoadLevel("Level1");
    }

    private void Level6ClickListener(GameObject sender)
    {
        this.mAudioScript.playButtonClickSound();
    }

    private void Level6UpClickListener(GameObject sender)
    {
        int unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
        if (unlockedLevels < 6)
        {
            return;
        }
        PlayerPrefs.SetInt("SelectedLevel", 6);
        Application.LoadLevel("Level1");
    }

    private void Level7ClickListener(GameObject sender)
    {
        this.mAudioScript.playButtonClickSound();
    }

    private void Level7UpClickListener(GameObject sender)
    {
        int unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
        if (unlockedLevels < 7)
        {
            return;
        }
        PlayerPrefs.SetInt("SelectedLevel", 7);
        Application.LoadLevel("Level1");
    }

    private void Level8ClickListener(GameObject sender)
    {
        this.mAudioScript.playButtonClickSound();
    }

    private void Level8UpClickListener(GameObject sender)
    {
        int unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
        if (unlockedLevels < 8)
        {
            return;
        }
        PlayerPrefs.SetInt("SelectedLevel", 8);
        Application.LoadLevel("Level1");
    }

    private void Level9ClickListener(GameObject sender)
    {
        this.mAudioScript.playButtonClickSound();
    }

    private void Level9UpClickListener(GameObject sender)
    {
        int unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
        if (unlockedLevels < 9)
        {
            return;
        }
        PlayerPrefs.SetInt("SelectedLevel", 9);
        Application.LoadLevel("Level1");
    }

    private void Level10ClickListener(GameObject sender)
    {
        this.mAudioScript.playButtonClickSound();
    }

    private void Level10UpClickListener(GameObject sender)
    {
        // Passes only once all ten levels are unlocked.
        int unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
        if (unlockedLevels < 10)
        {
            return;
        }
        PlayerPrefs.SetInt("SelectedLevel", 10);
        Application.LoadLevel("Level1");
    }

    private void BackClickListener(GameObject sender)
    {
        this.mAudioScript.playButtonClickSound();
    }

    private void BackUpClickListener(GameObject sender)
    {
        // Mirrors the Escape handling in Update, after the click sound has played on touch-down.
        Application.LoadLevel("ModeSelection");
    }
}
