/*
 * Builds a mesh of 128 arched solar prominences around a circle of radius 1 in the local XY plane,
 * then animates it. Each arch is a strip of 17 outer and 17 inner vertices, with random size,
 * curvature, scroll speed, direction and color gradient. The strips are gathered into lists and
 * copied into one Mesh. The static siIndex counter gives each Vertex its index, so it must be
 * reset before building. Each frame, Update turns the object toward the world origin and advances
 * a wrapping animation phase in the material.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Planets
{
	public class SolarProminences : MonoBehaviour
	{
		private const float SHADER_ANIMATION_SPEED = 0.05f;

		private const float SIZE_MIN = 0.02f;
		private const float SIZE_MAX = 0.03f;
		
		private const int COUNT = 128;
		private const float SPHERE_RADIUS = .5f;
		private const int SEGMENTS_COUNT = 16;

		private MeshRenderer mMeshRenderer;

		/// <summary>
		/// Shared by all instances and advanced by each Vertex constructor. Indices match list
		/// positions only while it starts at 0 and vertices are added in construction order.
		/// </summary>
		private static int siIndex;

		void Start()
		{
			siIndex = 0;
			List<Vertex> vertices = new List<Vertex>();
			List<int> indices = new List<int>();
		    Color A = new Color(1f, 0.9f, 0.3f, 1f);
		    Color B = new Color(0.7f, 0.02f, 0f, 1f);

			// The angle slots are 22.5° wide, so 128 arches go round the circle eight times, each
			// placed at a random angle within its slot.
			float segment = 360f / 16f;

			for (int i = 0; i < COUNT; i++)
			{
				float variance = Random.Range(0f, segment);
				float rotation = segment * i + variance;
				float size = Random.Range(SIZE_MIN, SIZE_MAX);
				float curviness = Random.Range(1f, 2.5f);
				// Larger prominences sit slightly lower, though offsetPosition below uses the unit
				// circle.
				float offsetHeight = 0.5f - size * 0.2f;
				Vector2 offsetPosition = new Vector2(Mathf.Cos(Mathf.Deg2Rad * rotation), Mathf.Sin(Mathf.Deg2Rad * rotation));
				Vector2 offset = new Vector2(offsetPosition.x * offsetHeight, offsetPosition.y * offsetHeight);
				float animationOffset = Random.value;
				// The UV scroll rate factor lies between 0.025 and 0.1.
				float rotationSpeedVariance = Random.Range(0.05f, 0.2f) * 0.5f;
				int randomDirection = 1;
				if (Random.value < 0.5f)
				{
					randomDirection = -1;
				}

				// About one arch in five gets grown to between one and four times its size.
				if (Random.value > 0.8f)
				{
					size = size * (Random.Range(1f, 4f));
				}

				// The inner edge is usually 70% of the outer size. About one arch in five gets an
				// inner edge equal to the outer size.
				float innerSize = size * 0.7f; ;

				if (Random.value > 0.8f)
				{
					innerSize = size;
				}

				// 16 steps of 11.25° sweep 180°, so x runs from −1 to 1 while y rises from 0 to 1
				// and falls back to 0, forming one arch.
				float rotationStep = 11.25f;
				int[] ringAIndices = new int[SEGMENTS_COUNT + 1];
				int[] ringBIndices = new int[SEGMENTS_COUNT + 1];
				// Half of one segment's share of the strip (1/32), used to spread U along the
				// arch.
				float oneVertexHalf = 1f / SEGMENTS_COUNT * 0.5f;

				for (int j = 0; j <= SEGMENTS_COUNT; j++)
				{
					float x, y;
					float normalisedHeight = (j) * 1f / SEGMENTS_COUNT;
					float angle = (j) * rotationStep;
					x = (-Mathf.Cos(Mathf.Deg2Rad * angle));
					y = (Mathf.Sin(Mathf.Deg2Rad * angle));
					float curvedSize = y * size;
					// Height is damped by (1 − h)³ and stretched by curviness. For example, size
					// 0.03 at the top with curviness 2 gives 0.03 × 0.97³ × 2 ≈ 0.055.
					curvedSize = curvedSize * Mathf.Pow(1f - curvedSize, 3) * curviness;

					float tempu = (oneVertexHalf * j) * rotationSpeedVariance + (animationOffset);
					// U starts at a random offset and is negated for reversed arches, so they
					// scroll the other way.
					tempu = tempu * randomDirection;
					// The yellow-to-red gradient runs in opposite directions along the arch for
					// the two scroll directions.
					Color tempColor = randomDirection == 1 ? Color.Lerp(A, B, 1f - normalisedHeight) : Color.Lerp(A, B, normalisedHeight);
					// The arch's local offset is rotated by the slot angle minus 90° so it stands
					// along the circle at that angle.
					Vector2 normal = new Vector2(x * size, curvedSize).Rotate(rotation - 90);
					var vertex = new Vertex(new Vector3(offsetPosition.x + normal.x, offsetPosition.y + normal.y, 0), new Vector2(tempu, 0), tempColor);
					vertices.Add(vertex);
					// ringB holds the outer (curved) edge with V = 0, and ringA holds the inner
					// semicircle with V = 1.
					ringBIndices[j] = vertex.index;
					normal = new Vector2(x * innerSize, y * innerSize).Rotate(rotation - 90);
					vertex = new Vertex(new Vector3(offsetPosition.x + normal.x, offsetPosition.y + normal.y, 0), new Vector2(tempu, 1), tempColor);
					vertices.Add(vertex);
					ringAIndices[j] = vertex.index;

					// From the second step on, each pair of steps forms a quad of two triangles,
					// so each arch has 34 vertices and 96 indices.
					if (j > 0)
					{
						indices.Add(ringAIndices[j]);
						indices.Add(ringBIndices[j]);
						indices.Add(ringBIndices[j - 1]);

						indices.Add(ringAIndices[j]);
						indices.Add(ringBIndices[j - 1]);
						indices.Add(ringAIndices[j - 1]);
					}
				}
			}

			Mesh mesh = new Mesh();
			int vertexCount = vertices.Count;
			Vector3[] vertexPositions = new Vector3[vertexCount];
			Vector2[] uvs = new Vector2[vertexCount];
            Color[] colors = new Color[vertexCount];
            int vertexCounter = 0;

			// The Vertex list is split into the parallel position, UV and color arrays that Mesh
			// needs.
			foreach (Vertex vertex in vertices)
			{
				vertexPositions[vertexCounter] = vertex.position;
				uvs[vertexCounter] = vertex.uv;
                colors[vertexCounter] = vertex.color;
                vertexCounter++;
			}

			mesh.vertices = vertexPositions;
			mesh.uv = uvs;
			mesh.colors = colors;
			mesh.triangles = indices.ToArray();
			mesh.RecalculateBounds();

			MeshFilter filter = gameObject.AddComponent<MeshFilter>() as MeshFilter;
			filter.mesh = mesh;

			mMeshRenderer = gameObject.AddComponent<MeshRenderer>() as MeshRenderer;
			mMeshRenderer.receiveShadows = mMeshRenderer.useLightProbes = false;
			mMeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
			mMeshRenderer.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
			// Assigning .material gives this renderer its own copy of the loaded material, which
			// Update writes to.
			mMeshRenderer.material = (UnityEngine.Resources.Load("Materials/Planets/SolarProminences", typeof(Material)) as Material);
		}

		void Update()
		{
			// Keeps the object's forward axis pointed at the world origin.
			transform.LookAt(Vector3.zero);
			// The phase wraps in [0, 1) and repeats every 20 seconds at speed 0.05.
			mMeshRenderer.material.SetFloat("_AnimationPhase", (Time.time * SHADER_ANIMATION_SPEED) % 1f);
		}

		public struct Vertex
		{
			public Vector3 position;
			public Vector2 uv;
            public Color color;
			public int index;

			public Vertex(Vector3 position, Vector2 uv, Color color)
			{
				this.position = position;
				this.uv = uv;
                this.color = color;

				// Takes the next value of the shared counter, so the index equals this vertex's
				// position in the list built by Start.
				index = siIndex++;
			}
		}
	}
}
