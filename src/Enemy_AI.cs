using UnityEngine;

/// <summary>
/// The computer player of the colour on the same GameObject.
/// </summary>
public class Enemy_AI : MonoBehaviour
{
    public void MovePiece()
    {
        foreach (var item in GetComponent<Color_Manager_Script>().meriGotiya)
        {
            if (item.GetComponent<Goti_Status>().canBePlayed)
            {
                item.GetComponent<Goti_Status>().PerformMovement();
                return;
            }
        }
    }
}
