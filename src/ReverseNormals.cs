/*
 * On start, flips every normal of the shared mesh and swaps the first two indices of each triangle
 * in every submesh, so the surfaces face the other way for every user of that mesh.
 */
using UnityEngine;
 
[RequireComponent (typeof (MeshFilter))]
public class ReverseNormals : MonoBehaviour
{   
	void Start()
	{
		MeshFilter filter = GetComponent<MeshFilter>();
		Mesh mesh = filter.sharedMesh;

		Vector3[] normals = mesh.normals;
		for (int i=0;i<normals.Length;i++)
			normals[i] = -normals[i];
		filter.sharedMesh.normals = normals;
		
		for (int m=0;m<mesh.subMeshCount;m++)
		{
			int[] triangles = mesh.GetTriangles(m);
			
			for (int i=0;i<triangles.Length;i+=3)
			{
				int temp = triangles[i + 0];
				triangles[i + 0] = triangles[i + 1];
				triangles[i + 1] = temp;
			}
			
			mesh.SetTriangles(triangles, m);
		}
	}
}
