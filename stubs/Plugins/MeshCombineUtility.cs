// Stand-in for the mesh combiner of the engine's standard assets, written from its caller
// (src/CombineChildren.cs): it combines positions and triangles only.
using System.Collections.Generic;
using UnityEngine;

public class MeshCombineUtility
{
	public struct MeshInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}

	// Each instance's vertices moved by its matrix; its sub-mesh's triangles appended, their
	// indices offset by the vertices before them.
	public static Mesh Combine (MeshInstance[] combines, bool generateStrips)
	{
		var vertices = new List<Vector3> ();
		var triangles = new List<int> ();
		foreach (MeshInstance combine in combines) {
			int offset = vertices.Count;
			foreach (Vector3 v in combine.mesh.vertices)
				vertices.Add (combine.transform.MultiplyPoint (v));
			foreach (int t in combine.mesh.GetTriangles (combine.subMeshIndex))
				triangles.Add (t + offset);
		}
		return new Mesh { vertices = vertices.ToArray (), triangles = triangles.ToArray () };
	}
}
