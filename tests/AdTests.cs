/*
 * Drives the ad flow of scene 0 through the player loop. Each test builds the scene and runs
 * frames so the SDK object can answer. It then feeds in taps, key presses and SendMessage calls,
 * and checks which banner objects exist, whether the app quits and how many impression and click
 * hits were counted. A SendMessage with a string reaches a one-parameter method through
 * Player.Send, and Tap takes GUI coordinates with the origin at the top left.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class AdTests : SceneTest
{
	// Scene 0 after the SDK has answered the API key and both start banners have loaded.
	static GameObject Started()
	{
		Program.BuildScene();
		// 0.2 s at 1/30 s per frame rounds to 6 frames.
		Player.Run(0.2f);
		return GameObject.Find("__AppsgeyserSDK");
	}

	[Fact]
	public void SdkStartShowsTheStartAndSmallBannersAndEscapeClosesThenAsks()
	{
		Started();
		Assert.True(OSHookBridge.isStart());
		Assert.True(GameObject.Find("FullScreenObject").GetComponent<FullScreenBannerSession>().loaded);
		Assert.True(SmallBanner.Instance.loaded);
		// One impression per loaded banner: the full-screen one and the small one.
		Assert.Equal(2, Hits("impression"));
		Press(KeyCode.Escape);
		Assert.Null(GameObject.Find("FullScreenObject"));
		// The second Escape, with no full-screen banner left, must not quit.
		Press(KeyCode.Escape);
		Assert.False(Application.hasQuit);
	}

	[Fact]
	public void NothingShowsBeforeTheBridgeHasStarted()
	{
		// No frame runs here, so the bridge never starts and both the banner call and the request
		// come back empty.
		Program.BuildScene();
		OSHookBridge.TryToShowBanner();
		Assert.Null(GameObject.Find("FullScreenObject"));
		Assert.Null(OSHookBridge.TrySendRequst(OSHookBridge.GetUnityUrl()));
	}

	[Fact]
	public void EscapeCloseOrFailQuitsAndOtherClosesDoNot()
	{
		var sdk = Started();
		sdk.SendMessage("closeBanner", "session");
		sdk.SendMessage("failBanner", "session");
		Assert.False(Application.hasQuit);
		// Of these three, only a failure with the escape action quits.
		sdk.SendMessage("failBanner", "escape");
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void EscapeOnTheOnCloseBannerQuits()
	{
		var sdk = Started();
		Press(KeyCode.Escape);
		// BannerOnClose brings back a full-screen banner whose action is onclose, and Escape on
		// that one quits.
		sdk.SendMessage("BannerOnClose", "x");
		Assert.Equal("onclose", GameObject.Find("FullScreenObject").GetComponent<FullScreenBannerSession>().action);
		Press(KeyCode.Escape);
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void SessionBannerComesEveryMinuteAfterTheStartButton()
	{
		Started();
		Press(KeyCode.Escape);
		One<GameController>().btnStartShow();
		Assert.Equal("session", GameObject.Find("FullScreenObject").GetComponent<FullScreenBannerSession>().action);
		Press(KeyCode.Escape);
		// 59 s is 1770 frames and 1.1 s is 33 more, so the banner is absent at 59 s and back by
		// 60.1 s.
		Player.Run(59);
		Assert.Null(GameObject.Find("FullScreenObject"));
		Player.Run(1.1f);
		Assert.NotNull(GameObject.Find("FullScreenObject"));
	}

	[Fact]
	public void FullScreenBannerCountsOneImpressionAndItsCloseButtonQuitsOnlyOnClose()
	{
		var sdk = Started();
		// A further 30 frames must not add impressions.
		Player.Run(1);
		Assert.Equal(2, Hits("impression"));
		// The centre tap opens the dialog; 450,35 is the banner's close button.
		Tap(240, 400);
		Assert.NotNull(GameObject.Find("FullScreenObject").GetComponent<alertOpaneAds>());
		Tap(450, 35);
		Assert.Null(GameObject.Find("FullScreenObject"));
		Assert.False(Application.hasQuit);

		sdk.SendMessage("BannerOnClose", "x");
		// These 6 frames let the onclose banner load before its close button is tapped.
		Player.Run(0.2f);
		Tap(450, 35);
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void AdDialogOpensTheLinkOnOpenAndNothingOnCancel()
	{
		Started();
		Tap(240, 400);
		// 240,395 is the dialog's cancel button and 240,355 its open button.
		Tap(240, 395);
		Assert.Null(GameObject.Find("FullScreenObject").GetComponent<alertOpaneAds>());
		Assert.Equal(0, Hits("click"));
		Tap(240, 400);
		Tap(240, 355);
		Assert.Equal(1, Hits("click"));
	}

	[Fact]
	public void SmallBannerTapTracksTheClickAndTheXClosesIt()
	{
		Started();
		// The full-screen banner is still up, so this tap counts no click until Escape closes it.
		Tap(100, 25);
		Assert.Equal(0, Hits("click"));
		Press(KeyCode.Escape);
		Tap(100, 25);
		Assert.Equal(1, Hits("click"));
		Tap(310, 40);
		Assert.True(SmallBanner.Instance == null);
	}

	[Fact]
	public void SmallBannerRenewsOnRefreshUntilAnAdMobAnswer()
	{
		Started();
		var first = SmallBanner.Instance;
		// 61 s is 1830 frames, past one refresh: the first small banner is gone and a new one has
		// loaded.
		Player.Run(61);
		Assert.True(first == null);
		Assert.True(SmallBanner.Instance.loaded);

		SmallBanner.Instance.admob("id", "click", "impression");
		var later = (GameObject)Object.Instantiate(Resources.Load("SmallBannerObject", typeof(GameObject)));
		// After admob, a fresh small banner removes itself within one frame, since deferred
		// Destroy calls run at the frame's end.
		Player.Frame();
		Assert.True(later == null);
	}

	[Fact]
	public void BannerSequenceShowsTheNextOnlyAfterTheCurrentHasLoaded()
	{
		Started();
		var banners = new[] { new GameObject("first"), new GameObject("second") };
		foreach (var go in banners)
		{
			go.SetActive(false);
			go.AddComponent<FullScreenBannerSession>();
		}
		new GameObject("sequence").AddComponent<textureBannerController>().BannerObject = banners;
		Player.Frame();
		Assert.True(banners[0].activeSelf);
		// Waits at most 10 frames for the first banner to load, checking that the second stays
		// hidden meanwhile.
		for (int i = 0; !banners[0].GetComponent<FullScreenBanner>().loaded; i++)
		{
			Assert.False(banners[1].activeSelf);
			Assert.True(i < 10);
			Player.Frame();
		}
		// One more frame lets the controller activate the second banner.
		Player.Frame();
		Assert.True(banners[1].activeSelf);
	}

	[Fact]
	public void RightClickShowsABanner()
	{
		Started();
		Press(KeyCode.Escape);
		// Button 1 is the right mouse button.
		Tap(10, 10, 1);
		Assert.Equal("session", GameObject.Find("FullScreenObject").GetComponent<FullScreenBannerSession>().action);
	}
}
