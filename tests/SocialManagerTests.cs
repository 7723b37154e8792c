/*
 * Loads the game's scenes to check SocialManager: SDK setup from the settings labels, one instance
 * kept across scene loads, ad calls leaving timeScale at 1, and a finished rewarded ad closing the
 * lose popup.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class SocialManagerTests : SceneTest
{
	[Fact]
	public void SettingsStartTheSdksAndKeepTheAdIdWithoutTheServer()
	{
		// These values are cleared first so the assertions see what the scene set, not values left
		// over from earlier tests.
		OneSignal.builder = null;
		GoogleAnalyticsV4.getInstance().androidTrackingCode = null;

		Load(Program.HomeScene);
		EngineHost.Frame(Program.FrameLength);

		Assert.True(FB.IsInitialized);
		Assert.Equal(FacebookSettings.AppLabels[1], OneSignal.builder.appID);
		Assert.Equal(OneSignal.OSInFocusDisplayOption.Notification, OneSignal.builder.displayOption);
		Assert.True(Advertisement.IsReady());
		Assert.Equal(FacebookSettings.AppLabels[4], GoogleAnalyticsV4.getInstance().androidTrackingCode);
		Assert.Equal(FacebookSettings.AppLabels[8], GoogleAnalyticsV4.getInstance().bundleVersion);
		// The text joins a fixed prefix with label 2.
		Assert.Equal("use from setting.\nadmob : " + FacebookSettings.AppLabels[2], SocialManager.Instance.GetInformation());
	}

	[Fact]
	public void OneManagerIsKeptAcrossScenes()
	{
		Load(Program.HomeScene);
		SocialManager kept = SocialManager.Instance;

		Load(Program.SelectLevelScene, Program.HomeScene);

		Assert.True(kept == SocialManager.Instance);
		// No SocialManager is found after the kept one is destroyed, so the two later loads left
		// no second copy.
		Object.Destroy(kept.gameObject);
		Assert.True(Object.FindObjectOfType<SocialManager>() == null);
	}

	[Fact]
	public void AnInterstitialLoadsWithoutStoppingTimeAndClosesBackToPlay()
	{
		Load(Program.HomeScene);

		SocialManager.Instance.RequestAds();
		Assert.Equal(1f, Time.timeScale);
		SocialManager.Instance.RequestAds();
		Assert.Equal(1f, Time.timeScale);
		SocialManager.Instance.ShowAds();
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void AFinishedRewardedAdContinuesTheGame()
	{
		Load(Program.HomeScene, Program.GameScene);
		// The lose popup must be open for the rewarded ad to have a game to continue.
		ShowLose();

		SocialManager.Instance.ShowUnityAds();

		Assert.False(Main.isFinishLevel);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Main.popupGameLose.activeSelf);
	}
}
