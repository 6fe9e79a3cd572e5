using UnityEngine;
using Names = Planets.Names;

///Manages objects and their positions depending on which state of our application we're in.
///This includes:
///1) Remapping the distances to certain objects depending on where we are. Examples:
///	SkyView: we can see the whole game world, but certain objects aren't going to be mapped 'evenly'
///	because we do not know a lot of distance measures. For example, we know the general distance to
///	our own provided galaxy area, stars and exoplanets, but we do not know the specific positions of
///	all their moons, rings and other closely orbiting parts.
///	System View: scales the our own provided galaxy area and distances to bodies scaled around our local star,
///	but the co-ordinates of the planets are only accurate to the AU. therefore, for local planets they do not orbit/move around the body
///	Planet View: scales such that all objects orbit/move around the planet.
///2) Passing what distance should be applied to the interpolation shader.

///It works by storing the distances for the 'current' state and the 'next state'
///in SkyView, only the current state is stored.
///Once the Planet touches are active (and we know which destination we are going to), we store the next objects
///scaling values. We don't set these values as the current values until the transforms for the objets have been set
///so that we get an even transition
public static class SystemScaleManager {
	/// <summary>
	/// Forward flights reach the full next scale halfway through the interpolation value. For
	/// example, 0.25 becomes 0.5.
	/// </summary>
	private const float INTERPOLATION_END = 0.5f;
	private const float INTERPOLATION_BACK_START = 0.45f; //we don't want to get to the point where we're seeing the global scale
	/// <summary>
	/// Going back, the blend waits until 0.45 and completes at 0.8. For example, 0.625 becomes 0.5.
	/// </summary>
	private const float INTERPOLATION_BACK_END = 0.80f; //we don't want to get to the point where we're seeing the global scale
	
	/// Define our own constants that can be passed to our shader
	private const float SKYVIEW_CLOSEST_RENDER_DISTANCE = 0.5f;
	private const float SKYVIEW_SYSTEM_RENDER_RADIUS = 8.0f;
	private const float SKYVIEW_STARFIELD_RENDER_RADIUS = 900.0f;
	private const float SOLARSYSTEMVIEW_RENDER_RADIUS = 20.0f;
	private const float SYSTEM_VIEW_RENDER_RADIUS = 20.0f;
	private const float SYSTEMVIEW_STARFIELD_RENDER_RADIUS = 600.0f;
	private const float PLANETVIEW_STARFIELD_RENDER_RADIUS = 200.0f;
	
	/// SYSTEM RANGE CONSTANTS
	private const float SKYVIEW_SYSTEM_CLIP_RADIUS = 5.0f;
	private const float SYSTEM_RADIUS_MULTIPLIER = 3.0f;

	//the sizes of the planets in the world are super small, so stand for them instead
	//these are the sizes when things are scaled to render distances
	private static float getPlanetViewRadius(Planets.Planet planet) {
		// Linear in radius: 1500 km draws at 50, and 70000 km at 100.
		return MathHelper.Remapf(planet.radiusKM.x,1500f,70000f,50f, 100f);
	}
	
	//remap this radiusKM (which was then converted to AU) to something that gives us a global number
	private static float getPlanetSystemRadius(Planets.Planet planet) {
		// Multiplying by this constant turns kilometres into AU. For example, 6371 km is about
		// 4.26e-5 AU, and times 20 about 8.5e-4.
		double systemRadiusAU = planet.radiusKM.x * UnitConversions.KM_TO_AU;
		//this will need a constant one day
		return (float)(systemRadiusAU * 20.0);
	}
	
	private static float getSystemRadius(Planets.Planet system) {
		//we want to scale the planetsystem radius out to a number that resembles some sort of pixel equivalent in our game world
		//we have before-hand worked out a scale conversion to AU, and there's a farily constant relationship
		//between what we do have at the current moment, and what we need.
		if (system.children.Count == 0) {
			// A body with no children is sized from its own radius in AU, times 200.
			return (float)(system.radiusKM.x * UnitConversions.KM_TO_AU * 200.0);	
		}
		
		switch(system.ename) {
		case Names.Earth:
			return (float)system.systemRadius*2;
		
		case Names.Mars:
			//scale by some amount
			return (float)system.systemRadius*30;
	
		case Names.Jupiter:
			return (float)system.systemRadius;
	
		case Names.Saturn:
			return (float)system.systemRadius;

		case Names.Uranus:
			return (float)system.systemRadius;
		
		case Names.Neptune:
			return (float)system.systemRadius*0.25f;

		case Names.Pluto:
			return (float)system.systemRadius*10;
		
		// Unlisted systems use their radius unscaled and log it.
		default:
			Debug.Log("system.systemRadius = " + system.systemRadius);
			return (float)system.systemRadius;
		}
	}
	
	//==================================================================================
	
	private static SystemRenderScale sCurrentScale;
	/// <summary>
	/// Null until a Flying state builds it. This class never sets it back to null, so later
	/// arrivals reuse the most recent flight's scale.
	/// </summary>
	private static SystemRenderScale sNextScale;//saved so we can do an interpolated transition
	private static float sfInterpolationValue;
	private enum EditModes {
		Off,
		CloseScale,
		FarScale,
		LoopBack
	}
	
