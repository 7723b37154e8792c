/*
 * Runs one persistent ad and analytics hub: the first instance to wake survives scene loads,
 * starts push, Facebook and Unity Ads from the FacebookSettings label and id tables, then fetches
 * a per-app reply from a server that picks the interstitial network and its id before analytics
 * starts. Game code calls RequestAds to load an interstitial and ShowAds to display it. Every
 * network's load callbacks funnel into OnLoadSuccess or OnLoadFailed, which set the shared
 * AdLoaded flag, and its close callback into OnAdClosed. ShowAds pauses with Time.timeScale 0 and
 * OnAdClosed resumes. Rewarded Unity Ads use a separate flag and drive the lose popup's bonus
 * button and closing.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class SocialManager : MonoBehaviour
{
    /// <summary>
    /// LoadInfoFromServer appends the bundle id with dots turned into underscores, plus an
    /// "_android.php" suffix.
    /// </summary>
    private string url = "^http://ads-server.example/ads/^";
    private bool debug = false;
    private static SocialManager _instance;
    private InterstitialAd interstitial;
    private AudienceNetwork.InterstitialAd interstitialFB;
    /// <summary>
    /// adsID holds the AdMob or Facebook id depending on typeAds; startAppApplicationId is used
    /// only for StartApp.
    /// </summary>
    private string adsID, unityAdsID,onesignalID,startAppApplicationId;

    bool _isInit = false;

    enum TypeAds {
        ADMOB,STARTAPP,FACEBOOK
    };

    /// <summary>
    /// True only when the server reply matched a known format; GetInformation reports it.
    /// </summary>
    bool useFromServer;
    TypeAds typeAds;
    /// <summary>
    /// Shared close handler: the AdMob event, the Facebook lambda and the StartApp DisplayListener
    /// all end here, so the next RequestAds loads afresh and the pause from ShowAds is lifted.
    /// </summary>
    public void OnAdClosed(object sender,EventArgs e) {
        AdLoaded = false;
        Time.timeScale = 1;
    }

    public void OnLoadSuccess() {
        AdLoaded = true;
    }

    public void OnLoadFailed() {
        AdLoaded = false;
    }

    /// <summary>
    /// Needs MainScene.Instance and its popupGameLose to exist, since the bonus button is toggled
    /// directly.
    /// </summary>
    public void OnUnityAdsLoadSuccess() {
        UnityAdLoaded = true;
        GameContex.unityAdsReady = true;
        MainScene.Instance.popupGameLose.GetComponent<PopupGameLose>().btnBonus.SetActive(true);

        
    }
    public void OnUnityAdsLoadFailed() {
        UnityAdLoaded = false;
        GameContex.unityAdsReady = false;

        MainScene.Instance.popupGameLose.GetComponent<PopupGameLose>().btnBonus.SetActive(false);
    }

    void OnUnityAdsClosed() {
        UnityAdLoaded = false;
       
        // A finished rewarded view closes the lose popup.
        MainScene.Instance.ClosePopupLose();
        
    }

    void OnUnityAdsSkipped() {
        UnityAdLoaded = false;
        MainScene.Instance.ClosePopupLose();
    }

    void OnUnityAdsFailedToShow() {
        UnityAdLoaded = false;
    }

    /// <summary>
    /// Falls back to a scene search while no instance is registered; returns null if none exists.
    /// </summary>
    public static SocialManager Instance {
    
        get {

            if (_instance == null) {
                _instance = FindObjectOfType<SocialManager>();
            }

            return SocialManager._instance;
        
        
        }
    
    }

    /// <summary>
    /// True from a successful load until the ad closes or a load fails; gates ShowAds and makes
    /// RequestAds skip reloading.
    /// </summary>
    bool AdLoaded;
    bool UnityAdLoaded;
	

    /// <summary>
    /// If an instance is already registered this GameObject is destroyed, so only one copy carries
    /// over between scenes.
    /// </summary>
    void Awake() {

        if (_instance != null)
        {

            Destroy(this.gameObject);
        }
        else if (!_isInit)
        {

            DontDestroyOnLoad(this.gameObject);

            _isInit = true;
            _instance = this;

         // Label slot 1 is read as the OneSignal id; push starts only when it is non-empty.
         if(FacebookSettings.AppLabels[1]!=string.Empty)
            {
                onesignalID = FacebookSettings.AppLabels[1];
            }
         
            if(!string.IsNullOrEmpty(onesignalID))
            OneSignal.StartInit(onesignalID, null)
                .InFocusDisplaying(OneSignal.OSInFocusDisplayOption.Notification)
                .EndInit();


            // Initializes the Facebook SDK
            if (FacebookSettings.AppLabels[0]!= string.Empty && FacebookSettings.AppIds[0]!= string.Empty)
            {
                if (!FB.IsInitialized)
                {
                    // InitCallback runs when init completes; OnHideUnity pauses while Facebook UI
                    // covers the game.
                    FB.Init(InitCallback, OnHideUnity);
                }
                else {
                    FB.ActivateApp();
                }

            }

            
            // Slot 3 must be set in both tables; its label is used as the Unity Ads game id.
            if (FacebookSettings.AppLabels[3] != string.Empty && FacebookSettings.AppIds[3] != string.Empty)
            {
                unityAdsID = FacebookSettings.AppLabels[3];

                if (Advertisement.isSupported)
                {
                    Advertisement.Initialize(unityAdsID, debug);
                }
            }

            // AdMob with the slot 2 id is the default until the server reply is parsed.
            typeAds = TypeAds.ADMOB;
            adsID = FacebookSettings.AppLabels[2];

            // The reply arrives after Awake returns, so RequestAds calls made earlier use the
            // AdMob default.
            StartCoroutine(LoadInfoFromServer());

      



        }
       
    }



    /// <summary>
    /// Runs at the end of LoadInfoFromServer whatever the reply; slots 4 to 8 supply tracking
    /// codes, product name, bundle id and version.
    /// </summary>
    void InitGoogleAnalytics() {
        GoogleAnalyticsV4 googleAnalytics = GoogleAnalyticsV4.getInstance();
        googleAnalytics.androidTrackingCode = FacebookSettings.AppLabels[4];
        googleAnalytics.IOSTrackingCode = FacebookSettings.AppLabels[5];
        googleAnalytics.productName = FacebookSettings.AppLabels[6];
        googleAnalytics.bundleIdentifier = FacebookSettings.AppLabels[7];
        googleAnalytics.bundleVersion = FacebookSettings.AppLabels[8];

        googleAnalytics.Init();    
    }
	/// <summary>
	/// Example: reply "1;abc" gives "use from server.\nstartapp : abc".
	/// </summary>
	public string GetInformation(){
		string info = string.Empty;

        if (useFromServer)
        {
            info += "use from server.\n";
        }
        else
        {
            info += "use from setting.\n";
        }

        switch (typeAds)
        {
            case TypeAds.ADMOB:
                info += "admob : " + adsID;
                break;
            case TypeAds.FACEBOOK:
                info += "facebook : " + adsID;
                break;
            case TypeAds.STARTAPP:
                info += "startapp : " + startAppApplicationId;
                break;
            default:
                break;
        }

		return info;
	}

	
    IEnumerator LoadInfoFromServer() {

        // Example: bundle id a.b.c requests url + "a_b_c_android.php".
        WWW www = new WWW(url+ Application.bundleIdentifier.Replace(".","_")+"_android.php");

        yield return www;

        string info = www.text;

        // Fields are ';'-separated: "0;id" AdMob, "1;id" or "1;id;x" StartApp (third field
        // unread), "2;id" Facebook; anything else, such as an empty body, reverts to settings.
        // Example: "2; 77 " gives FACEBOOK with adsID "77".
        string[] infoSplit = info.Split(';');
 
        if (infoSplit[0]=="0"&&infoSplit.Length==2)
        {
            useFromServer = true;
            typeAds = TypeAds.ADMOB;
            adsID = infoSplit[1].Trim();
        }
        else if (infoSplit[0] == "1" && (infoSplit.Length == 3||infoSplit.Length==2))
        {
            useFromServer = true;
            typeAds = TypeAds.STARTAPP;
            startAppApplicationId = infoSplit[1].Trim();
            // The StartApp SDK is initialised only here, so StartApp requests depend on this
            // branch having run.
            StartApp.StartAppWrapper.init(startAppApplicationId);
        }
        else if (infoSplit[0] == "2" && infoSplit.Length == 2)
        {
            useFromServer = true;
            typeAds = TypeAds.FACEBOOK;
            adsID = infoSplit[1].Trim();
        }
        else
        {
            useFromServer = false;
            typeAds = TypeAds.ADMOB;
            adsID = FacebookSettings.AppLabels[2];
        }

        InitGoogleAnalytics();
    }

    void didLoadAd()
    {
    }

    void failedLoadAd(string Error)
    {
    }

    void didCloseAd()
    {
    }

    void didShowAd()
    {
    }

    void InitCallback()
    {
        if (FB.IsInitialized)
        {
            // Signal an app activation App Event
            FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }
    static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive) {
    }
    /// <summary>
    /// With an ad already loaded it only re-signals success; otherwise it starts a load on the
    /// network in typeAds.
    /// </summary>
    public void RequestAds()
    {

        if (!IsAdsLoaded()) {

            if (typeAds==TypeAds.ADMOB)
            {
                // Each AdMob request builds a new InterstitialAd and subscribes its handlers.
                interstitial = new InterstitialAd(adsID);

                interstitial.OnAdClosed += OnAdClosed;
                interstitial.OnAdLoaded += Interstitial_OnAdLoaded;
                interstitial.OnAdFailedToLoad += Interstitial_OnAdFailedToLoad;

                // Create an empty ad request.
                AdRequest request;
                if (debug)
                {
                    request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
                }
                else {
                    request = new AdRequest.Builder().Build();
                }
                // Load the interstitial with the request.
                interstitial.LoadAd(request);
            }
            else if (typeAds == TypeAds.STARTAPP)
            {
                // The listener reports back through Instance into OnLoadSuccess or OnLoadFailed.
                LoadAdListener loadAdListener = new LoadAdListener();
                StartApp.StartAppWrapper.loadAd(loadAdListener);
            }
            else if(typeAds == TypeAds.FACEBOOK) {
                interstitialFB = new AudienceNetwork.InterstitialAd(adsID);

                // The three lambdas route Facebook callbacks into the shared load and close
                // handlers.
                interstitialFB.Register(this.gameObject);

                interstitialFB.InterstitialAdDidLoad = () =>
                {
                    OnLoadSuccess();
                };

                interstitialFB.InterstitialAdDidFailWithError = (_error) =>
                {
                    OnLoadFailed();
                };
                interstitialFB.InterstitialAdDidClose = () =>
                {
                    OnAdClosed(null, null);
                };

                interstitialFB.LoadAd();
               
            }
        }
        else
        {
            OnLoadSuccess();
        }
    }


   /// <summary>
   /// Only polls readiness, it does not load; the result sets UnityAdLoaded and the bonus button.
   /// </summary>
   public void RequestUnityAds() {

        if (Advertisement.IsReady())
        {
            OnUnityAdsLoadSuccess();
        }
        else {
            OnUnityAdsLoadFailed();
        }
    
    }

    bool IsAdsLoaded()
    {
        return AdLoaded;
    }

    bool IsUnityAdsLoaded()
    {
        return UnityAdLoaded;
    }

    /// <summary>
    /// Does nothing until a load succeeded; the pause set here is lifted by OnAdClosed when the
    /// network reports the close.
    /// </summary>
    public void ShowAds()
    {
        if (IsAdsLoaded())
        {
            Time.timeScale = 0;
            if (typeAds == TypeAds.ADMOB)
            {
                interstitial.Show();
            }
            else if (typeAds == TypeAds.STARTAPP)
            {
                DisplayListener displayListener = new DisplayListener();
                StartApp.StartAppWrapper.showAd(displayListener);
            }
            else if (typeAds == TypeAds.FACEBOOK)
            {
                interstitialFB.Show();
            }
        }

    }

    /// <summary>
    /// Needs both the flag from RequestUnityAds and current readiness; no placement id is passed.
    /// </summary>
    public void ShowUnityAds()
    {
        if (IsUnityAdsLoaded())
        {

            if (Advertisement.IsReady())
            {
                ShowOptions options = new ShowOptions();

                options.resultCallback = HandleShowResult;

                Advertisement.Show(null, options);
            }
        }
    }

    /// <summary>
    /// Finished and skipped both close the lose popup; a failed show only clears the flag.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                OnUnityAdsClosed();
                break;
            case ShowResult.Skipped:
                OnUnityAdsSkipped();
                break;
            case ShowResult.Failed:
                OnUnityAdsFailedToShow();
                break;
        }
    }

    void Interstitial_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        AdLoaded = false;
        OnLoadFailed();
    }

    void Interstitial_OnAdLoaded(object sender, EventArgs e)
    {
        AdLoaded = true;

        OnLoadSuccess();
    }

    /// <summary>
    /// Pauses while Facebook reports the game hidden and resumes when it is shown again.
    /// </summary>
    void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }
}

/// <summary>
/// StartApp display callbacks; hiding the ad is treated as a close.
/// </summary>
public class DisplayListener : StartApp.StartAppWrapper.AdDisplayListener
{

    public DisplayListener() { }


    public void adHidden()
    {
        SocialManager.Instance.OnAdClosed(null, null);
    }

    public void adDisplayed()
    {
    }

    public void adClicked()
    {
    }

}

/// <summary>
/// StartApp load callbacks, forwarded to the shared load handlers.
/// </summary>
public class LoadAdListener: StartApp.StartAppWrapper.AdEventListener
{

    public LoadAdListener() { }

    public void onReceiveAd()
    {
        SocialManager.Instance.OnLoadSuccess();
    }

    public void onFailedToReceiveAd() {
        SocialManager.Instance.OnLoadFailed();
    }
}
