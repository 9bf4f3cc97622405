/*
 * Rotates this object by the first touch's drag movement each frame and writes its current local
 * Euler angles to a UI Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomRotation : MonoBehaviour
{
    public float sensitivityX = 35F;
    public float sensitivityY = 35F;

    public bool invertX;
    public bool invertY;


    public Text Txt;


    void Start()
    {

    }

    void Update()
    {
        if (Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Moved)
        {
            Vector2 touchDeltaPosition = Input.touches[0].deltaPosition;

            // Horizontal drag turns the object about Y and vertical drag turns it about Z, both
            // negated unless inverted. For example, 10 px × 35 × 0.02 s gives 7°, applied as −7°.
            float horizontalRotation = touchDeltaPosition.x * sensitivityX * Time.deltaTime;
            horizontalRotation = (invertX) ? horizontalRotation : horizontalRotation * -1;

            float verticalRotation = touchDeltaPosition.y * sensitivityY * Time.deltaTime;
            verticalRotation = (invertY) ? verticalRotation : verticalRotation * -1;

            transform.localEulerAngles += new Vector3(0, horizontalRotation, verticalRotation);


        }
        Txt.text = string.Empty + transform.localEulerAngles;
    }
}
