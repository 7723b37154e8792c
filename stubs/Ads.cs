// Plain stand-ins for the ad, push and analytics SDKs (Facebook, AdMob, Audience Network, OneSignal,
// StartApp, Google Analytics and Unity Ads); none of them is these SDKs and no service is reached.
// An ad loads when its id is not empty and fails to load otherwise; a shown ad closes at once.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		/// <summary>
		/// The Facebook SDK finishes initializing asynchronously and may call onHideUnity. This
		/// stub instead marks itself initialized, calls onInitComplete before returning and never
		/// calls onHideUnity.
		/// </summary>
		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
		{
			IsInitialized = true;
			onInitComplete();
		}

		public static void ActivateApp()
		{
		}
	}

	// The ids and labels come from the settings resource that ships with the game.
	public class FacebookSettings
	{
		public List<string> appLabels, appIds;
		private static FacebookSettings settings;

		private static FacebookSettings Settings
		{
			get
			{
				if (settings == null)
				{
					settings = JsonUtility.FromJson<FacebookSettings>(Resources.Load<TextAsset>("FacebookSettings").text);
				}
				return settings;
			}
		}

		public static List<string> AppLabels { get { return Settings.appLabels; } }

		public static List<string> AppIds { get { return Settings.appIds; } }
	}
}

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			/// <summary>
			/// The device id is ignored here. The Google Mobile Ads builder adds it to the
			/// request's test devices.
			/// </summary>
			public Builder AddTestDevice(string deviceId) { return this; }

			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
	}

	public class InterstitialAd
	{
		private readonly string adUnitId;

		public event EventHandler<EventArgs> OnAdLoaded, OnAdClosed;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			if (string.IsNullOrEmpty(adUnitId)) OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs());
			else OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public void Show() { OnAdClosed?.Invoke(this, EventArgs.Empty); }
	}
}

namespace AudienceNetwork
{
	public delegate void FBInterstitialAdBridgeCallback();

	public delegate void FBInterstitialAdBridgeErrorCallback(string error);

	public class InterstitialAd
	{
		private readonly string placementId;

		public FBInterstitialAdBridgeCallback InterstitialAdDidLoad, InterstitialAdDidClose;
		public FBInterstitialAdBridgeErrorCallback InterstitialAdDidFailWithError;

		public InterstitialAd(string placementId) { this.placementId = placementId; }

		public void Register(GameObject gameObject) { }

		public void LoadAd()
		{
			if (string.IsNullOrEmpty(placementId)) InterstitialAdDidFailWithError?.Invoke("no placement id");
			else InterstitialAdDidLoad?.Invoke();
		}

		public void Show() { InterstitialAdDidClose?.Invoke(); }
	}
}

public class OneSignal
{
	public enum OSInFocusDisplayOption { None, InAppAlert, Notification }

	public delegate void NotificationReceived(string message);

	// The builder that EndInit started with; null until then.
	public static UnityBuilder builder;

	public class UnityBuilder
	{
		public string appID;
		public NotificationReceived notificationReceivedDelegate;
		public OSInFocusDisplayOption displayOption;

		public UnityBuilder InFocusDisplaying(OSInFocusDisplayOption display)
		{
			displayOption = display;
			return this;
		}

		public void EndInit() { builder = this; }
	}

	public static UnityBuilder StartInit(string appID, NotificationReceived notificationReceivedDelegate)
	{
		return new UnityBuilder { appID = appID, notificationReceivedDelegate = notificationReceivedDelegate };
	}
}

namespace StartApp
{
	public static class StartAppWrapper
	{
		private static string applicationId;

		public interface AdEventListener
		{
			void onReceiveAd();
			void onFailedToReceiveAd();
		}

		public interface AdDisplayListener
		{
			void adHidden();
			void adDisplayed();
			void adClicked();
		}

		public static void init(string appId) { applicationId = appId; }

		public static void loadAd(AdEventListener listener)
		{
			if (string.IsNullOrEmpty(applicationId)) listener.onFailedToReceiveAd();
			else listener.onReceiveAd();
		}

		public static void showAd(AdDisplayListener listener)
		{
			listener.adDisplayed();
			listener.adHidden();
		}
	}
}

// Keeps its settings; there is no tracking service.
public class GoogleAnalyticsV4
{
	private static GoogleAnalyticsV4 instance;
	public string androidTrackingCode, IOSTrackingCode, productName, bundleIdentifier, bundleVersion;

	public static GoogleAnalyticsV4 getInstance()
	{
		if (instance == null) instance = new GoogleAnalyticsV4();
		return instance;
	}

	public void Init() { }
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		private static string gameId;

		/// <summary>
		/// Always true in this stub; Unity Ads reports false on platforms it does not support.
		/// </summary>
		public static bool isSupported { get { return true; } }

		public static void Initialize(string appId, bool testMode) { gameId = appId; }

		public static bool IsReady() { return !string.IsNullOrEmpty(gameId); }

		/// <summary>
		/// This ignores the placement and readiness and reports Finished at once. Unity Ads shows
		/// an ad and may report Skipped or Failed.
		/// </summary>
		public static void Show(string placementId, ShowOptions showOptions) { showOptions.resultCallback(ShowResult.Finished); }
	}
}
