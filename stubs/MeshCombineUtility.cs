// Small working replacement for the MeshCombineUtility helper that CombineChildren calls: one mesh
// from each instance's sub-mesh, its vertices moved by the instance's transform, in plain triangles.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MeshCombineUtility
{
	public struct MeshInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}

	public static Mesh Combine(MeshInstance[] combines, bool generateStrips)
	{
		var vertices = new List<Vector3>();
		var triangles = new List<int>();
		foreach (var c in combines)
		{
			int first = vertices.Count;
			vertices.AddRange(c.mesh.vertices.Select(v => c.transform.MultiplyPoint(v)));
			triangles.AddRange(c.mesh.GetTriangles(c.subMeshIndex).Select(i => first + i));
		}
		return new Mesh { vertices = vertices.ToArray(), triangles = triangles.ToArray() };
	}
}
