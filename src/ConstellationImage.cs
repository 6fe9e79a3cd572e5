/*
 * Builds a curved, textured quad on the unit sphere and the rotation that places it on the sky.
 * The constructor does all the work once: it fills a 4x4 grid of cells, bends each vertex onto the
 * sphere through spherize, and combines yaw, pitch and roll; the properties then only return the
 * stored results.
 */
using UnityEngine;


public class ConstellationImage
{
	private const int X_SEGMENTS = 4;
	private const int Y_SEGMENTS = 4;

	private string msFileName;
	private Mesh mMesh;
	private Quaternion mRotation;

	public ConstellationImage( string filename, Vector2 position, float scale, float rotation, float widthFactor = 1)
	{
		msFileName = filename;

		Quaternion yaw = Quaternion.AngleAxis( position.x, Vector3.up );
		Quaternion pitch = Quaternion.AngleAxis( position.y, Vector3.right );
		Quaternion roll = Quaternion.AngleAxis( rotation + 180, Vector3.forward );
		mRotation = yaw * pitch * roll;

		// Rows share no vertices, so each row stores a pair for each of its 5 column edges:
		// (4+1)*2 = 10 per row, 40 in all.
		int numVertices = ( X_SEGMENTS + 1 ) * 2 * Y_SEGMENTS;
		int numIndices = X_SEGMENTS * Y_SEGMENTS * 6;
        Vector3[] vertices = new Vector3[ numVertices ];
		Vector2[] uvs = new Vector2[ numVertices ];
		int[] indices = new int[ numIndices ];

		int vertIndex = 0;
		int currentVert = 0;
		int triIndex = 0;

		float left = -widthFactor * scale;
		float bottom = -scale;

		float right = widthFactor * scale;
		float top = scale;

		for( int y = 0; y < Y_SEGMENTS; y++ )
		{
			for( int x = 0; x < X_SEGMENTS; x++ )
			{
				float startU = ( x + 0 ) * ( 1.0f / X_SEGMENTS );
				float startV = ( y + 0 ) * ( 1.0f / Y_SEGMENTS );

				float endU = ( x + 1 ) * ( 1.0f / X_SEGMENTS );
				float endV = ( y + 1 ) * ( 1.0f / Y_SEGMENTS );

				float startX = Mathf.Lerp( left, right, startU );
				// The negation puts v = 0 at +scale, so texture rows run top to bottom.
				float startY = -Mathf.Lerp( bottom, top, startV );

				float endX = Mathf.Lerp( left, right, endU );
				float endY = -Mathf.Lerp( bottom, top, endV );

				// Only the first cell of a row adds its left edge pair; later cells reuse the
				// previous cell's right pair.
				if( x == 0 )
				{
					vertices[ vertIndex ] = spherize( startX, endY, 1.0f );
					uvs[ vertIndex ] = new Vector2( startU, endV );

					vertices[ vertIndex + 1 ] = spherize( startX, startY, 1.0f );
					uvs[ vertIndex + 1 ] = new Vector2( startU, startV );

					vertIndex += 2;
				}

				vertices[ vertIndex ] = spherize( endX, endY, 1.0f );
				uvs[ vertIndex ] = new Vector2( endU, endV );

				vertices[ vertIndex + 1 ] = spherize( endX, startY, 1.0f );
				uvs[ vertIndex + 1 ] = new Vector2( endU, startV );

				vertIndex += 2;

				// Slots 0 and 1 are the cell's left pair and slots 2 and 3 its right pair. For
				// example, x = 1 in row 0 leaves vertIndex at 6, so the cell uses vertices 2 to 5.
				currentVert = vertIndex - 4;

				indices[ triIndex ] = currentVert + 0;
				indices[ triIndex + 1 ] = currentVert + 1;
				indices[ triIndex + 2 ] = currentVert + 2;
				indices[ triIndex + 3 ] = currentVert + 1;
				indices[ triIndex + 4 ] = currentVert + 3;
				indices[ triIndex + 5 ] = currentVert + 2;

				triIndex += 6;
			}
		}

		mMesh = new Mesh();
		mMesh.vertices = vertices;
		mMesh.uv = uvs;
		mMesh.triangles = indices;
		mMesh.RecalculateBounds();
	}

	private Vector3 spherize( float x, float y, float z )
	{
		Vector3 result;
		// Maps a point on the cube face z = 1 onto the unit sphere. For example, (0, 0, 1) stays
		// put, and (1, 1, 1) becomes about (0.577, 0.577, 0.577).
		result.x = x * Mathf.Sqrt( 1.0f - y * y / 2.0f - z * z / 2.0f + y * y * z * z / 3.0f );
		result.y = y * Mathf.Sqrt( 1.0f - z * z / 2.0f - x * x / 2.0f + z * z * x * x / 3.0f );
		result.z = z * Mathf.Sqrt( 1.0f - x * x / 2.0f - y * y / 2.0f + x * x * y * y / 3.0f );

		return result;
	}

	public Mesh mesh
	{
		get { return mMesh; }
	}

	public string texturePath
	{
		get { return "Textures/ConstellationImages/" + msFileName; }
	}

	public Quaternion rotation
	{
		get { return mRotation; }
	}
}
