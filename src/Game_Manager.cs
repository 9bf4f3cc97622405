using UnityEngine;

/// <summary>
/// Persistent game settings chosen in the menu: players, their numbers, arena and timer flags.
/// </summary>
public class Game_Manager : MonoBehaviour
{
    public static Game_Manager _gminstance;

    public int arenaIndex;
    public int noOfPlayers = 1;

    public int GreenPlayerNo;
    public int BluePlayerNo;
    public int YellowPlayerNo;
    public int RedPlayerNo;

    public bool TimerBool;
    public bool DiceBlock;
    public bool ReplayDiceBool;

    private void Awake()
    {
        _gminstance = this;
    }

    public int GetPlayers()
    {
        return noOfPlayers;
    }
}
