using UnityEngine;

public class SkyViewController : CameraInputController
{
	const float ZOOM_FACTOR = 2.0f;
	
	void Start() {
		base.Start();
	}
	
	void Update () {
	}
	
	public override void AdjustRotation(Vector3 eulerRotation) {
		if (mCameraWrapper.cameraRootTransform != null) {
			Vector3 yawAxis = mCameraWrapper.cameraRootTransform.up;
			// Yaw turns about the root's up axis in world space so the horizon stays level. Pitch
			// then turns about the camera's own X axis.
			mCameraWrapper.cameraGameObject.transform.Rotate(yawAxis, eulerRotation.x, Space.World);
			mCameraWrapper.cameraGameObject.transform.Rotate(-eulerRotation.y, 0.0f, 0.0f);
		}
	}
	
	//zoom to the viewport position, moving as near to it as possible
	public override void AdjustZoom(float zoomAdjustment, Vector2 viewportPosition) {
		float aspectRatio = mCameraWrapper.aspectRatio;
		
		//adjust fov
		float currentFOV = mCameraWrapper.verticalFOV;
		float zoomFactorRange = 0.2f;
		float zoomFactor = 1.0f + (zoomAdjustment * zoomFactorRange);
		// Each unit of zoomAdjustment changes the FOV by 20%. For example, 60 degrees with an
		// adjustment of 1 becomes 72. The result is kept within 0.01-90.
		float newFOV = Mathf.Clamp(currentFOV*zoomFactor, 0.01f, 90f);
		
		mCameraWrapper.verticalFOV = newFOV;
		
		float fovDiff = currentFOV - newFOV;
		
		//we want the coordinate normalised and in the centre of the viewport (that's why we subtract 0.5, 0.5)
		Vector2 normViewportPos = viewportPosition - new Vector2(0.5f, 0.5f);
		// Turns toward the chosen point by the FOV change, scaled by the point's offset from the
		// centre. X is widened by the aspect ratio, so the point under the cursor stays roughly in
		// view.
		normViewportPos.x *= fovDiff * aspectRatio;
		normViewportPos.y *= fovDiff;
		
		AdjustRotation(new Vector3(normViewportPos.x, normViewportPos.y, 0.0f));
	}
}
