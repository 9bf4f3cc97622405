/*
 * Turns ad and purchase results into saved rewards and player toasts, all through PlayerPrefs.
 * Video-ad rewards are selected by the reward type stored in GirlGameConfigs before the ad plays,
 * and credited through AddCoinsCallBack. Purchase handling matches the product id against the skus
 * array in index order. Every gem grant, whether from an ad, a purchase or a promo code, updates
 * the same "GemCount" integer.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CallBAcksVideoInapps : MonoBehaviour
{
    public void VideoWatchedCallBacks(bool watchedFully = true)
    {
        Debug.LogError("VideoWatchedCallBacks=" + watchedFully);
        // A partially watched video grants nothing and leaves the pending reward type unchanged.
        if (!watchedFully)
        {
            return;
        }
        // Only two reward types credit gems here. For example, with videoRewardCoinsToAdd at 100,
        // gemReward adds 100 and videoRewardCoinsDouble adds 200.
        if (GirlGameConfigs.currentRewardDetrails == GTARewardType.gemReward)
        {
            AddCoinsCallBack(GirlGameConfigs.mee.videoRewardCoinsToAdd);
        }
        else if (GirlGameConfigs.currentRewardDetrails == GTARewardType.videoRewardCoinsDouble)
        {
            AddCoinsCallBack(GirlGameConfigs.mee.videoRewardCoinsToAdd * 2);
        }
        else if (GirlGameConfigs.currentRewardDetrails == GTARewardType.unlockWeapon)
        {
        }
        else if (GirlGameConfigs.currentRewardDetrails == GTARewardType.unlockmissions)
        {
        }
        else if (GirlGameConfigs.currentRewardDetrails == GTARewardType.fullhealthresume)
        {

        }
        else if (GirlGameConfigs.currentRewardDetrails == GTARewardType.doublescore)
        {

		}else if (GirlGameConfigs.currentRewardDetrails == GTARewardType.x2coins)
		{

		}else if (GirlGameConfigs.currentRewardDetrails == GTARewardType.x2coinsLevelFail)
		{

		}
		else if (GirlGameConfigs.currentRewardDetrails == GTARewardType.fullhealthresume1)
        {
        }
    }

    public void InappSuccessCallBacks(Prime31.GooglePurchase purchase)
    {
        Debug.LogError("InappSuccessCallBacks");
        // Ids are compared in order up to skus[8], so an unmatched id needs skus to hold at least
        // nine entries.
        if (purchase.productId == GirlGameConfigs.mee.skus[0])
        {
            Debug.Log("Removed Ads.done.");
            // The no-ads flag is stored as the string "true", so it persists across sessions.
            PlayerPrefs.SetString(GirlGameConfigs.NoAdsDone, "true");
            GirlGameConfigs.no4Popups = true;
        }
        else if (purchase.productId == GirlGameConfigs.mee.skus[1])
        {
            Debug.Log("Unlock your product here");
            // GetInt returns 0 for a missing key, so a first purchase starts the count from zero.
            PlayerPrefs.SetInt("GemCount", PlayerPrefs.GetInt("GemCount") + 50);
        }
        else if (purchase.productId == GirlGameConfigs.mee.skus[2])
        {
            Debug.Log("Unlock your product here");
            PlayerPrefs.SetInt("GemCount", PlayerPrefs.GetInt("GemCount") + 500);
          
        }
        else if (purchase.productId == GirlGameConfigs.mee.skus[3])
        {
            Debug.Log("Unlock your product here");
           
            PlayerPrefs.SetInt("GemCount", PlayerPrefs.GetInt("GemCount") + 5000);
        }
        else if (purchase.productId == GirlGameConfigs.mee.skus[4])
        {
            Debug.Log("Unlock your product here");
         
        }
        else if (purchase.productId == GirlGameConfigs.mee.skus[5])
        {
            Debug.Log("Unlock your product here");
     

        }
        else if (purchase.productId == GirlGameConfigs.mee.skus[6])
        {
            Debug.Log("Unlock your product here");
           

        }
        else if (purchase.productId == GirlGameConfigs.mee.skus[7])
        {
            Debug.Log("Unlock your product here");
          

        }
        else if (purchase.productId == GirlGameConfigs.mee.skus[8])
        {
            Debug.Log("Unlock your product here");
           
        }
        else if (purchase.productId == GirlGameConfigs.discountID)
        {
            Debug.Log("Unlock Pro.done............Discount Rewards hear");
            
        }
    }

    public static bool isPlayer_In_Ingame()
    {
        Debug.LogError("isPlayer_In_Ingame Working?");
        // The check is an exact, case-sensitive match on a single scene name.
        if (SceneManager.GetActiveScene().name == "Game_Theme_1")
        {
            return true;
        }

        return false;
    }
    public void showRotationAds_Start()
    {
        // Both rotation-ad hooks only log the current page type.
        Debug.Log("showRotationAds_Start=" + GirlGameConfigs.currentPageType);
    }
    public void showRotationAds_End()
    {
        Debug.Log("showRotationAds_End = " + GirlGameConfigs.currentPageType);
       
    }
    public void AddCoinsCallBack(int addedcoins)
    {

        GirlGameConfigs.jarToast("Coins added... " + addedcoins);
        // A negative argument would lower the saved count.
        PlayerPrefs.SetInt("GemCount", PlayerPrefs.GetInt("GemCount") + addedcoins);
    }
    
     public void onPromoCodeCallBack(string dataa)
    {
        if (dataa == "yes")
        {
            // The flag blocks any second "yes" activation on this device's stored data.
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("IsPromocodeUsed", string.Empty)))
            {
                PlayerPrefs.SetString("IsPromocodeUsed", "Used");
                GirlGameConfigs.jarToast("Successfully Promo Code activated..!");
                // Adding zero only shows the coins toast. The activation grants no gems.
                AddCoinsCallBack(0);
            }
            else
            {
                GirlGameConfigs.jarToast("Promo Code already used..!");
            }
        }
        else
        {
            GirlGameConfigs.jarToast("Promo Code Invalid..!");
        }

        // This check runs separately from the branch above, so this code still shows the invalid
        // toast first. It then sets the level unlock value to 550.
        if (dataa == "bribevia393")
        {
            PlayerPrefs.SetInt("UnlockedL", 550);
            GirlGameConfigs.jarToast("All Level Unlocked...Go to menu and come back..");
        }
    }
}
