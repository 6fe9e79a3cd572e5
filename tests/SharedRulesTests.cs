using System;
using SCKeyFrameSystem;
using UnityEngine;
using UserInterface;
using Xunit;

// The shared helper types (MathHelper, Range, Spline, Vector2/3Double, RectDouble, StringHelper,
// List.Insert) checked through their callers.
public class SharedRulesTests {
	[Fact]
	public void GreenwichSiderealTime_MatchesPublishedValue() {
		// 2026-12-14 0h UT; the function returns radians, not reduced to one turn.
		double hours = Coordinates.JulianDateToGreenSiderealTime(2461388.5) * 12.0 / Math.PI % 24.0;
		Assert.Equal(5.5122, hours, 3);
	}

	[Fact]
	public void FlightPath_LoopPlacesPointsOnTheCatmullRomCurve() {
		// A 2 x 2 square loop: four equal segments, each Catmull-Rom edge bulging 0.25 outward
		// at its middle.
		Vector3[] square = { new Vector3(0, 0, 0), new Vector3(2, 0, 0), new Vector3(2, 0, 2), new Vector3(0, 0, 2) };
		FlightPath path = new FlightPath(square, true, FlightPath.DEFAULT_WAYPOINT_STEPS);
		Vector3 position, direction;

		path.GetPositionAndDirectionAtDistance(0, out position, out direction);
		Assert.Equal(square[0], position);
		path.GetPositionAndDirectionAtDistance(path.length / 8, out position, out direction);
		Assert.True(Vector3.Distance(new Vector3(1, 0, -0.25f), position) < 0.02f, position.ToString());
		path.GetPositionAndDirectionAtDistance(path.length * 5 / 8, out position, out direction);
		Assert.True(Vector3.Distance(new Vector3(1, 0, 2.25f), position) < 0.02f, position.ToString());
	}

	[Fact]
	public void FlightPath_SegmentOfFewStepsPlacesPointsAtTheirDistance() {
		// Evenly spaced points on a line: the segment runs straight along x, sampled at x = 0, 0.1 … 0.9, so
		// two chords fall in one sample interval and the point at distance d is at x = d.
		Vector3[] line = { new Vector3(-1, 0, 0), new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(2, 0, 0) };
		FlightPath path = new FlightPath(line, false, 10);
		Vector3 position, direction;

		path.GetPositionAndDirectionAtDistance(0.09f, out position, out direction);
		Assert.Equal(0.09f, position.x, 4);
	}

	[Fact]
	public void DateTimeManager_LinearDateBetweenKeyframesAddedOutOfOrder() {
		DateTimeManager dates = new DateTimeManager();
		dates.AddKeyFrame(new KFDateTime(KeyFrame.InterpolationStyle.Linear, KeyFrame.PointType.Start, 0, 2451545.0));
		dates.AddKeyFrame(new KFDateTime(KeyFrame.InterpolationStyle.Linear, KeyFrame.PointType.End, 10, 2451610.0));
		dates.AddKeyFrame(new KFDateTime(KeyFrame.InterpolationStyle.Linear, KeyFrame.PointType.Middle, 5, 2451600.0));

		Assert.Equal(2451606.0, dates.Update(8), 6);
	}

	[Fact]
	public void DateTimeManager_BezierDateFollowsTheColineatedCurve() {
		// Keys (time, date - J2000) at (0,0) (10,10) (20,30) (30,30). Between 10 and 20 the curve's
		// handles are clipped to (14,16) and (16,486/19), so mu 0.5 gives (10+48+3*486/19+30)/8.
		DateTimeManager dates = new DateTimeManager();
		double[] times = { 0, 10, 20, 30 }, days = { 0, 10, 30, 30 };
		for (int i = 0; i < 4; i++)
			dates.AddKeyFrame(new KFDateTime(KeyFrame.InterpolationStyle.Bezier, KeyFrame.PointType.Middle, times[i], TimeManager.J2000 + days[i]));

		Assert.Equal(TimeManager.J2000 + 3130.0 / 152, dates.Update(15), 6);
		Assert.Equal(TimeManager.J2000 + 10, dates.Update(10), 9);
	}

	[Fact]
	public void PositionManager_CatmullSegmentHitsKeysAndBendsBetween() {
		PositionManager positions = new PositionManager();
		Vector3Double[] keys = { new Vector3Double(0, 0, 0), new Vector3Double(1, 0, 0), new Vector3Double(2, 1, 0), new Vector3Double(2, 3, 0) };
		for (int i = 0; i < 4; i++)
			positions.AddKeyFrame(new KFPosition(KeyFrame.InterpolationStyle.Catmull, KeyFrame.PointType.Middle, i, keys[i]));

		Assert.Equal(keys[2] * KFPosition.POSITION_SCALE, positions.GetPositionAtIndexF(2.0));
		// Catmull-Rom midpoint (-p0 + 9 p1 + 9 p2 - p3) / 16 = (1.5625, 0.375, 0).
		Vector3Double middle = positions.GetPositionAtIndexF(1.5) / KFPosition.POSITION_SCALE;
		Assert.Equal(1.5625, middle.x, 9);
		Assert.Equal(0.375, middle.y, 9);
	}

	[Fact]
	public void PositionManager_ArcLengthIsTheLengthOfThePath() {
		// Flights place their slowdowns by this length: a straight 3-4-5 segment is 5 long.
		PositionManager positions = new PositionManager();
		positions.AddKeyFrame(new KFPosition(KeyFrame.InterpolationStyle.Linear, KeyFrame.PointType.Middle, 0, new Vector3Double(0, 0, 0)));
		positions.AddKeyFrame(new KFPosition(KeyFrame.InterpolationStyle.Linear, KeyFrame.PointType.Middle, 1, new Vector3Double(3, 4, 0)));

		Assert.Equal(5.0, positions.CalculateArcLengthFromIndex(0, 1, 100) / KFPosition.POSITION_SCALE, 6);
	}

	[Fact]
	public void InformationElement_OrderInSystemGivesOrdinalText() {
		SceneRun.Start(0.1f);
		ISelectableObject earth = Planets.Planets.GetPlanet(Planets.Names.Earth);
		Assert.Equal("3rd planet from the Sun", new InformationElement(earth, InformationElementTypes.OrderInSystem).data);
	}
}
