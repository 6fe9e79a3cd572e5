// Stand-in for the Google Cardboard SDK for Unity (Cardboard, Pose3D, StereoController): only what the project calls, driven by the host.
using UnityEngine;

public class Cardboard : MonoBehaviour
{
	public static Cardboard SDK { get; private set; }

	public bool VRModeEnabled { get; } = true;
	public bool EnableAlignmentMarker { get; set; }
	public bool EnableSettingsButton { get; set; }
	public bool AutoDriftCorrection { get; set; }
	// Its orientation is set by the host (the headset's rotation).
	public Pose3D HeadPose { get; } = new Pose3D();
	public bool Tilted { get; }

	private int mTriggerFrame = -1;

	// True during the one frame after the host's PullTrigger.
	public bool Triggered => Time.frameCount == mTriggerFrame;

	public void PullTrigger()
	{
		mTriggerFrame = Time.frameCount + 1;
	}

	public static void Create()
	{
		if (SDK == null)
		{
			SDK = new GameObject("Cardboard").AddComponent<Cardboard>();
		}
	}
}

public class Pose3D
{
	public Quaternion Orientation { get; set; } = Quaternion.identity;
	public Vector3 Position { get; }
}

public class StereoController : MonoBehaviour
{
	public bool keepStereoUpdated;
}
