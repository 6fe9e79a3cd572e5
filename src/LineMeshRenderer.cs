/*
 * Reads the triangles of the attached MeshFilter's first submesh, adds each triangle's three edges
 * as lines, and builds the line mesh under a child object. Every frame it then passes the screen
 * aspect ratio and line width to the material.
 */
using UnityEngine;

public class LineMeshRenderer : MonoBehaviour {
	public Material lineMaterial;
	public float lineWidth;

	// Use this for initialization
	void Start () {
		Mesh meshFilter = GetComponent< MeshFilter >().mesh;
		int[] indices = meshFilter.GetIndices(0);
		Vector3[] verts = meshFilter.vertices;

		// Three lines per triangle and one triangle per three indices, so the line count equals
		// the index count; an edge shared by two triangles is added twice.
		LineMesh lineMesh = new LineMesh(indices.Length);
		for (int i=0; i < indices.Length; i+=3)
		{
			int[] index = { indices[i], indices[i + 1], indices[i + 2] };

			Vector3 v1 = meshFilter.vertices[index[0]];
			Vector3 v2 = meshFilter.vertices[index[1]];
			Vector3 v3 = meshFilter.vertices[index[2]];

			lineMesh.AddLine(v1, v2);
			lineMesh.AddLine(v2, v3);
			lineMesh.AddLine(v3, v1);
		}

		lineMesh.BuildMesh();

		GameObject line = GameObjectHelper.CreateMeshRenderGameObject("Lines", lineMesh.mesh, lineMaterial);
		line.transform.parent = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// The float cast keeps the division from truncating, e.g. 1920/1080 gives about 1.78
		// rather than 1.
		lineMaterial.SetFloat("aspectRatio", (float)Screen.width / Screen.height);
		lineMaterial.SetFloat("lineWidth", lineWidth);
	}
}