	private static EditModes meEditMode;
	
	static SystemScaleManager() {
		DEBUG_SYSTEM_SCALE_MULIPLIER = 0.0001f;
	}
	
	/// <summary>
	/// ExploringSystem gets a system-sized scale. Every other state gets a planet-view scale. The
	/// close render range always starts at 0.
	/// </summary>
	private static SystemRenderScale createScaleForState(StateManager.AppState state, Planets.Planet destination) {
		SystemRenderScale scale;
		//if we are flying, the new position should depend on the destination planet type
		//it's still good to know where things actually are, it's just the near objects that we have to
		//force into our celestial sphere (because near objects like Mars are far too small on a global scale)
		//whereas things far away have a relatively small cross section (to Mars) :3
		
		if (state == StateManager.AppState.ExploringSystem) {
			//the sun has its own bounds, other systems are sized from their radius
			if (destination.ename == Names.Sun) {
				// The sun's own bounds, times 3, give the close system radius.
				scale = new SystemRenderScale(0, SYSTEM_VIEW_RENDER_RADIUS, Planets.Planets.sun.systemBounds.size.x * SYSTEM_RADIUS_MULTIPLIER, SYSTEMVIEW_STARFIELD_RENDER_RADIUS);
			}else {
				scale = new SystemRenderScale(0, SYSTEM_VIEW_RENDER_RADIUS, getSystemRadius(destination.system), SYSTEMVIEW_STARFIELD_RENDER_RADIUS);
			}
		//planet view is super focused because it orbits around the planet so we can from 0 (near past the surface) to some constant value
		//essentially, our planets are scaled down, such that this single constant can be used fairly accurately as it's not scaling by that much
		} else { 
			scale = new SystemRenderScale(0, getPlanetViewRadius(destination), getPlanetSystemRadius(destination), PLANETVIEW_STARFIELD_RENDER_RADIUS);
		}
		Debug.Log ("Set next scale to " + scale.ToString());
		return scale;
	}
	
	//set the current scale depending on our state (we may be about to fly, or just arriving in a state.
	//requires the next state or default so that the View has scale constants to be set to
	public static void SetCurrentScale(StateManager.AppState currentState, StateManager.AppState nextState = StateManager.AppState.SkyView) {
		//the destination values have been set by PrepareForNextState, we don't want to
		//interpolate with these yet (otherwise things start going to the next states locations, immediately, and come back slightly
		//set the current states
		switch (currentState) 
		{
		case StateManager.AppState.SkyView:
		// Any state not listed falls back to the sky view scale. sNextScale is left untouched.
		default:
			sCurrentScale = new SystemRenderScale(SKYVIEW_CLOSEST_RENDER_DISTANCE, SKYVIEW_SYSTEM_RENDER_RADIUS, SKYVIEW_SYSTEM_CLIP_RADIUS, SKYVIEW_STARFIELD_RENDER_RADIUS);
			Debug.Log ("Set current scale to " + sCurrentScale.ToString());
			break;
			
			//we want to interpolate this group with the next states, as we can see both at the same time
		case StateManager.AppState.Flying:
			//set the 'next' values to be in the correct location specific for when we are flying (so the start of things goes nowhere, but an interpolated value
			//during flying is getting us to the nextState (rather than moving us to a state when we're already arrived)
			sNextScale = createScaleForState(nextState, StateManager.destinationPlanet);
			Debug.Log ("Set current scale for Flying to " + sNextScale.ToString());
			break;
		
		//System view is a special case that needs to interpolate from the galaxy to the solar system we are arriving at
		case StateManager.AppState.ExploringSystem:
		case StateManager.AppState.ExploringPlanet:
			//if the next scale has been created, we want to use it as the current scale (since we've arrived)
			if (sNextScale == null) {
				sCurrentScale = createScaleForState(currentState, StateManager.currentPlanet);
			} else {
				sCurrentScale = sNextScale;
			}
			
			Debug.Log ("Set current scale to " + sCurrentScale.ToString());
			break;
		}
	}
	
	private static Range interpolatedRange(Range r1, Range r2, float mu) {
		// Mathf.Lerp clamps mu to 0-1, so interpolation values past the end hold the next scale.
		return new Range(Mathf.Lerp(r1.start, r2.start, mu), 
		                 Mathf.Lerp(r1.end, r2.end, mu));
	}
	
	//we need to stop things earlier for a back transition so we don't see all the bits in there postions supernaturally changed (to the global level)
	private static float interpolate(float interpolation) {
		//I want the backwards states of the animators to be 'smooth', moving up not
		//down
		if (StateManager.isNavigatingBack) {
			if (interpolation < INTERPOLATION_BACK_START) {
				return 0;
			}
			//make a ratio (to move to the range 0-1), but use the interpolating constants, as
			//the animation shouldn't interpolate fully
			return MathHelper.Remapf(interpolation, INTERPOLATION_BACK_START, INTERPOLATION_BACK_END, 0, 1);
		}
		
		//make a ratio (to move to the range 0-1), but use the interpolating constants, as
		//the animation shouldn't interpolate fully
		return MathHelper.Remapf(interpolation, 0, INTERPOLATION_END, 0, 1);
	}
	
