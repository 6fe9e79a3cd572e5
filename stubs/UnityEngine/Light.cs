// Stand-in for the Unity engine: Light, a component with no settings used (nothing is lit).
namespace UnityEngine
{
	public sealed class Light : Behaviour { }
}
