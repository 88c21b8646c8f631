/*
 * Drives each scene of the game through GameTest's helpers and checks either what the game logged
 * or object state: active flags, positions, sprite names, saved prefs and the loaded level. Open
 * loads a scene index and runs frames. During captures only the log text that a block adds. Shown
 * reduces a log to its interstitial and Java bridge lines, in order. As used here, scene 0 is the
 * menu, 1 the track selection, 2 the parking level and 4 the final scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each job of the game, through the example's levels.
public class JobTests : GameTest
{
	/// <summary>
	/// Expected Shown() entries: the Android bridge call for a Leadbolt interstitial and the
	/// Chartboost shown line, each matched against the logged text exactly.
	/// </summary>
	const string Leadbolt = "Java com.zalvozo.androidlib.AdsClass.showLeadBoltInterstitial(YOUR_GP_LEADBOLT_INTERSTITIAL_ID)";
	const string Chartboost = "Chartboost interstitial shown at Default";

	[Fact]
	public void AdsStartUpCopiesTheKeysAndStartsEachServiceTheFirstTimeOnly()
	{
		// The first menu visit runs the one-time ad start-up, so every service's start line must
		// appear in its log.
		string first = Open(0);
		foreach (var line in new[] { "Heyzap started: YOUR_HEYZAP_PUBLISHER_ID", "Chartboost interstitial cached at Default", "Admob banner shown at Top",
			"Admob interstitial loaded: YOUR_GP_ADMOB_INTERSTITIAL_ID", "Flurry session started: YOUR_GP_FLURRY_API_KEY", "LOAD ECLIPSE JAR FILE", "Analytics session started" })
			Assert.Contains(line, first);
		// These two AdsHandler fields are filled during that start-up, so they show the keys and
		// scene names were copied.
		Assert.Equal("Selection", AdsHandler.Instance.lcLeadboltAlertScene);
		Assert.Equal("YOUR_GP_ADMOB_BANNER_ID", AdsHandler.Instance.lcGPAdmobBanner);
		// Opening the selection scene afterwards must not start the services a second time.
		Assert.DoesNotContain("Heyzap started", Open(1));

		// On an iPhone the IP keys go out, and the Android-only Leadbolt bridge is left alone.
		UnityHost.platform = RuntimePlatform.IPhonePlayer;
		// Clearing the first-time flag and the ads object lets start-up run again in the same
		// process, this time under the iPhone platform.
		AdsHandler.Instance.FirstTimeFlag = false;
		AdsHandler.Instance.adsObject = null;
		string iPhone = Open(0) + Open(1);
		foreach (var line in new[] { "Admob banner loaded: YOUR_IP_ADMOB_BANNER_ID", "Admob interstitial loaded: YOUR_IP_ADMOB_INTERSTITIAL_ID", "Flurry session started: YOUR_IP_FLURRY_API_KEY" })
			Assert.Contains(line, iPhone);
		Assert.DoesNotContain("Java", iPhone);
		Assert.DoesNotContain("ERROR", iPhone);
	}

	[Fact]
	public void MenuVisitsShowNoneThenLeadboltThenChartboost()
	{
		// Each entry is one menu visit's Shown() text, so an empty string means that visit showed
		// no interstitial; the expected pattern is nothing, Leadbolt, Chartboost, nothing.
		var visits = Enumerable.Range(0, 4).Select(_ => Shown(Open(0))).ToArray();
		Assert.Equal(new[] { "", Leadbolt, Chartboost, "" }, visits);
	}

	[Fact]
	public void AdsHandlerServesTheBannerAnalyticsAndStorePages()
	{
		Open(0);
		var ads = AdsHandler.Instance;
		// Seven calls give eight lines, because the screen log writes two. The assertion compares
		// the whole trimmed block line by line, so any extra or reordered line fails.
		string log = During(() =>
		{
			ads.HideAdmobBanner();
			ads.ShowAdmobBanner();
			ads.LogScreenGoogleAnalytic("Menu");
			ads.LogEventGoogleAnalytic("Race");
			ads.EndGoogleAnalyticSession();
			ads.LoadPlumMoreFun();
			ads.LoadZalvozoMoreFun();
		});
		Assert.Equal(new[] { "Admob banner hidden", "Admob banner shown at Top", "Analytics screen: Menu", "Analytics tracker SCREEN_NAME = Menu",
			"Analytics event: ButtonTap/Race", "Analytics session ended",
			"Application.OpenURL https://play.google.com/store/apps/developer?id=Sample+Games",
			"Application.OpenURL https://play.google.com/store/apps/developer?id=Example+Studio" }, log.Trim().Split('\n').Select(l => l.Trim()));
	}

	[Fact]
	public void MainMenuTogglesHelpAndOpensTheSelection()
	{
		Open(0);
		// HelpBtnUp and HideHelpScreen toggle the same HelpScreen object, which starts inactive.
		Assert.False(O("HelpScreen").activeSelf);
		Send("Menu", "HelpBtnUp");
		Assert.True(O("HelpScreen").activeSelf);
		Send("Menu", "HideHelpScreen");
		Assert.False(O("HelpScreen").activeSelf);
		Send("Menu", "RaceBtnUp");
		// One frame runs before loadedLevel is read, so that a load started by the message has
		// taken effect.
		Frames();
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void RatingPromptOpensTheStoreOrTheMailAndCloses()
	{
		// With 6 stored, this opening is the seventh, the one that shows the prompt; RuleTests
		// checks that 5 does not.
		PlayerPrefs.SetInt("rating_dialog", 6);
		Open(0);
		Assert.True(O("RateUs").activeSelf);
		// While the prompt is up, HelpBtnUp must leave the help screen closed.
		Send("Menu", "HelpBtnUp");
		Assert.False(O("HelpScreen").activeSelf);
		Send("Menu", "RateUsBtn");
		Assert.False(O("RateUs").activeSelf);
		Assert.Contains("Application.OpenURL https://play.google.com/store/apps/details?id=com.example.dirtbike.parking", Log);
		// Rating also writes a RatingDate key into the prefs file.
		Assert.Contains("RatingDate=", Prefs);
		Send("Menu", "SendEmail");
		Assert.Contains("Application.OpenURL mailto:feedback@studio.example?subject=Feeback&body=\n", Log);
	}

	[Fact]
	public void MenuShowsAFreshInterstitialAndTheBannerAfterAFinalScene()
	{
		Open(0);
		// With the first-visit flag cleared, the menu loads and shows a new Admob interstitial,
		// shows the banner and raises SelSceneAdsCounter from 0 to 1.
		GameManager.Instance.isfirsttimeAdd = false;
		string log = Open(0);
		Assert.Contains("Admob interstitial loaded", log);
		Assert.Contains("Admob interstitial shown", log);
		Assert.Contains("Admob banner shown at Top", log);
		Assert.Equal(1, GameManager.Instance.SelSceneAdsCounter);
	}

	[Fact]
	public void RemoveAdsAsksTheStoreWhichAnswersUnpaid()
	{
		// Two frames here, so that both the inventory query and its reply (no purchases, one sku)
		// appear in the log.
		string log = Open(0, 2);
		Assert.Contains("GoogleIAB.queryInventory unlock_remove_ads", log);
		Assert.Contains("queryInventorySucceededEvent. total purchases: 0, total skus: 1", log);
		// testBoughtSku is null, so the purchase attempt fails and the remove-ads flag must stay
		// false.
		log = During(() => { Send("Menu", "RemoveAdsUp"); Frames(); });
		Assert.Contains("GoogleIAB.purchaseProduct unlock_remove_ads", log);
		Assert.Contains("purchaseFailedEvent", log);
		Assert.False(PlayerPrefsX.GetBool("unlock_remove_ads"));
	}

	[Fact]
	public void SelectionLocksTracksAboveTheSavedCountAndLoadsAnUnlockedOne()
	{
		// A saved count of 3 leaves Track1 to Track3 open; Range(4, 7) yields Track4 through
		// Track10, the seven tracks expected to carry a Lock child.
		PlayerPrefs.SetInt("trackselected", 3);
		Open(1);
		var locks = UnityHost.objects.Where(o => o.name == "Lock").ToArray();
		Assert.Equal(Enumerable.Range(4, 7).Select(i => "Track" + i), locks.Select(l => l.transform.parent.name));
		// Each lock sits at its track's position and shows the Lock sprite.
		Assert.All(locks, l => Near(l.transform.parent.position, l.transform.position));
		Assert.All(locks, l => Assert.Equal("Lock", l.GetComponent<tk2dSprite>().CurrentSpriteName));
		// Each unlock message writes its car key as 1 into the prefs file.
		Send("Selection", "unlockCar_1");
		Send("Selection", "unlockCar_2");
		Assert.Contains("tr_marshcar=1", Prefs);
		Assert.Contains("tr_hummercar=1", Prefs);
		// Loadlevel with an open track shows the wait panel at once. One frame later scene 2 is
		// loaded and GameManager.loadlevel holds 2.
		Send("Selection", "Loadlevel", 2);
		Assert.True(O("PleasWait").activeSelf);
		Frames();
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(2, GameManager.Instance.loadlevel);
	}

	[Fact]
	public void LevelStartKeepsTheChosenTrackAndPlacesTheBike()
	{
		Open(0);
		// loadlevel chooses which track the race scene activates. For 3 the bike gets a fixed
		// start position and a yaw of about 181 degrees, compared to two decimals.
		GameManager.Instance.loadlevel = 3;
		string log = Open(2, 2);
		Assert.Equal(new[] { "Track 3" }, Enumerable.Range(1, 10).Select(i => O("Track " + i)).Where(t => t.activeSelf).Select(t => t.name));
		Near(new Vector3(1141.82f, -2.961f, 963.73f), O("DirtBike").transform.position);
		Assert.Equal(181, O("DirtBike").transform.rotation.eulerAngles.y, 2);
		Assert.Contains("Admob banner hidden", log);
		Assert.Equal(3, O("Stoptext").transform.rotation.eulerAngles.y, 2);
	}

	[Fact]
	public void HitsTakeTheLivesAwayOneContactAtATime()
	{
		Open(2);
		// Two contact begins with no end between them count as one hit: numofcollision is 1 and
		// only Truck1 turns red.
		Contact("DirtBike", "Car_1");
		Contact("DirtBike", "Car_1");
		Assert.Equal(1, GameManager.Instance.numofcollision);
		Assert.Equal("Mini-car-red", O("Truck1").GetComponent<tk2dSprite>().CurrentSpriteName);
		Assert.Equal("Mini-car", O("Truck2").GetComponent<tk2dSprite>().CurrentSpriteName);
		// Frame counts after the hit: life2 is still at y 0 after 55 and after 95 frames, and at y
		// 8 after 155.
		Frames(55);
		Near(new Vector3(0, 0, 2), O("life2").transform.localPosition);
		Frames(40);
		Near(new Vector3(0, 0, 2), O("life2").transform.localPosition);
		Frames(60);
		Near(new Vector3(0, 8, 2), O("life2").transform.localPosition);

		// Ending the contact and beginning it again makes the second hit, which reddens Truck2 and
		// moves life1.
		Contact("DirtBike", "Car_1", false);
		Contact("DirtBike", "Car_1");
		Assert.Equal("Mini-car-red", O("Truck2").GetComponent<tk2dSprite>().CurrentSpriteName);
		Frames(55);
		Near(new Vector3(0, 0, 2), O("life1").transform.localPosition);

		// The third hit reddens Truck3, and both life icons are expected at y 8 at once, with no
		// frames run.
		Contact("DirtBike", "Car_1", false);
		Contact("DirtBike", "Car_1");
		Assert.Equal("Mini-car-red", O("Truck3").GetComponent<tk2dSprite>().CurrentSpriteName);
		Near(new Vector3(0, 8, 2), O("life1").transform.localPosition);
		Near(new Vector3(0, 8, 2), O("life2").transform.localPosition);
	}

	[Fact]
	public void HudShowsTheSpeedAndTheSecondsSinceTheLevelLoaded()
	{
		Open(2);
		// The texts are read after 60 frames in all (Open's one plus 59), at a steady 4.2 along z.
		O("DirtBike").rigidbody.velocity = new Vector3(0, 0, 4.2f);
		Frames(59);
		Assert.Equal("13", O("SpeedText").GetComponent<tk2dTextMesh>().text);
		Assert.Equal("1", O("timeText").GetComponent<tk2dTextMesh>().text);
	}

	[Fact]
	public void CameraFollowsBehindTheBikeGoingForward()
	{
		Open(2);
		var bike = O("DirtBike").transform;
		// Going forward, after one frame the camera should sit 25 units back along the bike's
		// forward axis and 2.38 up, with a 65 degree field of view.
		bike.rigidbody.velocity = bike.forward * 10;
		Frames();
		Near(bike.position + Vector3.up * 2.38f - bike.forward * 25, O("Main_Camera").transform.position);
		Assert.Equal(65, O("Main_Camera").camera.fieldOfView);
	}

	[Fact]
	public void ShadowStaysAboveTheBikeFacingDownAndTurningWithIt()
	{
		Open(2);
		var bike = O("DirtBike").transform;
		// A 45 degree yaw checks that the shadow turns with the bike: its forward points straight
		// down, and its up axis matches the bike's forward.
		bike.rotation = Quaternion.Euler(0, 45, 0);
		Frames();
		var shadow = O("Shadow").transform;
		Near(bike.position + new Vector3(0, 8.246965f, 0), shadow.position);
		Near(new Vector3(0, -1, 0), shadow.forward);
		Near(bike.forward, shadow.rotation * Vector3.up);
	}

	[Fact]
	public void ParkingWithBothLeftWheelsInTheSpotWins()
	{
		Open(2);
		var bike = O("DirtBike").transform;
		bike.rotation = Quaternion.identity;
		// The right wheels stand outside.
		bike.position = O("ParkingSpot").transform.position + new Vector3(2.4f, 0, 0);
		Assert.Contains("You win !", During(() => Frames()));
	}

	[Fact]
	public void TrafficDrivesToItsWaypointAndMovesOnWhenItGetsThere()
	{
		Open(2);
		var car = O("Traffic");
		// After 11 frames the traffic car has passed z 0.3 at speed 2, and its left wheel has a
		// nonzero yaw.
		Frames(10);
		Assert.True(car.transform.position.z > 0.3f);
		Assert.Equal(2, car.rigidbody.velocity.magnitude, 3);
		Assert.NotEqual(0, O("TrafficWheelL").transform.rotation.eulerAngles.y);
		// Reaching Waypoint1 hides it, activates the next waypoint and advances the index to 1.
		Contact("Traffic", "Waypoint1");
		Assert.False(O("Waypoint1").activeSelf);
		Assert.True(O("Waypoint2").activeSelf);
		Assert.Equal(1, car.GetComponent<waypoints>().waypoint);
	}

	[Fact]
	public void PathFollowerMovesTwoPercentASecondFacingAheadAndStartsOver()
	{
		// After 50 frames the follower is near the path start, facing 45 degrees between x and z.
		// 2500 more frames take it past the end, so it starts over at x below -49.
		Open(2, 50);
		var follower = O("PathFollower").transform;
		Near(new Vector3(-49.6f, 0, 0.4f), follower.position);
		Near(new Vector3(0.7071f, 0, 0.7071f), follower.forward);
		Frames(2500);
		Assert.True(follower.position.x < -49, "not started over: " + follower.position);
	}

	[Fact]
	public void TunnelHidesItsRenderersWhileSomethingIsInside()
	{
		Open(2);
		// Entering the tunnel trigger disables both renderers; ending the contact enables them
		// again.
		Contact("DirtBike", "Tunnel");
		Assert.False(O("TunnelLamp").renderer.enabled);
		Assert.False(O("TunnelWall").renderer.enabled);
		Contact("DirtBike", "Tunnel", false);
		Assert.True(O("TunnelLamp").renderer.enabled);
		Assert.True(O("TunnelWall").renderer.enabled);
	}

	[Fact]
	public void ChildMeshesMergeIntoOneCombinedMeshPerMaterial()
	{
		Open(2);
		// Combining disables each building's own renderer and adds one object named Combined mesh
		// per material, keyed here by material name.
		Assert.All(new[] { "Building1", "Building2", "Building3" }, n => Assert.False(O(n).renderer.enabled));
		var combined = UnityHost.objects.Where(o => o.name == "Combined mesh").ToDictionary(o => o.renderer.material.name);
		Assert.Equal(O("Buildings").transform, combined["Brick"].transform.parent);
		// MeshCombineUtility.Combine only appends, so the Brick mesh's 8 vertices and 4 triangles
		// are its children's totals. The vertex (6, 1, 0) shows that a child's transform was
		// applied.
		Assert.Equal(8, combined["Brick"].GetComponent<MeshFilter>().mesh.vertices.Length);
		Assert.Equal(4, combined["Brick"].GetComponent<MeshFilter>().mesh.triangles.Length / 3);
		Assert.Contains(new Vector3(6, 1, 0), combined["Brick"].GetComponent<MeshFilter>().mesh.vertices);
		Assert.Equal(4, combined["Glass"].GetComponent<MeshFilter>().mesh.vertices.Length);
	}

	[Fact]
	public void FinalSceneAlternatesChartboostAndAdmobAfterTheFirstVisit()
	{
		Open(0);
		// The first final-scene visit shows no Chartboost and clears isfirsttimeAdd. Later visits
		// alternate: Chartboost with a fresh Admob load, then two Admob shown lines, leaving
		// SelSceneAdsCounter at 2.
		Assert.DoesNotContain(Chartboost, Open(4));
		Assert.False(GameManager.Instance.isfirsttimeAdd);
		string second = Open(4);
		Assert.Contains(Chartboost, second);
		Assert.Contains("Admob interstitial loaded", second);
		string third = Open(4);
		Assert.DoesNotContain(Chartboost, third);
		// Splitting on a phrase gives one more piece than it has occurrences, so Length - 1 counts
		// them.
		Assert.Equal(2, third.Split("Admob interstitial shown").Length - 1);
		Assert.Equal(2, GameManager.Instance.SelSceneAdsCounter);
	}

	[Fact]
	public void NextButtonReplaysTheLevelFromItsStart()
	{
		Open(2);
		var bike = O("DirtBike");
		// Moving the bike away shows that the replay builds a new DirtBike at the level start
		// rather than keeping the old one.
		bike.transform.position = Vector3.zero;
		Send("NextButton", "onNextBtnUp");
		Frames(2);
		Assert.Equal(2, Application.loadedLevel);
		Assert.NotSame(bike, O("DirtBike"));
		Near(new Vector3(1131.2f, -2.961f, 995.658f), O("DirtBike").transform.position);
		// One Car1 line per load: the first Open and the replay.
		Assert.Equal(2, Log.Split("Car1 is active").Length - 1);
	}

	[Fact]
	public void CarCheckLogsAnActiveCar()
	{
		Assert.Contains("Car1 is active", Open(2));
	}
}
