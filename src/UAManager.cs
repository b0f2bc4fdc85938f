/*
 * Keeps a single persistent object that starts Unity Ads and shows rewarded or full-screen ads. A
 * rewarded callback is stored when its ad is shown and is run only when the ad result comes back
 * as finished. In the editor, the callback runs at once and no ad is shown.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UAManager : MonoBehaviour
{
    public static UAManager instance;

    System.Action onRewardHandler;

    string androidGameId = "YOUR_ANDROID_GAME_ID";
    string iosGameId = "YOUR_IOS_GAME_ID";

    void Awake()
    {

        // A second instance disables and destroys itself, so only the first one survives scene
        // loads and initializes ads.
        if (instance != null)
        {
            enabled = false;
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);

        init();
    }

    void init()
    {
        string gameId = null;

        gameId = androidGameId;

        // Initialization is skipped on unsupported platforms and when ads are already initialized.
        if (Advertisement.isSupported && !Advertisement.isInitialized)
        {
            Advertisement.Initialize(gameId);
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                debugInfo("The ad was successfully shown.");
                if (onRewardHandler != null)
                {
                    onRewardHandler();
                    // Cleared after it runs so the reward is given once. Skipped or failed results
                    // leave it in place until the next showRewardAD call overwrites it.
                    onRewardHandler = null;
                }
                break;
            case ShowResult.Skipped:
                debugInfo("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                debugInfo("The ad failed to be shown.");
                break;
        }
    }

    public void showRewardAD()
    {
        showRewardAD(() => { debugInfo("award video finish"); });
    }

    public void showRewardAD(System.Action callBack)
    {
        if (Application.isEditor)
        {
            if (callBack != null)
            {
                callBack();
            }

            return;
        }

        if (isRewardADLoaded)
        {
            // Only one pending reward callback is kept, so a later call replaces any earlier one
            // that has not finished yet.
            onRewardHandler = callBack;
            ShowOptions opt = new ShowOptions();
            opt.resultCallback = HandleShowResult;
            Advertisement.Show("rewardedVideo", opt);
        }
        else
        {
            debugInfo("reward video not ready");
        }
    }

    /// <summary>
    /// 全螢幕廣告
    /// </summary>
    public void showFullAD()
    {

        if (isFullADLoaded)
        {
            // Show with no placement id uses the default placement, which isFullADLoaded checks
            // through IsReady with no arguments.
            Advertisement.Show();
        }
        else
        {
            debugInfo("full video not ready");
        }
    }

    public bool isRewardADLoaded
    {
        get
        {
			// Reports ready in the editor so that the editor shortcut in showRewardAD is always
			// reached.
			if (Application.isEditor) return true;

            return Advertisement.IsReady("rewardedVideo");
        }
    }

    public bool isFullADLoaded
    {
        get
        {
            return Advertisement.IsReady();
        }
    }

    void debugInfo(string msg)
    {
        Debug.Log(msg);
    }

}
