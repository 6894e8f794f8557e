using System;
using UnityEngine;

/// <summary>
/// Touch button. Raises TouchDown_Click_Event when pressed and TouchUp_Click_Event when released,
/// with its own gameObject. Unity sends the mouse messages only while the object is active and its
/// collider enabled.
/// </summary>
public class DialogButton : MonoBehaviour
{
    public event Action<GameObject> TouchDown_Click_Event;
    public event Action<GameObject> TouchUp_Click_Event;

    private void OnMouseDown()
    {
        if (this.TouchDown_Click_Event != null)
        {
            this.TouchDown_Click_Event(this.gameObject);
        }
    }

    private void OnMouseUp()
    {
        if (this.TouchUp_Click_Event != null)
        {
            this.TouchUp_Click_Event(this.gameObject);
        }
    }
}
