// The start: plays Unity's part. It builds the levels, opens level 0 and runs the commands read from
// standard input, one a line, printing every line that the game and the stand-ins log.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Levels.Register();
		UnityHost.Open(0);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Quoted text becomes one word without its quotes, the rest splits at whitespace: send
			// "Main Camera" Go 3 gives send, Main Camera, Go and 3.
			var words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
			if (words.Length == 0) continue;
			try
			{
				Run(words);
			}
			catch (Exception e)
			{
				// Any failure, such as a missing word, a bad number or an unknown name, prints the
				// line after a ? and reading goes on.
				Console.WriteLine("? " + line + " (" + e.Message + ")");
			}
		}
	}

	/// <summary>
	/// Invariant culture, so 0.5 parses the same in every locale.
	/// </summary>
	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>
	/// UnityHost.Get also finds inactive objects, unlike GameObject.Find.
	/// </summary>
	static GameObject Find(string name) => UnityHost.Get(name) ?? throw new ArgumentException("no object named " + name);

	static void Run(string[] w)
	{
		switch (w[0])
		{
			case "load": UnityHost.Open(int.Parse(w[1])); break;
			case "frames": for (int i = int.Parse(w[1]); i > 0; i--) UnityHost.Frame(); break;
			case "send":
				// No fourth word sends null; a whole number goes as an int (3), anything else as a
				// float (3.5), and text that is neither throws.
				object value = w.Length < 4 ? null : int.TryParse(w[3], out var n) ? n : F(w[3]);
				Find(w[1]).SendMessage(w[2], value);
				break;
			// Held only until the end of the next frame, which clears held keys.
			case "key": UnityHost.Hold(Enum.Parse<KeyCode>(w[1])); break;
			case "velocity": Find(w[1]).rigidbody.velocity = new Vector3(F(w[2]), F(w[3]), F(w[4])); break;
			case "position": Find(w[1]).transform.position = new Vector3(F(w[2]), F(w[3]), F(w[4])); break;
			case "enter": UnityHost.Contact(Find(w[1]), Find(w[2]), true); break;
			case "exit": UnityHost.Contact(Find(w[1]), Find(w[2]), false); break;
			case "show": Show(Find(w[1])); break;
			default: throw new ArgumentException("unknown command");
		}
	}

	static void Show(GameObject o)
	{
		string s = o.name + (o.activeInHierarchy ? " active" : " inactive") + " position " + o.transform.position + " rotation " + o.transform.rotation.eulerAngles;
		if (o.GetComponent<tk2dSprite>() is tk2dSprite sprite) s += " sprite " + sprite.CurrentSpriteName;
		if (o.GetComponent<tk2dTextMesh>() is tk2dTextMesh text) s += " text " + text.text;
		if (o.renderer) s += " renderer " + (o.renderer.enabled ? "on" : "off");
		// For a Quad's mesh, 6 indices make 2 triangles.
		if (o.GetComponent<MeshFilter>()?.mesh is Mesh mesh) s += " mesh " + mesh.vertices.Length + " vertices " + mesh.triangles.Length / 3 + " triangles";
		if (o.rigidbody) s += " velocity " + o.rigidbody.velocity;
		Console.WriteLine(s);
	}
}
