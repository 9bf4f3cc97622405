using UnityEngine;

/// <summary>
/// Switched on while a human chooses a token: a tap on a token that can be played moves it.
/// </summary>
public class Raycast_Manager : MonoBehaviour
{
    public Camera cam;

    private void Update()
    {
        if (Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Began)
        {
            RaycastHit hit;
            if (Physics.Raycast(cam.ScreenPointToRay(Input.touches[0].position), out hit))
            {
                Goti_Status goti = hit.collider.GetComponent<Goti_Status>();
                if (goti != null && goti.canBePlayed)
                {
                    goti.PerformMovement();
                }
            }
        }
    }
}
