/*
 * Turns on the PlayerJoyStick component on the same object when this one starts.
 */
using UnityEngine;

public class JoyStickEnableScript : MonoBehaviour
{
    private void Start()
    {
        this.gameObject.GetComponent<PlayerJoyStick>().enabled = true;
    }

    private void Update()
    {
    }
}
