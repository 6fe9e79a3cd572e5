using UnityEngine;

public struct Circle
{
	private Vector2 mvCenter;
	private float mfRadius;
	private float mfSqrRadius; //precalc for speed :3
	
	public Circle(Vector2 center, float radius) {
		mvCenter = center;
		mfRadius = radius;
		mfSqrRadius = mfRadius*mfRadius;
	}
	
	//shared so we don't allocate on each check
	private static Vector2 svClosestPoint = new Vector2();
	public bool Contains(Vector2 point) {
		// Strictly less than, so a point exactly on the edge is not contained.
		return (point - mvCenter).sqrMagnitude < mfSqrRadius;
	}
	
	//aspect ratio is 1 on almost all devices apart from the tablets, in which case
	//we want to treat it like things are viewed 1:1 (as opposed to 4:3)
	public bool Overlaps(Rect rect, float aspectRatio = 1.0f) {
		float xMin, xMax; //we're interested in the aspect corrected versions of these
		
		//if we aren't 1:1 then we want to remap the x values
		if (aspectRatio != 1) {
			// Stretches x about the viewport centre 0.5. With an aspect of 4/3, xMin 0 becomes
			// about -0.167.
			xMin = (rect.xMin - 0.5f) * aspectRatio + 0.5f;//negate then recorrect
			xMax = (rect.xMax - 0.5f) * aspectRatio + 0.5f;//negate then recorrect
		} else {
			xMin = rect.xMin;
			xMax = rect.xMax;
		}
	
		// Clamping the centre into the rect gives the rect's nearest point. The shapes overlap
		// exactly when that point is inside the circle.
		svClosestPoint.Set(Mathf.Clamp(mvCenter.x, xMin, xMax),
								Mathf.Clamp(mvCenter.y, rect.yMin, rect.yMax));
		return Contains(svClosestPoint);
	}
	
	//implementation of ToString(), useful for debugging
	public override string ToString () {
		return "<Circle: " + mvCenter + " radius = " + mfRadius + ">";
	}
}
