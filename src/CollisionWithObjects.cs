/*
 * Awards points once per scene object when the player runs into it. OnCollisionEnter compares this
 * object's own tag against a fixed list of tags. On a match it plays a sound through the
 * AudioScript found on HudCamera in Start, adds that tag's points to the shared
 * StaticVariables.mScore, and shows a label in the Score TextMesh. It then schedules TextVanish to
 * clear the label a second later. Retagging the object to "untagged" right after a match is what
 * stops later contacts from scoring again.
 */
using UnityEngine;

public class CollisionWithObjects : MonoBehaviour
{
    /// <summary>
    /// TextMesh that shows the latest award, such as "Car  + 15"; TextVanish resets it to an empty
    /// string.
    /// </summary>
    public TextMesh Score;
    private AudioScript mAudioScript;

    private void Start()
    {
        // Start must have run before the first collision, since every scoring branch calls into
        // this reference; a scene without a HudCamera object carrying an AudioScript makes this
        // line throw.
        this.mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();
    }

    /// <summary>
    /// Only contacts from an object tagged "Player" count, and only this object's tag decides the
    /// award. Tag comparison is ordinal and case-sensitive, so "phonebooth", "pump" and "bus" must
    /// match those lowercase tags exactly. Example: mScore is 40 and the player hits a "Car", so
    /// sound index 3 plays, the label reads "Car  + 15", mScore becomes 55, and the label clears
    /// one second later.
    /// </summary>
    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Player")
        {
            // The blocks are separate ifs rather than else-ifs, but each one retags the object
            // before the next test runs, so at most one block fires per contact.
            if (this.gameObject.tag == "Tree")
            {
                this.mAudioScript.playMusic(1);
                // After this retag, every following if in this call and any later contact finds no
                // matching tag and awards nothing.
                this.gameObject.tag = "untagged";
                this.Score.text = "Tree  + 5";
                StaticVariables.mScore = StaticVariables.mScore + 5;
                // Invoke runs TextVanish on this component after one second of game time,
                // following Time.timeScale. Each award schedules its own clear, so if several
                // objects share one Score label and score within a second, an earlier pending
                // clear can blank the newer label.
                this.Invoke("TextVanish", 1f);
            }
            if (this.gameObject.tag == "MailBox")
            {
                this.mAudioScript.playMusic(0);
                this.gameObject.tag = "untagged";
                this.Score.text = "Mail Box  + 10";
                StaticVariables.mScore = StaticVariables.mScore + 10;
                this.Invoke("TextVanish", 1f);
            }
            if (this.gameObject.tag == "LampPost")
            {
                this.mAudioScript.playMusic(0);
                this.gameObject.tag = "untagged";
                this.Score.text = "Lamp Post  + 10";
                StaticVariables.mScore = StaticVariables.mScore + 10;
                this.Invoke("TextVanish", 1f);
            }
            if (this.gameObject.tag == "Fence")
            {
                this.mAudioScript.playMusic(1);
                this.gameObject.tag = "untagged";
                this.Score.text = "Fence  + 3";
                StaticVariables.mScore = StaticVariables.mScore + 3;
                this.Invoke("TextVanish", 1f);
            }
            if (this.gameObject.tag == "Car")
            {
                this.mAudioScript.playMusic(3);
                this.gameObject.tag = "untagged";
                this.Score.text = "Car  + 15";
                StaticVariables.mScore = StaticVariables.mScore + 15;
                this.Invoke("TextVanish", 1f);
            }
            if (this.gameObject.tag == "Barrier")
            {
                this.mAudioScript.playMusic(0);
                this.gameObject.tag = "untagged";
                this.Score.text = "Barrier  + 10";
                StaticVariables.mScore = StaticVariables.mScore + 10;
                this.Invoke("TextVanish", 1f);
            }
            if (this.gameObject.tag == "Barrel")
            {
                this.mAudioScript.playMusic(0);
                this.gameObject.tag = "untagged";
                this.Score.text = "Barrel  + 10";
                StaticVariables.mScore = StaticVariables.mScore + 10;
                this.Invoke("TextVanish", 1f);
            }
            if (this.gameObject.tag == "Container")
            {
                this.mAudioScript.playMusic(3);
                this.gameObject.tag = "untagged";
                this.Score.text = "Container  + 15";
                StaticVariables.mScore = StaticVariables.mScore + 15;
                this.Invoke("TextVanish", 1f);
            }
            if (this.gameObject.tag == "Pallet")
            {
                this.mAudioScript.playMusic(1);
                this.gameObject.tag = "untagged";
                this.Score.text = "Pallet  + 5";
                StaticVariables.mScore = StaticVariables.mScore + 5;
                this.Invoke("TextVanish", 1f);
            }
            if (this.gameObject.tag == "phonebooth")
            {
                this.mAudioScript.playMusic(0);
                this.gameObject.tag = "untagged";
                this.Score.text = "Phone Booth  + 15";
                StaticVariables.mScore = StaticVariables.mScore + 15;
                this.Invoke("TextVanish", 1f);
            }
            if (this.gameObject.tag == "SmallMailBox")
            {
                this.mAudioScript.playMusic(0);
                this.gameObject.tag = "untagged";
                // The "SmallMailBox" tag reuses the "Mail Box" wording but awards 3 points, so the
                // label alone does not tell it apart from the 10-point "MailBox" tag.
                this.Score.text = "Mail Box  + 3";
                StaticVariables.mScore = StaticVariables.mScore + 3;
                this.Invoke("TextVanish", 1f);
            }
            if (this.gameObject.tag == "SmallLamp")
            {
                this.mAudioScript.playMusic(1);
                this.gameObject.tag = "untagged";
                this.Score.text = "Lamp  + 3";
                StaticVariables.mScore = StaticVariables.mScore + 3;
                this.Invoke("TextVanish", 1f);
            }
            if (this.gameObject.tag == "pump")
            {
                this.mAudioScript.playMusic(0);
                this.gameObject.tag = "untagged";
                this.Score.text = "Pump  + 3";
                StaticVariables.mScore = StaticVariables.mScore + 3;
                this.Invoke("TextVanish", 1f);
            }
            if (this.gameObject.tag == "SignalLamp")
            {
                this.mAudioScript.playMusic(1);
                this.gameObject.tag = "untagged";
                this.Score.text = "SignalLamp  + 3";
                StaticVariables.mScore = StaticVariables.mScore + 3;
                this.Invoke("TextVanish", 1f);
            }
            if (this.gameObject.tag == "RestPlace")
            {
                this.mAudioScript.playMusic(3);
                this.gameObject.tag = "untagged";
                this.Score.text = "RestPlace  + 5";
                StaticVariables.mScore = StaticVariables.mScore + 5;
                this.Invoke("TextVanish", 1f);
            }
            if (this.gameObject.tag == "bus")
            {
                this.mAudioScript.playMusic(3);
                this.gameObject.tag = "untagged";
                this.Score.text = "Bus  + 20";
                // The "bus" tag gives the largest award in the list, 20 points.
                StaticVariables.mScore = StaticVariables.mScore + 20;
                this.Invoke("TextVanish", 1f);
            }
        }
    }

    /// <summary>
    /// Called by name through Invoke one second after each award, so renaming this method breaks
    /// the string passed to Invoke without a compile error.
    /// </summary>
    private void TextVanish()
    {
        this.Score.text = string.Empty;
    }
}
