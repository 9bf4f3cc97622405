/*
 * Manages one color's participation, turn handling and finish ranking in a four-color board game,
 * coordinating its four Goti_Status entries with Turn_Manager and Game_Manager. Start decides from
 * the player count and this color's player number whether the color takes part, then shows or
 * hides its entries. Each turn, StopTheDice reads this color's dice value, passes it to every
 * entry, and after a short delay AfterDiceAction either hands the turn on or lets a human,
 * Enemy_AI or an automatic move play. CalculatePlayables counts the movable and finished entries,
 * and four finished entries record this color's finishing position through IWIN.
 */
using UnityEngine;
using UnityEngine.UI;

public class Color_Manager_Script : MonoBehaviour
{
    /// <summary>
    /// TurnManagerScript is used only for tutorial steps; tm drives turn changes, the replay button
    /// and the finishing order.
    /// </summary>
    public Turn_Manager TurnManagerScript;
    public bool amIPlayin = false;
    /// <summary>
    /// dc is read when myName is "Blue"; the other three are read for their matching color.
    /// </summary>
    public Dice_Script dc;
    public Dice_Script Green_dc;
    public Dice_Script Red_dc;
    public Dice_Script Yellow_dc;
    public Turn_Manager tm;

    public int diceInput;

    /// <summary>
    /// Update and StopTheDice index 0 to 3 directly, so all four slots must be filled with objects
    /// that carry a Goti_Status.
    /// </summary>
    public GameObject[] meriGotiya = new GameObject[4];

    public bool canIPlay = false;

    public Raycast_Manager rm;

    public Transform[] myPath;
    public Transform[] safePoints;

    /// <summary>
    /// Set by CalculatePlayables; a value of exactly 1 makes AfterDiceAction move the single
    /// movable entry automatically.
    /// </summary>
    public int noOfPlaying = 0;
    public bool CPU = false;
    /// <summary>
    /// Must be exactly "Green", "Blue", "Yellow" or "Red"; any other value leaves diceInput
    /// unchanged and amIPlayin at its Inspector value.
    /// </summary>
    public string myName = string.Empty;

    public int noOfGotiyaWin = 0;

    public GameObject OnWinObj;

    public bool haveWon = false;
    public bool haveLost = false;

    public AudioSource mukkeKiAwaaz;

    //Cameras
    public Camera greenLane;
    public Camera redLane;
    public Camera yellowLane;
    public Camera blueLane;
    public Camera myMainCamera;


    /// <summary>
    /// In one-player mode Green is human, Blue is CPU, and Yellow and Red sit out. With two to four
    /// players, a color plays only when its PlayerNo is nonzero. These branches only ever set
    /// amIPlayin to true, except Yellow and Red in one-player mode, so an Inspector value of true
    /// otherwise stays true.
    /// </summary>
    private void Start()
    {
        OnWinObj.SetActive(false);
        if (Game_Manager._gminstance.GetPlayers() == 1)
        {
            if (myName == "Green")
            {
                amIPlayin = true;
            }
            else if (myName == "Blue")
            {
                amIPlayin = true;
                CPU = true;
            }
            else if (myName == "Yellow")
            {
                amIPlayin = false;
            }
            if (myName == "Red")
            {
                amIPlayin = false;
            }

        }
        else if (Game_Manager._gminstance.GetPlayers() == 2)
        {
            if (myName == "Green")
            {
                if (Game_Manager._gminstance.GreenPlayerNo != 0)
                {
                    amIPlayin = true;
                }
            }
            else if (myName == "Blue")
            {
                if (Game_Manager._gminstance.BluePlayerNo != 0)
                {
                    amIPlayin = true;
                }
            }
            else if (myName == "Yellow")
            {
                if (Game_Manager._gminstance.YellowPlayerNo != 0)
                {
                    amIPlayin = true;
                }

            }
            if (myName == "Red")
            {
                if (Game_Manager._gminstance.RedPlayerNo != 0)
                {
                    amIPlayin = true;
                }
            }


        }
        else if (Game_Manager._gminstance.GetPlayers() == 3)
        {
            if (myName == "Green")
            {
                if (Game_Manager._gminstance.GreenPlayerNo != 0)
                {
                    amIPlayin = true;
                }
            }
            else if (myName == "Blue")
            {
                if (Game_Manager._gminstance.BluePlayerNo != 0)
                {
                    amIPlayin = true;
                }
            }
            else if (myName == "Yellow")
            {
                if (Game_Manager._gminstance.YellowPlayerNo != 0)
                {
                    amIPlayin = true;
                }
            }
            if (myName == "Red")
            {
                if (Game_Manager._gminstance.RedPlayerNo != 0)
                {
                    amIPlayin = true;
                }
            }

        }
        else if (Game_Manager._gminstance.GetPlayers() == 4)
        {
            if (myName == "Green")
            {
                if (Game_Manager._gminstance.GreenPlayerNo != 0)
                {
                    amIPlayin = true;
                }
            }
            else if (myName == "Blue")
            {
                if (Game_Manager._gminstance.BluePlayerNo != 0)
                {
                    amIPlayin = true;
                }
            }
            else if (myName == "Yellow")
            {
                if (Game_Manager._gminstance.YellowPlayerNo != 0)
                {
                    amIPlayin = true;
                }
            }
            if (myName == "Red")
            {
                if (Game_Manager._gminstance.RedPlayerNo != 0)
                {
                    amIPlayin = true;
                }
            }

        }


        // Non-playing colors hide their entries. The count that follows can already call IWIN if
        // all four entries start in the won state.
        foreach (var item in meriGotiya)
        {
            item.SetActive(amIPlayin);
        }
        CalculatePlayables();
    }

