// The host's part of each level: the named objects and scripts that the level's scene would hold,
// as blank placeholders with no art.
using UnityEngine;

public static class Levels
{
	/// <summary>
	/// Levels 2 and 3 share the Game builder and the name "Game", so either index builds the same
	/// objects and only Application.loadedLevel tells them apart.
	/// </summary>
	public static void Register()
	{
		UnityHost.Level(0, "MainMenu", MainMenu);
		UnityHost.Level(1, "Selection", Selection);
		UnityHost.Level(2, "Game", Game);
		UnityHost.Level(3, "Game", Game);
		UnityHost.Level(4, "Final", Final);
	}

	/// <summary>
	/// Parents first and sets localPosition after, so x, y and z are relative to the parent; set
	/// before parenting, the position would be kept in world space by the parent setter and come
	/// out shifted.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static tk2dSpriteCollectionData Sprites(params string[] names) => new tk2dSpriteCollectionData { spriteNames = names };

	/// <summary>
	/// The menu, selection and final levels each call this, so each holds its own Ads object; the
	/// three scene strings are level names given in Register.
	/// </summary>
	static void Ads()
	{
		var go = Obj("Ads");
		var ads = go.AddComponent<AdsController>();
		ads.GoogleAnalytics = go.AddComponent<GoogleAnalyticsV3>();
		ads.CbAndLBIntstlScene = "MainMenu";
		ads.LeadboltAlertScene = "Selection";
		ads.HeyzapAndAdmobScene = "Final";
	}

	static void MainMenu()
	{
		Obj("HelpScreen");
		Obj("ExitDialog");
		Obj("RateUs");
		Obj("Menu").AddComponent<MainMenuScript>();
		Ads();
	}

	static void Selection()
	{
		Obj("Track");
		var tracks = Obj("Tracks");
		// Two rows of five, 4 apart in x and 3 apart downwards, with integer division picking the
		// row: Track1 (0, 0), Track5 (16, 0), Track6 (0, -3), Track10 (16, -3).
		for (int i = 1; i <= 10; i++) Obj("Track" + i, tracks, 4 * ((i - 1) % 5), (i - 1) / 5 * -3);
		Obj("PleasWait");
		Obj("Selection").AddComponent<SelectionScript>().collection = Sprites("Lock");
		Ads();
	}

	static void Game()
	{
		var main = Obj("Main");
		main.AddComponent<Main_Object>();
		main.AddComponent<NewBehaviourScript>();
		// These must exist before the Find below, which sees only objects already created and
		// active.
		foreach (var name in new[] { "Car_1", "Car_2", "Car_3", "Terrain_1", "Terrain_2", "longCamera", "Track", "Stoptext" }) Obj(name);
		GameObject.Find("Car_1").AddComponent<BoxCollider>();
		// These names have a space, "Track 1" to "Track 10", unlike the Selection level's
		// "Track1".
		for (int i = 1; i <= 10; i++) Obj("Track " + i);

		var bike = Obj("DirtBike");
		bike.AddComponent<Rigidbody>();
		bike.AddComponent<BoxCollider>();
		bike.AddComponent<CarCollision>();
		bike.AddComponent<UpdateText>();
		// Wheels sit 0.6 to each side, 0.3 below and 0.9 ahead or behind the bike's centre, front
		// ones on +z.
		Obj("WheelFL", bike, -0.6f, -0.3f, 0.9f);
		Obj("WheelFR", bike, 0.6f, -0.3f, 0.9f);
		Obj("WheelRL", bike, -0.6f, -0.3f, -0.9f);
		Obj("WheelRR", bike, 0.6f, -0.3f, -0.9f);
		Obj("Shadow", bike).AddComponent<BlobShadowController>();

		var camera = Obj("Main_Camera");
		camera.AddComponent<Camera>();
		// The camera's target is the bike's transform, so the bike is built first.
		camera.AddComponent<CarCamera>().target = bike.transform;
		Obj("life1", null, 0, 8, 2);
		Obj("life2", null, 0, 8, 2);
		var trucks = Sprites("Mini-car", "Mini-car-red");
		for (int i = 1; i <= 3; i++) Obj("Truck" + i).AddComponent<tk2dSprite>().Collection = trucks;
		Obj("SpeedText").AddComponent<tk2dTextMesh>();
		Obj("timeText").AddComponent<tk2dTextMesh>();

		var spot = Obj("ParkingSpot");
		spot.AddComponent<BoxCollider>().size = new Vector3(4, 4, 6);
		spot.AddComponent<Testing>();

		var traffic = Obj("Traffic", null, 50, 0, 0);
		traffic.AddComponent<Rigidbody>();
		traffic.AddComponent<BoxCollider>();
		var drive = traffic.AddComponent<waypoints>();
		drive.target = new Transform[3];
		// The waypoints (50, 0, 30), (80, 0, 30) and (80, 0, 0), with Traffic starting at (50, 0,
		// 0), are the four corners of a 30 by 30 square.
		float[] xs = { 50, 80, 80 }, zs = { 30, 30, 0 };
		for (int i = 0; i < 3; i++)
		{
			var point = Obj("Waypoint" + (i + 1), null, xs[i], 0, zs[i]);
			point.AddComponent<BoxCollider>();
			drive.target[i] = point.transform;
		}
		drive.Wheelmesh = new[] { Obj("TrafficWheelL", traffic).transform, Obj("TrafficWheelR", traffic).transform };

		var path = new Transform[3];
		// x steps -50, -40, -30 while z goes 0, 10, 0, a zigzag of three points.
		for (int i = 0; i < 3; i++) path[i] = Obj("PathPoint" + (i + 1), null, -50 + 10 * i, 0, 10 * (i % 2)).transform;
		Obj("PathFollower").AddComponent<ItweenPutonPath>().waypointArray = path;

		var inside = Obj("TunnelInside");
		Obj("TunnelLamp", inside).AddComponent<MeshRenderer>();
		Obj("TunnelWall", inside).AddComponent<MeshRenderer>();
		var tunnel = Obj("Tunnel");
		tunnel.AddComponent<BoxCollider>();
		tunnel.AddComponent<DisableObjects>().theObject = inside;

		var buildings = Obj("Buildings", null, 100, 0, 100);
		var brick = new Material { name = "Brick" };
		var glass = new Material { name = "Glass" };
		// Children at local x 0, 5 and 10, so world x 100, 105 and 110 at z 100; the first two
		// share the brick material, the third gets glass.
		for (int i = 0; i < 3; i++) Quad("Building" + (i + 1), buildings, 5 * i, i < 2 ? brick : glass);
		buildings.AddComponent<CombineChildren>();

		Obj("NextButton").AddComponent<btnNext>();
	}

	// A child with a one-unit square mesh of two triangles.
	public static GameObject Quad(string name, GameObject parent, float x, Material material)
	{
		// Vertices run (0,0), (1,0), (1,1), (0,1) in the local x-y plane; indices 0-1-2 and 0-2-3
		// cut the square along its diagonal from (0,0) to (1,1).
		var go = Obj(name, parent, x);
		go.AddComponent<MeshFilter>().sharedMesh = new Mesh
		{
			vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 1, 0), new Vector3(0, 1, 0) },
			triangles = new[] { 0, 1, 2, 0, 2, 3 },
		};
		go.AddComponent<MeshRenderer>().material = material;
		return go;
	}

	static void Final()
	{
		Obj("FinalAds").AddComponent<FinalSceneAds>();
		Ads();
		Obj("NextButton").AddComponent<btnNext>();
	}
}