	public static SystemRenderScale.DistanceProperties GetCloseScaleDistanceProperties() {
		// While Flying, both sCurrentScale and sNextScale must be set. Both ranges blend with the
		// same mu so their ends move together.
		if (StateManager.state == StateManager.AppState.Flying) {
			//we interpolate the position of how far planets etc. are from us in close space
			return new SystemRenderScale.DistanceProperties(
				interpolatedRange(sCurrentScale.closeDistances.renderRange, sNextScale.closeDistances.renderRange, interpolate(sfInterpolationValue)),
				interpolatedRange(sCurrentScale.closeDistances.systemRange, sNextScale.closeDistances.systemRange, interpolate(sfInterpolationValue))
			);
		}
		
		return sCurrentScale.closeDistances;
	}
	
	public static SystemRenderScale.DistanceProperties GetDistantScaleDistanceProperties() {
		if (StateManager.state == StateManager.AppState.Flying) {
			//we interpolate the position of how far planets etc. are from us in distant space
			return new SystemRenderScale.DistanceProperties(
				interpolatedRange(sCurrentScale.distantDistances.renderRange, sNextScale.distantDistances.renderRange, interpolate(sfInterpolationValue)),
				interpolatedRange(sCurrentScale.distantDistances.systemRange, sNextScale.distantDistances.systemRange, interpolate(sfInterpolationValue))
			);
		}
		
		return sCurrentScale.distantDistances;
	}
	
	//get
	public static double GetCloseRenderDistance(double systemDistance) {
		return GetCloseScaleDistanceProperties().GetRenderDistance(systemDistance);
	}
	
	//interpolation values can change each frame, depending on the destination planet we are currently flying towards (if we are flying!)
	//and whether the destination planet has changed
	public static float interpolationValue {
		set { sfInterpolationValue = value; }
	}
	
	//set material for either:
	//a) Linear distribution between system positions from close->far distance (more accurate
	//		is it a far or close object?
	//b) For far objects you want to scale them to the distant render range and system position
	public static void SetMaterialProperties(Material material, bool useDistantProperties) {
		//-- do we want to use close or distant properties? --
		SystemRenderScale.DistanceProperties props = useDistantProperties ? GetDistantScaleDistanceProperties() : GetCloseScaleDistanceProperties();
		
		// The order is system start, system end, render start, render end. The shader reading
		// "systemRanges" must use the same order.
		Vector4 systemRanges = new Vector4(props.systemRange.start, props.systemRange.end, props.renderRange.start, props.renderRange.end);
		
		material.SetVector("systemRanges", systemRanges);
	}
	
	//get
	public static Range distantSystemRange {
		get { return GetDistantScaleDistanceProperties().renderRange; }
	}
	
	public static double GetCloseRenderFinalDistance(double systemDistance) {
		// Reads sNextScale in every state, so it needs at least one earlier Flying call.
		return sNextScale.closeDistances.GetRenderDistance(systemDistance);
	}
	
	//----------------------------------------
	//DEBUGGING: ability to iterate over the present scaling
	private static float DEBUG_SYSTEM_SCALE_MULIPLIER;
	
	public static void DebugAdvanceEditScaleMode() {
		// Cycles Off, CloseScale, FarScale and back to Off. LoopBack only marks the wrap point.
		meEditMode = (EditModes)((int)meEditMode+1);
		if (meEditMode == EditModes.LoopBack) {
			meEditMode = EditModes.Off;
		}
		DebugText.SetText("Scale edit mode: " + meEditMode.ToString());
	}
	
	public static bool DebugIsInEditMode {
		get { return meEditMode != EditModes.Off; }
	}
	
	/// <summary>
	/// Only CloseScale mode changes anything, and only the end of each range moves. The system
	/// change is scaled by 0.0001, so 100 moves the system end by 0.01.
	/// </summary>
	public static void DebugShiftCurrentScale(float systemScaleChange, float renderScaleChange) {
		//the close scale is the one on show when we're in skyview
		if (meEditMode == EditModes.CloseScale) {
			//get information out
			SystemRenderScale.DistanceProperties props = sCurrentScale.closeDistances;
			
			Range renderRange = new Range(
				props.renderRange.start,
				props.renderRange.end + renderScaleChange
			);
			
			Range systemRange = new Range(
				props.systemRange.start,
				props.systemRange.end + systemScaleChange*DEBUG_SYSTEM_SCALE_MULIPLIER
			);
		
			SystemRenderScale.DistanceProperties newProps = new SystemRenderScale.DistanceProperties(
				renderRange,
				systemRange
			);
			
			// The edit lasts only until SetCurrentScale builds a new current scale.
			sCurrentScale.closeDistances = newProps;
			DebugText.SetText("rr: " + renderRange.end + " sr: " + systemRange.end);
		}
	}
}
