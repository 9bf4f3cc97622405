using UnityEngine;

/// <summary>
/// One token ("goti") of a colour: at home, on its colour's myPath, or won at the path's end.
/// </summary>
public class Goti_Status : MonoBehaviour
{
    public enum typeOfState { home, onPath, won }

    public typeOfState myState = typeOfState.home;
    public int pathIndex;
    public bool canBePlayed = false;

    public Color_Manager_Script cm;
    public GameObject indicator;

    /// <summary>
    /// A token at home moves out only on a 6; one on the path moves when the roll does not pass
    /// the path's end.
    /// </summary>
    public void SelectIndication(int roll)
    {
        if (myState == typeOfState.home)
        {
            canBePlayed = roll == 6;
        }
        else
        {
            canBePlayed = myState == typeOfState.onPath && pathIndex + roll < cm.myPath.Length;
        }
    }

    public void ShowICanPlay()
    {
        indicator.SetActive(true);
    }

    public void StopShowing()
    {
        canBePlayed = false;
        indicator.SetActive(false);
    }

    /// <summary>
    /// Moves this token by the colour's roll and hands the turn on; a token that cannot be played
    /// does nothing.
    /// </summary>
    public void PerformMovement()
    {
        if (!canBePlayed)
        {
            return;
        }
        pathIndex = myState == typeOfState.home ? 0 : pathIndex + cm.diceInput;
        transform.position = cm.myPath[pathIndex].position;
        myState = pathIndex == cm.myPath.Length - 1 ? typeOfState.won : typeOfState.onPath;

        cm.CalculatePlayables();
        cm.StopShowingAll();
        cm.rm.gameObject.SetActive(false);
        cm.tm.PerformNextTurn();
    }
}
