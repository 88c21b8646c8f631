/*
 * Checks the branches that the jobs rest on: bought ads, ad counters and first-visit flags, input
 * blocked while a dialog is open, caps on track sliding and on hits, and the limits of parking,
 * camera and mesh combining. Each test first sets the state that picks a branch, such as a pref, a
 * GameManager field or a held key. It then opens a scene and reads the log or object state. Ad
 * checks go through Shown(), where an empty string means a visit showed no interstitial.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests : GameTest
{
	[Fact]
	public void BoughtAdsSkipEveryServiceButTheAnalyticsSession()
	{
		// With the remove-ads pref set, the menu opening starts only the analytics session.
		PlayerPrefsX.SetBool("unlock_remove_ads", true);
		string log = Open(0);
		Assert.DoesNotContain("Heyzap", log);
		Assert.DoesNotContain("Admob", log);
		Assert.DoesNotContain("Flurry", log);
		Assert.Contains("Analytics session started", log);
	}

	[Fact]
	public void EmptySceneNamesAreReported()
	{
		Open(0);
		// A new AdsController with no scene names reports the error on its first frame.
		var ads = new GameObject("Ads without scenes");
		ads.AddComponent<AdsController>().GoogleAnalytics = ads.AddComponent<GoogleAnalyticsV3>();
		Assert.Contains("ERROR: Please add scene names in ads object inspecter view", During(() => Frames()));
	}

	[Fact]
	public void AdRotationsGoRoundWholeRounds()
	{
		// Bought ads keep the final scene's own ads out, not the rotation.
		PlayerPrefsX.SetBool("unlock_remove_ads", true);
		Open(0);
		const string alert = "Java com.zalvozo.androidlib.AdsClass.showAlert(YOUR_GP_LEADBOLT_ALERT_ID)";
		const string heyzap = "Heyzap interstitial shown: default", admob = "Admob interstitial shown: YOUR_GP_ADMOB_INTERSTITIAL_ID";
		// Four final-scene visits give nothing, Heyzap, Admob, nothing; the Heyzap visit also
		// loads the next Admob interstitial. Each selection visit shows the Leadbolt alert.
		var finals = Enumerable.Range(0, 4).Select(_ => Open(4)).ToArray();
		Assert.Equal(new[] { "", heyzap, admob, "" }, finals.Select(Shown));
		Assert.Contains("Admob interstitial loaded", finals[1]);
		Assert.Equal(new[] { alert, alert }, new[] { Open(1), Open(1) }.Select(Shown));

		// Three calls to each manual method show its two services in order, and the third call
		// shows nothing.
		var manual = Enumerable.Range(0, 3).Select(_ => Shown(During(AdsController.showChartboostAndLeadboltManually)))
			.Concat(Enumerable.Range(0, 3).Select(_ => Shown(During(AdsController.showAdmobAndHeyzapManually))));
		Assert.Equal(new[] { "Java com.zalvozo.androidlib.AdsClass.showLeadBoltInterstitial(YOUR_GP_LEADBOLT_INTERSTITIAL_ID)",
			"Chartboost interstitial shown at Default", "", heyzap, admob, "" }, manual);
		Assert.Equal(alert, Shown(During(AdsController.showLeadboltAlertManually)));
	}

	[Fact]
	public void MenuInterstitialIsFreshOnlyOnEvenCountsAndNeverOnceBought()
	{
		Open(0);
		GameManager.Instance.isfirsttimeAdd = false;
		// With the counter at 1 (odd), the menu shows the interstitial it already has without
		// loading a new one, and the counter becomes 2.
		GameManager.Instance.SelSceneAdsCounter = 1;
		string odd = Open(0);
		Assert.Contains("Admob interstitial shown", odd);
		Assert.DoesNotContain("Admob interstitial loaded", odd);
		Assert.Equal(2, GameManager.Instance.SelSceneAdsCounter);

		// Once ads are bought, the menu does no Admob work and leaves the counter at 2.
		PlayerPrefsX.SetBool("unlock_remove_ads", true);
		Assert.DoesNotContain("Admob", Open(0));
		Assert.Equal(2, GameManager.Instance.SelSceneAdsCounter);
	}

	[Fact]
	public void RatingPromptComesOnTheSeventhOpeningNotTheSixth()
	{
		// Stored 5: the sixth opening shows no prompt and the seventh does. While the prompt is
		// up, Race leaves scene 0 loaded.
		PlayerPrefs.SetInt("rating_dialog", 5);
		Open(0);
		Assert.False(O("RateUs").activeSelf);
		Open(0);
		Assert.True(O("RateUs").activeSelf);
		Send("Menu", "RaceBtnUp");
		Frames();
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void BackKeyDialogBlocksTheMenuUntilAnswered()
	{
		Open(0);
		// One frame with Escape held opens the exit dialog. Help and Race do nothing until No
		// closes it, and Yes logs Application.Quit.
		UnityHost.Hold(KeyCode.Escape);
		Frames();
		Assert.True(O("ExitDialog").activeSelf);
		Send("Menu", "HelpBtnUp");
		Send("Menu", "RaceBtnUp");
		Frames();
		Assert.False(O("HelpScreen").activeSelf);
		Assert.Equal(0, Application.loadedLevel);
		Send("Menu", "YesButtonUp");
		Assert.Contains("Application.Quit", Log);
		Send("Menu", "NoButtonUp");
		Assert.False(O("ExitDialog").activeSelf);
		Send("Menu", "RaceBtnUp");
		Frames();
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void OwnedOrBoughtRemoveAdsSetsTheFlagAndHidesTheBanner()
	{
		Open(0, 2);
		// Setting testBoughtSku makes the purchase succeed, which sets the flag and hides the
		// banner.
		GoogleIAB.testBoughtSku = "unlock_remove_ads";
		string log = During(() => { Send("Menu", "RemoveAdsUp"); Frames(); });
		Assert.True(PlayerPrefsX.GetBool("unlock_remove_ads"));
		Assert.Contains("Admob banner hidden", log);

		// Clearing the flag and reopening checks the other route: the inventory reports the
		// product as owned and the flag is set again.
		PlayerPrefsX.SetBool("unlock_remove_ads", false);
		log = Open(0, 2);
		Assert.Contains("Product Name--unlock_remove_ads", log);
		Assert.True(PlayerPrefsX.GetBool("unlock_remove_ads"));
		Assert.Contains("Admob banner hidden", log);
	}

	[Fact]
	public void LockedTrackDoesNothingAndPlayOpensLevelThree()
	{
		// Track 4 is above the saved count of 3, so Loadlevel 4 neither shows the wait panel nor
		// loads, while PlayButtonUp loads scene 3.
		PlayerPrefs.SetInt("trackselected", 3);
		Open(1);
		Assert.Equal(7, UnityHost.objects.Count(o => o.name == "Lock"));
		Send("Selection", "Loadlevel", 4);
		Frames();
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(O("PleasWait").activeSelf);
		Send("Selection", "PlayButtonUp");
		Frames();
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void SelectionBannerWaitsForAFinalScene()
	{
		Open(0);
		// On a selection visit before any final scene there is no banner; once isfirsttimeAdd is
		// cleared, there is one.
		Assert.DoesNotContain("Admob banner shown", Open(1));
		GameManager.Instance.isfirsttimeAdd = false;
		Assert.Contains("Admob banner shown", Open(1));
	}

	[Fact]
	public void TracksSlideAtMostThreeStepsEachWay()
	{
		Open(1);
		// Four sends against a cap of three steps: -21 is where the third Nextlevel leaves Tracks,
		// and four Backlevel sends bring it back to 0.
		for (int i = 0; i < 4; i++) Send("Selection", "Nextlevel");
		Assert.Equal(-21, O("Tracks").transform.position.x);
		for (int i = 0; i < 4; i++) Send("Selection", "Backlevel");
		Assert.Equal(0, O("Tracks").transform.position.x);
	}

	[Fact]
	public void BackButtonOpensTheMenuAndTheBackKeyOnlyOnce()
	{
		// Backbutton returns to the menu, and so does Escape on the next selection visit. On the
		// visit after that, Escape is expected to leave scene 1 loaded.
		Open(1);
		Send("Selection", "Backbutton");
		Frames();
		Assert.Equal(0, Application.loadedLevel);
		Open(1);
		UnityHost.Hold(KeyCode.Escape);
		Frames();
		Assert.Equal(0, Application.loadedLevel);
		Open(1);
		UnityHost.Hold(KeyCode.Escape);
		Frames();
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void TracksPastEightStartAtTheLastPlace()
	{
		// A loadlevel of 9 activates Track 9 but uses the one start place expected for tracks past
		// eight, at a yaw of 0.88.
		GameManager.Instance.loadlevel = 9;
		Open(2);
		Assert.True(O("Track 9").activeSelf);
		Near(new Vector3(995.07f, -2.961f, 954f), O("DirtBike").transform.position);
		Assert.Equal(0.88f, O("DirtBike").transform.rotation.eulerAngles.y, 2);
	}

	[Fact]
	public void AFourthHitChangesNothing()
	{
		Open(2);
		// From 3 hits, a fourth raises the count to 4 but moves no life icon, changes no truck
		// sprite and logs no error.
		GameManager.Instance.numofcollision = 3;
		string log = During(() => { Contact("DirtBike", "Car_1"); Frames(60); });
		Assert.Equal(4, GameManager.Instance.numofcollision);
		Assert.DoesNotContain("ERROR", log);
		Near(new Vector3(0, 8, 2), O("life1").transform.localPosition);
		Near(new Vector3(0, 8, 2), O("life2").transform.localPosition);
		Assert.All(new[] { "Truck1", "Truck2", "Truck3" }, t => Assert.Equal("Mini-car", O(t).GetComponent<tk2dSprite>().CurrentSpriteName));
	}

	[Fact]
	public void CameraGoesAheadWhenReversingAndStaysWhenStopped()
	{
		Open(2);
		var bike = O("DirtBike").transform;
		var camera = O("Main_Camera").transform;
		// Reversing at speed 10 still gives the camera the same offset along the bike's forward
		// axis. With the bike stopped, the camera keeps its last position.
		bike.rigidbody.velocity = -bike.forward * 10;
		Frames();
		Near(bike.position + Vector3.up * 2.38f - bike.forward * 25, camera.position);
		var kept = camera.position;
		bike.rigidbody.velocity = Vector3.zero;
		Frames();
		Near(kept, camera.position);
	}

	[Fact]
	public void OneLeftWheelOutsideTheSpotDoesNotWin()
	{
		Open(2);
		var bike = O("DirtBike").transform;
		bike.rotation = Quaternion.identity;
		// With identity rotation, an offset of 2.5 along z moves one left wheel out of the spot,
		// so no win is logged.
		bike.position = O("ParkingSpot").transform.position + new Vector3(0, 0, 2.5f);
		Assert.DoesNotContain("You win !", During(() => Frames()));
	}

	[Fact]
	public void TrafficWrapsRoundItsWaypointsAndStopsForACar()
	{
		Open(2);
		// Touching the three waypoints in turn wraps the index back to 0, reactivates Waypoint1
		// and hides Waypoint3.
		foreach (var point in new[] { "Waypoint1", "Waypoint2", "Waypoint3" })
		{
			Contact("Traffic", point);
			Frames();
		}
		Assert.Equal(0, O("Traffic").GetComponent<waypoints>().waypoint);
		Assert.True(O("Waypoint1").activeSelf);
		Assert.False(O("Waypoint3").activeSelf);

		// A car in contact stops the traffic car and logs the detection. Ending that contact
		// restores speed 2 within one frame.
		Contact("Traffic", "Car_1");
		Assert.Contains("Traffic detected..!", During(() => Frames()));
		Assert.Equal(0, O("Traffic").rigidbody.velocity.magnitude);
		Contact("Traffic", "Car_1", false);
		Frames();
		Assert.Equal(2, O("Traffic").rigidbody.velocity.magnitude, 3);
	}

	[Fact]
	public void OneMaterialCombinesOntoTheObjectItself()
	{
		Open(2);
		// Two quads with one shared material combine onto the parent itself. Its mesh holds their
		// 8 vertices, its renderer shows the shared material, and no Combined mesh object is added
		// beyond the level's two.
		var parent = new GameObject("Wall");
		var stone = new Material { name = "Stone" };
		Levels.Quad("Left", parent, 0, stone);
		Levels.Quad("Right", parent, 2, stone);
		parent.AddComponent<CombineChildren>();
		Frames();
		Assert.Equal(8, parent.GetComponent<MeshFilter>().mesh.vertices.Length);
		Assert.True(parent.renderer.enabled);
		Assert.Same(stone, parent.renderer.material);
		Assert.False(O("Left").renderer.enabled);
		Assert.Equal(2, UnityHost.objects.Count(o => o.name == "Combined mesh"));
	}

	[Fact]
	public void BoughtAdsKeepTheFinalSceneQuietButClearTheFirstVisit()
	{
		// With ads bought, the final scene shows no Chartboost, SelSceneAdsCounter stays at 0 and
		// isfirsttimeAdd stays false.
		Open(0);
		GameManager.Instance.isfirsttimeAdd = false;
		PlayerPrefsX.SetBool("unlock_remove_ads", true);
		Open(4);
		Assert.DoesNotContain("Chartboost interstitial shown", Open(4));
		Assert.Equal(0, GameManager.Instance.SelSceneAdsCounter);
		Assert.False(GameManager.Instance.isfirsttimeAdd);
	}
}
