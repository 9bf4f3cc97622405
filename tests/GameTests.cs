/*
 * Runs the game through Program.NewGame on the stub engine, which keeps its objects, pending
 * Invokes and PlayerPrefs in statics. Because of that, tests run one at a time and each starts
 * with Host.Reset. Most tests build a game and run frames until the first turn has begun. They
 * then set token states or a die value directly and call StopTheDice through Roll, running a few
 * more frames so delayed steps happen. Assertions read the colours, dice, token states,
 * PlayerPrefs, captured Console output and which objects survive a scene load.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using State = Goti_Status.typeOfState;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    // A new game as the menu starts it, run until its first turn has begun.
    static Turn_Manager NewGame(int players, int arena = 0)
    {
        // Clears the objects, Invokes, PlayerPrefs and clock a previous test left behind; without
        // it FindObjectOfType could return an earlier game's object.
        Host.Reset();
        Turn_Manager tm = Program.NewGame(players, arena);
        // 15 frames are 1.5 s: Turn_Manager's Start runs in the first frame at 0.1 s and queues
        // PerformNextTurn for 1.1 s, so Green's die is shown by the end.
        Frames(15);
        return tm;
    }

    // Frames of 0.1 s; 7 of them pass a roll's AfterDiceAction but not the next one's.
    static void Frames(int count, params Touch[] touches)
    {
        for (int i = 0; i < count; i++)
        {
            Host.RunFrame(0.1f, touches);
        }
    }

    static void Roll(Turn_Manager tm, int colour, int value)
    {
        // Fixes the roll instead of drawing it from Random; unlike RollTheDice, this leaves the
        // die object active.
        tm.dice[colour].dInp = value;
        tm.colours[colour].StopTheDice();
        Frames(7);
    }

    static Goti_Status Goti(Turn_Manager tm, int colour, int index) => tm.colours[colour].meriGotiya[index].GetComponent<Goti_Status>();

    static void SetWon(Turn_Manager tm, int colour, params int[] indexes)
    {
        foreach (int i in indexes)
        {
            // Only the state changes, not the position; a won token is neither home nor onPath, so
            // SelectIndication never marks it playable.
            Goti(tm, colour, i).myState = State.won;
        }
    }

    [Fact]
    public void ArenaChoiceLeavesOnlyTheChosenArenaActive()
    {
        NewGame(1, 1);
        // Arena index 1 was chosen, so only the second of the two blank arenas stays active.
        Assert.Equal(new[] { false, true }, Object.FindObjectOfType<Arena_Manager>().arenas.Select(a => a.activeSelf));
    }

    [Fact]
    public void ColourSetUpForOneAndTwoPlayers()
    {
        Turn_Manager tm = NewGame(1);
        // One player: Green is the human, Blue plays as the computer, and Yellow and Red sit out
        // with their tokens hidden.
        Assert.Equal(new[] { true, true, false, false }, tm.colours.Select(c => c.amIPlayin));
        Assert.Equal(new[] { false, true, false, false }, tm.colours.Select(c => c.CPU));
        Assert.Equal(new[] { true, true, false, false }, tm.colours.Select(c => c.meriGotiya[3].activeSelf));

        tm = NewGame(2);
        Assert.Equal(new[] { true, true, false, false }, tm.colours.Select(c => c.amIPlayin));
        Assert.DoesNotContain(tm.colours, c => c.CPU);
    }

    [Fact]
    public void TappingTheShownDieRollsItForItsColour()
    {
        Turn_Manager tm = NewGame(1);
        tm.dice[0].GetComponent<Button>().onClick.Invoke();
        Assert.False(tm.dice[0].gameObject.activeSelf);
        Assert.InRange(tm.colours[0].diceInput, 1, 6);
        Assert.Equal(tm.dice[0].dInp, tm.colours[0].diceInput);
    }

    [Fact]
    public void RollWithNoMovableTokenHandsTheTurnOn()
    {
        Turn_Manager tm = NewGame(2);
        Roll(tm, 0, 3);
        // All of Green's tokens are home and 3 is not a 6, so nothing can move and Blue's die is
        // shown next.
        Assert.Equal(new[] { false, true, false, false }, tm.dice.Select(d => d.gameObject.activeSelf));
        Assert.Equal(State.home, Goti(tm, 0, 0).myState);
    }

    [Fact]
    public void SixWithOneMovableTokenMovesItByItself()
    {
        Turn_Manager tm = NewGame(1);
        // With tokens 1 to 3 won, only token 0 can move on a 6, so it leaves home for myPath[0]
        // without a tap.
        SetWon(tm, 0, 1, 2, 3);
        Roll(tm, 0, 6);
        Assert.Equal(State.onPath, Goti(tm, 0, 0).myState);
        Assert.Equal(tm.colours[0].myPath[0].position, Goti(tm, 0, 0).transform.position);
    }

    [Fact]
    public void HumanWithTwoMovableTokensTapsTheOneToMove()
    {
        Turn_Manager tm = NewGame(1);
        SetWon(tm, 0, 2, 3);
        Roll(tm, 0, 6);
        // Two tokens are playable, so the human must choose: both indicators are on and the game
        // waits for a tap.
        Assert.True(Goti(tm, 0, 0).indicator.activeSelf && Goti(tm, 0, 1).indicator.activeSelf);

        // The tap lands on token 1's own position (-3, 0), which is more than half a unit from
        // token 0 at (-2, 0).
        Frames(1, Program.Tap(Goti(tm, 0, 1).transform));
        Assert.Equal(State.home, Goti(tm, 0, 0).myState);
        Assert.Equal(State.onPath, Goti(tm, 0, 1).myState);
        Assert.False(Goti(tm, 0, 0).indicator.activeSelf || tm.colours[0].rm.gameObject.activeSelf);
    }

    [Fact]
    public void ComputerMovesItsOnlyMovableTokenOnce()
    {
        Turn_Manager tm = NewGame(1);
        SetWon(tm, 1, 1, 2, 3);
        // Blue is the computer; pathIndex 0 shows Enemy_AI moved its token exactly once, out of
        // home.
        Roll(tm, 1, 6);
        Assert.Equal(State.onPath, Goti(tm, 1, 0).myState);
        Assert.Equal(0, Goti(tm, 1, 0).pathIndex);
    }

    [Fact]
    public void RollPastThePathsEndCannotMove()
    {
        Turn_Manager tm = NewGame(2);
        Goti(tm, 0, 0).myState = State.onPath;
        Goti(tm, 0, 0).pathIndex = 5;
        // 5 + 3 = 8 is not below the path length of 8, so the token stays and the turn passes to
        // Blue.
        Roll(tm, 0, 3);
        Assert.Equal(5, Goti(tm, 0, 0).pathIndex);
        Assert.True(tm.dice[1].gameObject.activeSelf);
    }

    [Fact]
    public void TutorialGoesFromStepTwoToThreeToFour()
    {
        Turn_Manager tm = NewGame(2);
        // Set after NewGame, so the tutorial step is read when Blue's rolls are handled.
        PlayerPrefs.SetInt("TutValue", 2);
        Roll(tm, 1, 3);
        Assert.Equal(3, PlayerPrefs.GetInt("TutValue"));
        Assert.True(tm.tutorialPanels[2].activeSelf);

        Roll(tm, 1, 6);
        Assert.Equal(4, PlayerPrefs.GetInt("TutValue"));
        Assert.Equal(new[] { false, false, false, true }, tm.tutorialPanels.Select(p => p.activeSelf));
    }

    [Fact]
    public void TimedOnePlayerRollWaitsForReplayUnlessTheDiceIsBlocked()
    {
        Turn_Manager tm = NewGame(1);
        // The timer only matters in this one-player game; with it on, a roll waits on the replay
        // button before tokens are shown.
        Game_Manager._gminstance.TimerBool = true;
        Roll(tm, 0, 6);
        Assert.True(Game_Manager._gminstance.ReplayDiceBool);
        Assert.True(tm.GreenReplayButton.GetComponent<Button>().enabled);
        Assert.False(Goti(tm, 0, 0).indicator.activeSelf);

        Game_Manager._gminstance.ReplayDiceBool = false;
        // With DiceBlock set, the same roll skips the replay wait and shows the token at once.
        Game_Manager._gminstance.DiceBlock = true;
        Roll(tm, 0, 6);
        Assert.False(Game_Manager._gminstance.ReplayDiceBool);
        Assert.True(Goti(tm, 0, 0).indicator.activeSelf);
    }

    [Fact]
    public void FourWonTokensWinFirstPlaceAndTheLastColourLoses()
    {
        Turn_Manager tm = NewGame(1);
        SetWon(tm, 0, 1, 2, 3);
        Goti(tm, 0, 0).myState = State.onPath;
        Goti(tm, 0, 0).pathIndex = 5;
        // 5 + 2 = 7 is the last index of the 8-point path, so the token is won and all four of
        // Green's tokens are won. That leaves Blue as the only colour in play, so PerformNextTurn
        // makes it lose and it takes second place.
        Roll(tm, 0, 2);
        Assert.Equal(State.won, Goti(tm, 0, 0).myState);
        Assert.Equal("Green", tm.first);
        Assert.True(tm.colours[0].OnWinObj.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(tm.colours[1].haveLost);
        Assert.Equal("Blue", tm.second);
    }

    [Fact]
    public void LaneCamerasTurnOffAndMainCameraFollowsItsFlag()
    {
        Color_Manager_Script green = NewGame(1).colours[0];
        green.DisableAllCameras();
        Assert.False(green.greenLane.enabled || green.blueLane.enabled || green.yellowLane.enabled || green.redLane.enabled);
        Assert.True(green.myMainCamera.enabled);
        green.EnableMainCamera(false);
        Assert.False(green.myMainCamera.enabled);
    }

    [Fact]
    public void RewardedVideoAddsGemsOnlyWhenWatchedFully()
    {
        NewGame(1);
        CallBAcksVideoInapps callbacks = Object.FindObjectOfType<CallBAcksVideoInapps>();
        GirlGameConfigs.currentRewardDetrails = GTARewardType.gemReward;
        callbacks.VideoWatchedCallBacks();
        // videoRewardCoinsToAdd is 100, and a fully watched gem reward adds it once.
        Assert.Equal(100, PlayerPrefs.GetInt("GemCount"));

        GirlGameConfigs.currentRewardDetrails = GTARewardType.videoRewardCoinsDouble;
        callbacks.VideoWatchedCallBacks(false);
        // A double-coins video that was not watched to the end adds nothing; a watched one adds
        // 200, for 300 in all.
        Assert.Equal(100, PlayerPrefs.GetInt("GemCount"));
        callbacks.VideoWatchedCallBacks();
        Assert.Equal(300, PlayerPrefs.GetInt("GemCount"));
    }

    [Fact]
    public void PurchaseOfFirstSkuRemovesAdsAndAGemSkuAddsGems()
    {
        NewGame(1);
        CallBAcksVideoInapps callbacks = Object.FindObjectOfType<CallBAcksVideoInapps>();
        GirlGameConfigs.no4Popups = false;
        // skus[0] is "remove_ads"; a purchase of it must also set no4Popups, which this test
        // clears first.
        callbacks.InappSuccessCallBacks(new Prime31.GooglePurchase { productId = GirlGameConfigs.mee.skus[0] });
        Assert.Equal("true", PlayerPrefs.GetString(GirlGameConfigs.NoAdsDone));
        Assert.True(GirlGameConfigs.no4Popups);

        callbacks.InappSuccessCallBacks(new Prime31.GooglePurchase { productId = GirlGameConfigs.mee.skus[2] });
        Assert.Equal(500, PlayerPrefs.GetInt("GemCount"));
    }

    [Fact]
    public void PromoCodeWorksOnceAndBribeCodeUnlocksLevels()
    {
        NewGame(1);
        CallBAcksVideoInapps callbacks = Object.FindObjectOfType<CallBAcksVideoInapps>();
        // jarToast writes through Debug.Log to the Console, so Console output is captured. The
        // real writer is restored before the assertions so a failure does not hide later output.
        TextWriter output = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        foreach (string code in new[] { "yes", "yes", "nope", "bribevia393" })
        {
            callbacks.onPromoCodeCallBack(code);
        }
        Console.SetOut(output);

        // The first code is accepted once, and its reuse is refused. An unknown code and the bribe
        // code both log as invalid, and the bribe code then also unlocks the levels.
        Assert.Equal(new[] { "Successfully Promo Code activated..!", "Coins added... 0", "Promo Code already used..!", "Promo Code Invalid..!",
            "Promo Code Invalid..!", "All Level Unlocked...Go to menu and come back.." }, log.ToString().TrimEnd().Split(Environment.NewLine));
        Assert.Equal("Used", PlayerPrefs.GetString("IsPromocodeUsed"));
        Assert.Equal(550, PlayerPrefs.GetInt("UnlockedL"));
    }

    [Fact]
    public void InGameCheckFollowsTheActiveScene()
    {
        NewGame(1);
        Assert.True(CallBAcksVideoInapps.isPlayer_In_Ingame());
        SceneManager.LoadScene("Menu");
        Assert.False(CallBAcksVideoInapps.isPlayer_In_Ingame());
    }

    [Fact]
    public void TouchDragTurnsTheBoardAndShowsItsAngles()
    {
        NewGame(1);
        CustomRotation board = Object.FindObjectOfType<CustomRotation>();
        // The expected angles show a drag of (10, 20) turning y by -35 and z by -70.
        Frames(1, new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(10, 20) });
        Assert.Equal("(0.00, -35.00, -70.00)", board.Txt.text);

        board.invertX = true;
        // With invertX set, the same x drag turns y by +35 and brings it back to 0, while z keeps
        // -70.
        Frames(1, new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(10, 0) });
        Assert.Equal("(0.00, 0.00, -70.00)", board.Txt.text);
    }

    [Fact]
    public void DontDestroyOnLoadKeepsItsObjectThroughASceneLoad()
    {
        NewGame(1);
        // Game_Manager sits on an object made by Persistent, so it outlives the load; Turn_Manager
        // was built in the scene, so it does not.
        SceneManager.LoadScene("Menu");
        Assert.NotNull(Object.FindObjectOfType<Game_Manager>());
        Assert.Null(Object.FindObjectOfType<Turn_Manager>());
    }
}
