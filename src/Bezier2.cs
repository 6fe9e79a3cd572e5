using UnityEngine;

/// <summary>
/// Fixed-capacity Bezier curve, evaluated by repeated linear interpolation between neighbouring
/// control points.
/// </summary>
public class Bezier2 {

	//#nature of the beast
	private int miCurrentPointCount;
	private Vector2Double[] maPoints;
    
	//constructor
    public Bezier2(int pointCount) {
		miCurrentPointCount = 0;
		maPoints = new Vector2Double[pointCount];
	}
	
	//fill an array of points that we want to determine the velocity for
	public bool AddControlPoint(Vector2Double point) {
		// When full, the point is dropped and false is returned.
		if (miCurrentPointCount== maPoints.Length) {
			return false;
		}
		
		maPoints[miCurrentPointCount++] = point;
		return true;
	}
	
	//automagical equivelent of destroying all Tunnel sections
	public void ClearAllControlPoints() {
		// Only resets the count. Old entries cannot be reached through the accessors and are
		// overwritten by later adds.
		miCurrentPointCount =0;
	}
	
	//Evaluate along the bezier for different values of mu in the range 0-1
	public Vector2Double EvaluateFromMu(double mu) {
		// Zero points give zero, and one point gives that point for every mu.
		if (miCurrentPointCount == 0) {
			return Vector2Double.zero;
		} if (miCurrentPointCount == 1) {
			return maPoints[0];
		}
		
		return evaluateNewPoint(maPoints, miCurrentPointCount, mu);
	}
	
	/// <summary>
	/// Finds the point whose x matches by bisecting mu, assuming x runs one way between the first
	/// and last points. The tolerance is a fraction of that x span, so a span of 10 with 0.01 gives
	/// 0.1.
	/// </summary>
	public Vector2Double EvaluateForX(double x, float tolerancePerc, int maxIterations) {
		if (miCurrentPointCount == 0) {
			return Vector2Double.zero;
		} if (miCurrentPointCount == 1) {
			return maPoints[0];
		}

		//find out the total distance MU (given that the normalised points will be 0-1
		Vector2Double from = maPoints[0];
		Vector2Double to = maPoints[miCurrentPointCount-1];
		double dx = to.x-from.x;
		double xTol = dx * tolerancePerc;
		
		double mu0 = 0;
		double mu1 = 1;
		// The first guess treats x as linear in mu.
		double mu = (x - from.x) / dx;
		
		Vector2Double evalPoint = Vector2Double.zero;
		
		while (maxIterations > 0) {
			evalPoint = EvaluateFromMu(mu);
			// Whichever side of x the evaluated point lands on becomes the new bracket end. If it
			// is on neither side, the search stops.
			if (MathHelper.IsBetween(evalPoint.x, x, from.x)) {
				//then we want to move towards the right by setting the start point to be the 'from' point
				from = evalPoint;
				mu0 = mu;
			} else if (MathHelper.IsBetween(evalPoint.x, x, to.x)) {
				//then we want to move towards the left by setting the end point to be the 'to' point
				to = evalPoint;
				mu1 = mu;
			} else {
				//then we messed up :)
				break;
			}
			
			if (System.Math.Abs(x - evalPoint.x) < xTol) {
				//then we've got it!
				break;
			}
			
			maxIterations--;
			//calc the new mu
			mu = ((mu1+mu0)*0.5);
		}
		
		//new points (we're doing the same as before)
		dx = to.x-from.x;
		// The final point is a straight-line interpolation between the two bracket ends, not a
		// curve evaluation.
		double newMu = (x - from.x) / dx;
		
		//this is a better interpolated value than just going with evaluation of points! :)
		return Vector2Double.Lerp(from, to, newMu);
	}
	
	public Vector2Double GetPointAtIndex (int index) {
		// Out-of-range indices give zero instead of throwing. On an empty curve, GetLastPoint
		// therefore returns zero and EditLastPoint returns false.
		if (index >= miCurrentPointCount || index < 0) {
			return Vector2Double.zero;
		}
		
		return maPoints[index];
	}
	
	//returns bool depending on whether we are messing up
	public bool EditPointAtIndex(int index, Vector2Double newPoint) {
		bool modified = false;
		if (index < miCurrentPointCount && index >= 0) {
			maPoints[index] = newPoint;
			modified = true;
		}
		
		return modified;
	}
	
	public Vector2Double GetLastPoint() {
		return GetPointAtIndex(miCurrentPointCount-1);
	}
	
	public bool EditLastPoint(Vector2Double newLastPoint) {
		return EditPointAtIndex(miCurrentPointCount-1, newLastPoint);
	}

	//get
	public int pointCount {
		get { return miCurrentPointCount; }
	}
	
