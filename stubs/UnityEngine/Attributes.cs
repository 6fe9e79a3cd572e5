// Stand-in for the Unity engine: the script attributes (RequireComponent is honoured by AddComponent; there is no edit mode).
namespace UnityEngine
{
	[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : System.Attribute
	{
		public System.Type m_Type0;
		public RequireComponent(System.Type requiredComponent) => m_Type0 = requiredComponent;
	}

	public sealed class ExecuteInEditMode : System.Attribute { }
}
