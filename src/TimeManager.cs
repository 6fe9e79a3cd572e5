using UnityEngine;
using System;

public class TimeManager : MonoBehaviour 
{ 
	/// <summary>
	/// Julian date of the J2000.0 epoch.
	/// </summary>
	public const double J2000 = 2451545.0;
	
	// time overrides
	private DateTime mTimeShiftTime;
	private bool mbUseTimeShift;
	
	// last julian date computation (UTC)
	private static double sdJD;
	
	// tour time
	private static double sdTourJD;
	private static bool sbUseTourTime;
	
    // Accesssors
    public bool useTimeShift
    {
		get { return mbUseTimeShift; }
        set { mbUseTimeShift = value; }
    }

    public DateTime timeShiftTime
    {
        set { mTimeShiftTime = value; }
    }
	
	public static bool useTourTime
	{
		get { return sbUseTourTime; }
		set { sbUseTourTime = value; }
	}
	
	// Use this for initialization
	void Start () 
	{
		sbUseTourTime = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Only update the julian date once per frame to conserve resources
		if (mbUseTimeShift)
		{
			// Time-shift overrides the clock; sdJD is recomputed each frame and read through
			// JulianDate.
			sdJD = JulianDateFromDateTime(mTimeShiftTime);
		}
		else
		{
			sdJD = JulianDateFromDateTime(System.DateTime.UtcNow);
		}		
	}
	
	public static double JulianDate
	{
		get
		{
			if (sbUseTourTime)
				return sdTourJD;
			else
				return sdJD;
		}
	}
	
	/// Computes the number of julian days since J2000
	public static double JulianDaysSinceJ2000
	{
		get { return TimeManager.JulianDate - TimeManager.J2000; }
	}
	
	/// injects the tour time (in julian date format)
	public static double tourTime
	{
		set { sdTourJD = value; }
	}
	
	/// Computes a julian date given a .net datetime
	public static double JulianDateFromDateTime(System.DateTime dateTime)
	{
		// Era 1 is passed, so the year sign is always positive.
		return julianDateFromComponents(1, dateTime.Year, dateTime.Month, dateTime.Day, 
		                                   dateTime.Hour, dateTime.Minute, dateTime.Second, dateTime.Millisecond);
	}
	
	private static double julianDateFromComponents(int era, int year, int month, int day, int hour, int minute, int second, int millisecond)
	{
		double dNorthSign = (era == 1 ? 1.0 : -1.0);
		// January and February count as months 13 and 14 of the previous year, for example Feb
		// 2000 gives year 1999 and month 14.
		double dYearCorrectionSign = (month < 1 + 2 ? 1.0 : 0.0);
		
		// julian date, time adjusted
		double dYear = year * dNorthSign - dYearCorrectionSign;
		double dMonth = (month < 1 + 2.0 ? month + 12.0 : month);
		
		double dHour = ((double)hour + (double)minute / 60.0 + (double)second / (60.0 * 60.0) + (double)millisecond / (60.0 * 60.0 * 1000.0) );
		// Whole days only; the fraction of the day is added back separately through dHour / 24.
		double dDay = Math.Floor((double)day + dHour / 24.0);
		
		// pre-compute gregorian (calendar)
		double daysPerMonth = 30.6001;
		double daysPerYear = 365.25;
		double dGreg = System.Math.Floor(dYear * 0.01);
		
		// gregorian transition = 1582,10,15 in double: 1582 + 10/100 + 15/10000 = 1582.1015
		double adjustGregorian = (dYear + dMonth * 0.01 + dDay * 0.0001) >= 1582.1015 ? 2.0 - dGreg + System.Math.Floor(dGreg * 0.25) : 0.0;
		
		return System.Math.Floor( daysPerYear * dYear ) +
			System.Math.Floor( daysPerMonth * (dMonth + 1) ) +
			dDay + (1720994.5) +
			adjustGregorian + dHour / 24.0;
	}
}
