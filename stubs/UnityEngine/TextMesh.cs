// Stand-in for the Unity engine: TextMesh, 3D text that keeps what is set on it (nothing is drawn).
namespace UnityEngine
{
	// Adding a TextMesh adds its MeshRenderer, which shows the default font's material.
	[RequireComponent(typeof(MeshRenderer))]
	public sealed class TextMesh : Component
	{
		static Material sFontMaterial;

		public string text { get; set; } = "Hello World";
		public int fontSize { get; set; }
		public float characterSize { get; set; } = 1f;
		public TextAnchor anchor { get; set; } = TextAnchor.UpperLeft;
		public TextAlignment alignment { get; set; } = TextAlignment.Left;
		public Color color { get; set; } = Color.white;

		void Awake()
		{
			MeshRenderer renderer = GetComponent<MeshRenderer>();
			if (renderer.sharedMaterial == null)
				renderer.sharedMaterial = sFontMaterial ??= new Material(Shader.Find("GUI/Text Shader")) { name = "Font Material" };
		}
	}

	public enum TextAnchor { UpperLeft = 0, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5 }

	public enum TextAlignment { Left, Center, Right }
}
