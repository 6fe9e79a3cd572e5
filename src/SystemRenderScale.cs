using UnityEngine;

/// The planet view distance does not need to be defined as it's a constant (for now!)
/// It needs to take into account the next object render information if it's flying/exploring a system
public class SystemRenderScale
{
	//on any platform drawing at a greater distance than 3000f seems to result in the vertices becoming clipped.
	private const float MAXIMUM_OBJECT_DISTANCE = 1000.0f;
	
	/// <summary>
	/// Pairs a range of real system distances with the range of drawn distances they map onto.
	/// </summary>
	public struct DistanceProperties
	{
		public Range renderRange;
		public Range systemRange;

		public DistanceProperties(Range renderRange, Range systemRange) {
			this.renderRange = renderRange;
			this.systemRange = systemRange;
		}
		
		//convert the system given to a distance which needs to be used to scale such that it's rendered at the correct distance
		public double GetRenderDistance(double systemDistance) {
			double remap = MathHelper.Remap(systemDistance, systemRange.start, systemRange.end, renderRange.start, renderRange.end);
			// The upper clamp is MAXIMUM_OBJECT_DISTANCE, not renderRange.end. A remapped value
			// above the render range is capped only at 1000. For example, system 0-5 onto render
			// 0.5-8 maps 2.5 to 4.25.
			return MathHelper.Clamp(remap, renderRange.start, MAXIMUM_OBJECT_DISTANCE);
		}
		
		public Vector3 RemapPosition(Vector3 position) {
			double distance = position.magnitude;
			//need to scale by:
			double renderDistance = GetRenderDistance(distance);
			// Keeps the direction and replaces only the length. A zero vector normalizes to zero
			// and stays at the origin.
			return position.normalized * (float)renderDistance;
		}
		
		private string rangeToString(Range range) {
			return "(" + range.start + ">" + range.end + ")";
		}
		
		public override string ToString() {
			return "DistanceProperties: systemRange=" + rangeToString(systemRange) + 
					" renderRange=" + rangeToString(renderRange);
		}
	}
	
	//if an object is close (and we are at planet view) then we want to remap them depending on how large
	//our camera far clip plane is. This doesn't get constantly updated, but is called for when we select 
	//a new planet
	
	//the near render still stays constant, but the system that is being rendered doesn't, such that eg.
	//Mars will be rendered at 20AU, but the system will be remapped from 3 AU - 1 AU);
	private DistanceProperties mCloseDistances;
	
	//when we select a planet for the first time, although we'll know it's position, we won't know the radius or movements of the planets
	//therefore, we don't really know how much we should scale close objects. We could default to a constant, but it might be a bit small (Sky view)
	//for any of Jupiter moons, or very small (if Skyview for Mars, for example).
	//the values are set when preparance for the next state in StateManager
	private DistanceProperties mDistantDistances;
	
	//The distant scale doesn't ever really use this information, as it's always at a distance at which all systems IN FATE should fit
	private static Range sDistantSystemRange;
	
	//closeSystemRadius and sDistantSystemRange are determined later
	public SystemRenderScale (float closestRenderDistance, float closeRenderRadius, float closeSystemRadius, float distantRenderRadius) {
		// The distant render band starts where the close band ends. Sky view gives close 0.5-8 and
		// distant 8-908.
		mCloseDistances = new DistanceProperties(new Range(closestRenderDistance, closeRenderRadius), new Range(0,closeSystemRadius));
		// Uses whatever distantSystemRange was assigned before this constructor runs. Assigning a
		// new one later does not change scales already built.
		mDistantDistances = new DistanceProperties(new Range(closeRenderRadius, closeRenderRadius + distantRenderRadius), sDistantSystemRange);
	}
	
	public DistanceProperties closeDistances {
		get { return mCloseDistances; }
		set { mCloseDistances = value; }
	}
	
	public DistanceProperties distantDistances {
		get { return mDistantDistances; }
		set { mDistantDistances = value; }
	}
	
	//setter only
	public static Range distantSystemRange {
		set { sDistantSystemRange = value; }
	}
	
	public override string ToString ()
	{
		return "SystemRenderScale:\n" +
		"closeDistances(AU>M) = " + mCloseDistances.ToString() + "\n" +
		"distantDistances(pc>M)=" + mDistantDistances.ToString();
	}
}
