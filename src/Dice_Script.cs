using UnityEngine;

/// <summary>
/// A colour's die: a tap on its Button (or the turn manager, for a computer) rolls it.
/// </summary>
public class Dice_Script : MonoBehaviour
{
    public Color_Manager_Script cm;
    public int dInp;

    public void RollTheDice()
    {
        gameObject.SetActive(false);
        dInp = Random.Range(1, 7);
        cm.StopTheDice();
    }
}