    /// <summary>
    /// Recomputed every frame, so AfterDiceAction reads the value from the latest frame before it
    /// runs.
    /// </summary>
    private void Update()
    {
        canIPlay = meriGotiya[0].GetComponent<Goti_Status>().canBePlayed || meriGotiya[1].GetComponent<Goti_Status>().canBePlayed || meriGotiya[2].GetComponent<Goti_Status>().canBePlayed || meriGotiya[3].GetComponent<Goti_Status>().canBePlayed;
    }

    /// <summary>
    /// Reads the roll from this color's dice and gives it to each entry. It then schedules
    /// AfterDiceAction. In one-player mode with the timer on, Green may first set ReplayDiceBool,
    /// unless DiceBlock is set, which makes that scheduled call do nothing.
    /// </summary>
    public void StopTheDice()
    {
        if (myName == "Blue")
        {
            diceInput = dc.dInp;
        }
        else if (myName == "Green")
        {
            diceInput = Green_dc.dInp;
        }
        else if (myName == "Red")
        {
            diceInput = Red_dc.dInp;
        }
        else if (myName == "Yellow")
        {
            diceInput = Yellow_dc.dInp;
        }
        for (int i = 0; i < 4; i++)
        {
            meriGotiya[i].GetComponent<Goti_Status>().SelectIndication(diceInput);
        }
        if (Game_Manager._gminstance.GetPlayers() == 1)
        {
            if (myName == "Green" && Game_Manager._gminstance.TimerBool)
            {
                if (!Game_Manager._gminstance.DiceBlock)
                {
                    Game_Manager._gminstance.ReplayDiceBool = true;
                }
                tm.GreenReplayButton.GetComponent<Button>().enabled = true;
                Debug.Log("Here STOPPED AfterDiceAction() function is stopped");
            }

        }

        // The half-second delay lets Update refresh canIPlay after SelectIndication has run on
        // every entry.
        Invoke("AfterDiceAction", 0.5f);
    }
    /// <summary>
    /// Advances the tutorial stage stored under "TutValue" and passes each new stage to
    /// GameTutFunc. For a human Blue, having no movable entry moves stage 2 to 3, and having one
    /// moves stage 2 or 3 to 4. The CPU branch does the same for Green, but only moves 3 to 4 when
    /// it has a movable entry.
    /// </summary>
    private void ForTutorial()
    {

        Debug.Log("IN THE TUTORIAL_FUNCTION " + PlayerPrefs.GetInt("TutValue") + " " + canIPlay + " myname " + myName);
        if (CPU)
        {
            if (!canIPlay)
            {
                if (myName == "Green")
                {


                    if (PlayerPrefs.GetInt("TutValue") == 2)
                    {
                        PlayerPrefs.SetInt("TutValue", 3);
                        TurnManagerScript.GameTutFunc(PlayerPrefs.GetInt("TutValue"));
                    }

                    Debug.Log("THE TUTORIAL  33333333");
                }


            }
            else
            {
                if (myName == "Green")
                {

                    if (PlayerPrefs.GetInt("TutValue") == 3)
                    {
                        PlayerPrefs.SetInt("TutValue", 4);
                        TurnManagerScript.GameTutFunc(PlayerPrefs.GetInt("TutValue"));
                    }

                    Debug.Log("THE TUTORIAL 22222222");

                }
            }
        }
        else
        {
            if (!canIPlay)
            {
                if (myName == "Blue")
                {

                    if (PlayerPrefs.GetInt("TutValue") == 2)
                    {
                        PlayerPrefs.SetInt("TutValue", 3);
                        TurnManagerScript.GameTutFunc(PlayerPrefs.GetInt("TutValue"));
                    }

                }
            }
            else
            {
                if (myName == "Blue")
                {

                    if (PlayerPrefs.GetInt("TutValue") == 2 || PlayerPrefs.GetInt("TutValue") == 3)
                    {
                        PlayerPrefs.SetInt("TutValue", 4);
                        TurnManagerScript.GameTutFunc(PlayerPrefs.GetInt("TutValue"));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stops at once if ReplayDiceBool is set, and does nothing further once this color has lost.
    /// If no entry can move, the turn passes through PerformNextTurn. Otherwise it either enables
    /// the raycaster for human input or hands the move to Enemy_AI for a CPU color, then highlights
    /// every movable entry.
    /// </summary>
    public void AfterDiceAction()
    {
        if (!Game_Manager._gminstance.ReplayDiceBool)
        {
            Debug.Log("THE CANiPlay " + canIPlay + " CPU " + CPU);
            ForTutorial();
            if (!haveLost)
            {

                if (!canIPlay)
                {
                    Debug.Log(myName + " Could't do anything");
                    tm.PerformNextTurn();
                }
                else
                {
                    Debug.Log("Waiting for " + myName + "'s turn");
                    // Recounts first so that noOfPlaying below matches the current canBePlayed
                    // flags.
                    CalculatePlayables();
                    if (!CPU)
                    {
                        rm.gameObject.SetActive(true);
                    }
                    else
                    {
                        rm.gameObject.SetActive(false);
                        GetComponent<Enemy_AI>().MovePiece();
                    }
                    if (noOfPlaying == 1)
                    {
                        Goti_Status thisGoti = new Goti_Status();
                        // Because noOfPlaying is 1, exactly one entry matches, and thisGoti ends
                        // as that entry.
                        foreach (var item in meriGotiya)
                        {
                            if (item.GetComponent<Goti_Status>().canBePlayed)
                            {
                                thisGoti = item.GetComponent<Goti_Status>();
                            }
                        }
                        thisGoti.PerformMovement();
                    }
                    foreach (var item in meriGotiya)
                    {
                        if (item.GetComponent<Goti_Status>().canBePlayed)
                        {
                            item.GetComponent<Goti_Status>().ShowICanPlay();
                        }
                    }
                }
            }
        }
    }

    public void StopShowingAll()
    {
        foreach (var item in meriGotiya)
        {
            item.GetComponent<Goti_Status>().StopShowing();
        }
    }



    /// <summary>
    /// Both counters are reset before counting, so repeated calls never accumulate; the win check
    /// runs last so it sees the fresh noOfGotiyaWin.
    /// </summary>
    public void CalculatePlayables()
    {
        noOfPlaying = 0;
        foreach (var item in meriGotiya)
        {
            if (item.GetComponent<Goti_Status>().canBePlayed)
            {
                noOfPlaying++;
            }
        }

        noOfGotiyaWin = 0;
        foreach (var item in meriGotiya)
        {
            if (item.GetComponent<Goti_Status>().myState == Goti_Status.typeOfState.won)
            {
                noOfGotiyaWin++;
            }
        }

        CalculateIfIWin();
    }

    /// <summary>
    /// Only a participating color can win, and only once all four entries are in the won state.
    /// </summary>
    public void CalculateIfIWin()
    {
        if (amIPlayin)
        {
            if (noOfGotiyaWin == 4)
            {
                IWIN();
            }
        }
    }

    /// <summary>
    /// Increments tm.wonPos and stores myName in the matching rank slot. For example, the second
    /// color to finish makes wonPos 2, fills tm.second and activates child index 1 of OnWinObj. A
    /// fourth finisher gets no name slot but still activates child 3.
    /// </summary>
    public void IWIN()
    {
        OnWinObj.SetActive(true);
        haveWon = true;
        tm.wonPos = tm.wonPos + 1;

        if (tm.wonPos == 1)
        {
            tm.first = myName;
        }
        else if (tm.wonPos == 2)
        {
            tm.second = myName;
        }
        else if (tm.wonPos == 3)
        {
            tm.third = myName;
        }

        OnWinObj.transform.GetChild(tm.wonPos - 1).gameObject.SetActive(true);
    }

    /// <summary>
    /// Places this color in the slot just after the current number of winners without changing
    /// wonPos. With wonPos 1 it fills second; with wonPos 0 or above 3 it records no name.
    /// </summary>
    public void ILOST()
    {
        haveLost = true;
        if (tm.wonPos == 1)
        {
            tm.second = myName;
        }
        else if (tm.wonPos == 2)
        {
            tm.third = myName;
        }
        else if (tm.wonPos == 3)
        {
            tm.fourth = myName;
        }
    }

    /// <summary>
    /// Leaves myMainCamera untouched; that camera is toggled separately through EnableMainCamera.
    /// </summary>
    public void DisableAllCameras()
    {
        greenLane.enabled = false;
        blueLane.enabled = false;
        redLane.enabled = false;
        yellowLane.enabled = false;
        Debug.Log("Disabled all cameras");

    }

    public void EnableMainCamera(bool flag)
    {
        myMainCamera.enabled = flag;
    }
}
