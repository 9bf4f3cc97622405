using UnityEngine;

/// <summary>
/// Hands the turn round the colours in play, shows the tutorial steps and records the places.
/// </summary>
public class Turn_Manager : MonoBehaviour
{
    // In turn order, with each colour's die at the same index.
    public Color_Manager_Script[] colours;
    public Dice_Script[] dice;

    public GameObject[] tutorialPanels;
    public GameObject GreenReplayButton;

    public int wonPos = 0;
    public string first, second, third, fourth;

    int turn = -1;

    private void Start()
    {
        // Later than every colour's Start, which decides who plays.
        Invoke("PerformNextTurn", 1f);
    }

    bool InPlay(Color_Manager_Script colour)
    {
        return colour.amIPlayin && !colour.haveWon && !colour.haveLost;
    }

    /// <summary>
    /// Gives the turn to the next colour in play and shows only its die; a computer rolls its die
    /// a second later. When one colour is left in play, it loses and the game is over.
    /// </summary>
    public void PerformNextTurn()
    {
        int left = 0;
        foreach (var colour in colours)
        {
            if (InPlay(colour))
            {
                left++;
            }
        }
        if (left <= 1)
        {
            foreach (var colour in colours)
            {
                if (InPlay(colour))
                {
                    colour.ILOST();
                }
            }
            return;
        }

        do
        {
            turn = (turn + 1) % colours.Length;
        } while (!InPlay(colours[turn]));

        for (int i = 0; i < dice.Length; i++)
        {
            dice[i].gameObject.SetActive(i == turn);
        }
        if (colours[turn].CPU)
        {
            dice[turn].Invoke("RollTheDice", 1f);
        }
    }

    public void GameTutFunc(int step)
    {
        for (int i = 0; i < tutorialPanels.Length; i++)
        {
            tutorialPanels[i].SetActive(i == step - 1);
        }
    }
}
