/*
 * Shows only the character chosen on the selection screen. In Awake it activates the one of Dino1
 * to Dino3 that matches StaticVariables.DinoId and deactivates the other two. Any id outside 1 to
 * 3 leaves all three as they were placed in the scene.
 */
using UnityEngine;

public class FreeModeDinos : MonoBehaviour
{
    public GameObject Dino1;
    public GameObject Dino2;
    public GameObject Dino3;

    private void Awake()
    {
        if (StaticVariables.DinoId == 1)
        {
            this.Dino1.SetActive(true);
            this.Dino2.SetActive(false);
            this.Dino3.SetActive(false);
        }
        if (StaticVariables.DinoId == 2)
        {
            this.Dino1.SetActive(false);
            this.Dino2.SetActive(true);
            this.Dino3.SetActive(false);
        }
        if (StaticVariables.DinoId == 3)
        {
            this.Dino1.SetActive(false);
            this.Dino2.SetActive(false);
            this.Dino3.SetActive(true);
        }
    }
}
