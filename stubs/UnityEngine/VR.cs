// Stand-in for the Unity engine: UnityEngine.VR with no native VR device loaded or present.
namespace UnityEngine.VR
{
	public enum VRDeviceType { None }

	public enum VRNode { CenterEye = 2, Head = 3 }

	public static class VRSettings
	{
		public static VRDeviceType loadedDevice => VRDeviceType.None;
	}

	public static class VRDevice
	{
		public static bool isPresent => false;
	}

	// No device tracks the head: identity rotation, zero position.
	public static class InputTracking
	{
		public static Quaternion GetLocalRotation(VRNode node) => Quaternion.identity;
		public static Vector3 GetLocalPosition(VRNode node) => Vector3.zero;
		public static void Recenter() { }
	}
}
