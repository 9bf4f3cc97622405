/*
 * Deactivates every arena object at startup, then activates only the one at Game_Manager's
 * arenaIndex.
 */
using UnityEngine;

public class Arena_Manager : MonoBehaviour
{
    public GameObject[] arenas;

    private void Start()
    {
        foreach (var arena in arenas)
        {
            arena.SetActive(false);
        }

        arenas[Game_Manager._gminstance.arenaIndex].SetActive(true);
    }
}