	/// <summary>
	/// Makes the join smooth by placing both inner handles on one tangent through the shared point.
	/// Each curve needs at least three points, since missing indices read as zero.
	/// </summary>
	public static void ColineateBeziers(ref Bezier2 bezier0, ref Bezier2 bezier1,  RectDouble rect, float tension0 = 0.5f, float tension1 = 0.5f, bool constrain = false) {
		int pointCount0 = bezier0.pointCount;
		Vector2Double p0_0 = bezier0.GetPointAtIndex(pointCount0-3);
		Vector2Double p0_1 = bezier0.GetPointAtIndex(pointCount0-2);
		Vector2Double commonPoint = bezier0.GetPointAtIndex(pointCount0-1);
		Vector2Double commonPoint1 = bezier1.GetPointAtIndex(0);
		Vector2Double p1_1 = bezier1.GetPointAtIndex(1);
		Vector2Double p1_2 = bezier1.GetPointAtIndex(2);
		
		// If the end points differ, both move to a weighted point between them first.
		if (!Vector2Double.Compare(commonPoint, commonPoint1)) {
			//pad the bezier thingyemagib
			joinBeziers(bezier0, tension0, bezier1, tension1);
			commonPoint = bezier0.GetLastPoint();
			commonPoint1 = bezier1.GetPointAtIndex(0);
		}
		
		float totalTension = tension0 + tension1;
		Vector2Double tangent = (p1_2 - p0_0);
		// Splits the tangent by tension. With 0.5 and 0.5 the total is 1, and each handle lies
		// half the tangent from the shared point.
		tangent /= totalTension;
		
		p0_1 = commonPoint - (tangent * tension0);
		p1_1 = commonPoint1 + (tangent * tension1);

		if (constrain) {
			// When y turns back at the join, the tangent is made horizontal so the handles cannot
			// overshoot in y. Only x is then kept inside the rect.
			if ((commonPoint.y - p0_0.y) * (p1_2.y - commonPoint1.y) < 0.0f) {
				tangent = new Vector2Double(p1_2.x - p0_0.x, 0.0f);
				tangent /= totalTension;
				
				p0_1 = commonPoint - (tangent * tension0);
				p1_1 = commonPoint1 + (tangent * tension1);
				
				if (p0_1.x < rect.x) p0_1.x = rect.x;
				if (p1_1.x > (rect.x + rect.width)) p1_1.x = (rect.x + rect.width);
			} else {
				p0_1 = ClipToRect(rect, p0_1, commonPoint);
				p1_1 = ClipToRect(rect, p1_1, commonPoint1);
			}
		}
		
		// Only the inner handles are written. The end points change only through the join above.
		bezier0.EditPointAtIndex(pointCount0-2, p0_1);
		bezier1.EditPointAtIndex(1, p1_1);
	}
	
	//Wanting to clip the current velocity to the edges of the screen
	public static Vector2Double ClipToRect(RectDouble rect, Vector2Double pointToClip, Vector2Double origin) {
		// Slides a point outside the rect back along its line from origin to the crossed edge. X
		// edges are handled first, then Y edges.
		bool contained = rect.ContainsPoint(pointToClip.x, pointToClip.y);
		
		if (!contained) {
			Vector2Double D = pointToClip - origin;
			
			//defend against dividing by zero
			
			//X 
			if (D.x != 0) {
				if (pointToClip.x < rect.x) {
					//work out the x percentage we should move by
					double t0 = (rect.x - origin.x)/D.x;
					//then
					Vector2Double translationD = D * t0;
					//then
					pointToClip = origin + translationD; 
				} if (pointToClip.x > (rect.x + rect.width)) {
					//work out the x percentage we should move by
					double t0 = ((rect.x + rect.width) - origin.x)/D.x;
					//then
					Vector2Double translationD = D * t0;
					//then
					pointToClip = origin + translationD; 
				}
			}
			
			//Y
			if (D.y != 0) {
				if (pointToClip.y < rect.y) {
					//work out the y percentage we should move by
					double t0 = (rect.y - origin.y)/D.y;
					//then
					Vector2Double translationD = D * t0;
					//then
					pointToClip = origin + translationD; 
				} if (pointToClip.y > (rect.y + rect.height)) {
					//work out the y percentage we should move by
					double t0 = ((rect.y + rect.height) - origin.y)/D.y;
					//then
					Vector2Double translationD = D * t0;
					//then
					pointToClip = origin + translationD; 
				}
			}	
		}
		
		return pointToClip;
	}

	//evaluation ===> it works!:3
    private static Vector2Double evaluateNewPoint(Vector2Double[] points, int pointCount, double mu)
    {
		// Each pass interpolates neighbours, leaving one fewer point, until one remains. Callers
		// must pass at least two. For example, three points at mu 0.5 give two midpoints, then
		// their midpoint.
		Vector2Double[] newPoints = new Vector2Double[pointCount-1];
		for (int i=0;i<pointCount-1;i++) {
			//get the original two points (I noticed that the original point is just the midpoint of these values)
			Vector2Double p0 = points[i];
			Vector2Double p1 = points[i+1];
			
			newPoints[i] = Vector2Double.Lerp(p0, p1, mu);
		}
		
		//lower the point count by one, as we're kind of removing by more of the 'layers'
		//of the 'spline'
		pointCount--;
		Vector2Double lastPoint = (pointCount == 1) ? newPoints[0] : 
			evaluateNewPoint(newPoints, pointCount, mu);
		
		return lastPoint;
    }
	
	//the weighting of both splines + joining them together will decide where the length 
	private static void joinBeziers(Bezier2 bezier0, float weighting0, Bezier2 bezier1, float weighting1) {
		//join them by their midpoints and update the bezier's last point
		Vector2Double p0 = bezier0.GetLastPoint();
		Vector2Double p1 = bezier1.GetPointAtIndex(0);
		float totalWeight = weighting0 + weighting1;
		// The ratio sets how far bezier0's end moves toward bezier1's start. Weights 1 and 3 give
		// 0.25, a quarter of the way.
		float ratio = weighting0/totalWeight;
		Vector2Double D = p1 - p0;
		D *= ratio;
		
		//then update with this 
		p0 = p0 + D;
		bezier0.EditLastPoint(p0);
		//and the other one (so they are joined)
		bezier1.EditPointAtIndex(0, p0);
	}
}
