using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps static singletons and saved prefs, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Opens the example's levels and drives them as the host does; each test starts from the same
// prefs and GameManager and AdsHandler fields.
public abstract class GameTest : IDisposable
{
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Console.SetOut(log);
		Levels.Register();
		var game = GameManager.Instance;
		game.isfirsttimeAdd = true;
		game.SelSceneAdsCounter = 0;
		game.loadlevel = 1;
		game.numofcollision = 0;
		game.isNextLevelLoaded = false;
		var ads = AdsHandler.Instance;
		ads.FirstTimeFlag = ads.FirstSceneAdsFlag = ads.FirstSceneAdsShuffle = ads.LastSceneAdsFlag = ads.LastSceneAdsShuffle = false;
		PlayerPrefsX.SetBool("unlock_remove_ads", false);
		PlayerPrefs.SetInt("rating_dialog", 1);
		PlayerPrefs.SetInt("trackselected", 0);
		GoogleIAB.testBoughtSku = null;
		UnityHost.platform = RuntimePlatform.Android;
	}

	public void Dispose() { Console.SetOut(console); }

	protected string Log => log.ToString();

	// What the action logged.
	protected string During(Action action)
	{
		int from = log.GetStringBuilder().Length;
		action();
		return Log.Substring(from);
	}

	// Opens a level and runs its first frames; returns what that logged.
	protected string Open(int level, int frames = 1) => During(() => { UnityHost.Open(level); Frames(frames); });

	protected static GameObject O(string name) => UnityHost.Get(name);
	protected static void Frames(int n = 1) { while (n-- > 0) UnityHost.Frame(); }
	protected static void Send(string obj, string method, object value = null) { O(obj).SendMessage(method, value); }
	protected static void Contact(string a, string b, bool begins = true) { UnityHost.Contact(O(a), O(b), begins); }
	protected static string Prefs => File.ReadAllText(PlayerPrefs.FileName);

	protected static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual); }

	// The interstitials and Java calls that a log shows, in order.
	protected static string Shown(string text) => string.Join(" | ", text.Split('\n').Select(l => l.Trim())
		.Where(l => l.Contains("interstitial shown") || l.StartsWith("Java")));
}
