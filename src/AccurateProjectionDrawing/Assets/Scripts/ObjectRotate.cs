/*
 * Rotates the object while the mouse drags it, but only when the pointer is in the central part of
 * the screen, and notifies InGameManager on the first effective drag so its text switches to
 * perspective.
 */
using UnityEngine;

public class ObjectRotate : MonoBehaviour {
    private float rotateSpeed = 100.0f;
    /// <summary>
    /// Margin on each side: on a 1000×800 screen, drags count only for x between 200 and 800 and y
    /// between 160 and 640.
    /// </summary>
    private float deadZonePercentage = 0.2f;

    public bool hasRotated;

    void OnMouseDrag () {

        // Se o mouse estiver fora da área central da tela, não roda
        if(Input.mousePosition.x < deadZonePercentage * Screen.width ||
            Input.mousePosition.x > Screen.width * (1.0f - deadZonePercentage) ||
            Input.mousePosition.y < deadZonePercentage * Screen.height ||
            Input.mousePosition.y > Screen.height * (1.0f - deadZonePercentage)) {
            return;
        }

        if(hasRotated == false) {
            GameObject.Find("Scripts").GetComponent<InGameManager>().BotPersp();
            hasRotated = true;
        }

            float x = Input.GetAxis("Mouse X") * rotateSpeed * Mathf.Deg2Rad;
            float y = Input.GetAxis("Mouse Y") * rotateSpeed * Mathf.Deg2Rad;

            transform.Rotate(Vector3.up, -x);
            transform.Rotate(Vector3.right, y);


    }
}
