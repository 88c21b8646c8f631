// Small working replacement for the iTween animation library, which no registry serves: linear moves
// frame by frame with an onComplete message, and points along a path through given points.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	Hashtable args;
	Vector3 from;
	float done;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	// Moves target to "position" (local when "islocal") over "time" seconds, then sends "onComplete"
	// to "onCompleteTarget" unless that name is empty.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		target.AddComponent<iTween>().args = args;
	}

	bool local => args["islocal"] is true;

	void Start()
	{
		from = local ? transform.localPosition : transform.position;
	}

	void Update()
	{
		var to = (Vector3)args["position"];
		done = Mathf.Clamp01(done + Time.deltaTime / System.Convert.ToSingle(args["time"]));
		if (local) transform.localPosition = Vector3.Lerp(from, to, done);
		else transform.position = Vector3.Lerp(from, to, done);
		if (done < 1) return;
		gameObject.components.Remove(this);
		var message = args["onComplete"] as string;
		if (!string.IsNullOrEmpty(message)) ((GameObject)args["onCompleteTarget"]).SendMessage(message);
	}

	// The point that fraction of the way along the lines through the points, kept to its ends.
	public static Vector3 PointOnPath(Transform[] path, float percent)
	{
		float length = 0;
		for (int i = 1; i < path.Length; i++) length += Vector3.Distance(path[i - 1].position, path[i].position);
		float left = Mathf.Clamp01(percent) * length;
		for (int i = 1; i < path.Length; i++)
		{
			float part = Vector3.Distance(path[i - 1].position, path[i].position);
			if (left <= part && part > 0) return Vector3.Lerp(path[i - 1].position, path[i].position, left / part);
			left -= part;
		}
		return path[path.Length - 1].position;
	}

	public static void PutOnPath(GameObject target, Transform[] path, float percent)
	{
		target.transform.position = PointOnPath(path, percent);
	}

	public static void DrawPath(Transform[] path)
	{
	}
}
