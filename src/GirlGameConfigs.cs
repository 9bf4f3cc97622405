using UnityEngine;

public enum GTARewardType
{
    gemReward,
    videoRewardCoinsDouble,
    unlockWeapon,
    unlockmissions,
    fullhealthresume,
    doublescore,
    x2coins,
    x2coinsLevelFail,
    fullhealthresume1
}

/// <summary>
/// Persistent store and ad settings: the reward and page of the current ad, the store's skus.
/// </summary>
public class GirlGameConfigs : MonoBehaviour
{
    public const string NoAdsDone = "NoAdsDone";

    public static GirlGameConfigs mee;
    public static GTARewardType currentRewardDetrails;
    public static string currentPageType;
    public static bool no4Popups;
    public static string discountID;

    public int videoRewardCoinsToAdd;
    public string[] skus;

    private void Awake()
    {
        mee = this;
    }

    // No device toast on this host: the message goes to the log.
    public static void jarToast(string message)
    {
        Debug.Log(message);
    }
}
