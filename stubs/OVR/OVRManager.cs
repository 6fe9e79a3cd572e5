// Stand-in for the Oculus Utilities for Unity (OVRManager): the system UI calls only log.
using UnityEngine;

public static class OVRManager
{
	public static void PlatformUIGlobalMenu()
	{
		Debug.Log("OVRManager: the Oculus global menu would open");
	}

	public static void PlatformUIConfirmQuit()
	{
		Debug.Log("OVRManager: the Oculus confirm-quit dialog would open");
	}
}
