using System;

namespace TelviTo.GraphData
{
	/// <summary>
	/// A day, in hours; the date given is snapped to midnight.
	/// </summary>
	public partial class DayAxis
	{
		public DayAxis( DateTimeAxisBase _parent, DateTime _date )
			: base( _parent, _date.Date )
		{
			stop = start.AddDays( 1 );
			pvtLabels = new string[25];
			for ( int i = 0; i <= 24; i++ )
				pvtLabels[i] = start.AddHours( i ).ToString( "%H" );
			majorLabels = pvtLabels;
			spanDescription = start.ToString( "dddd, MMMM d, yyyy" );
			minorScaleCount = 96;
			minorScaleShift = TimeSpan.Zero;
		}
	}

	/// <summary>
	/// A week from Sunday, in days; the date given is snapped to the Sunday before it.
	/// </summary>
	public partial class WeekAxis
	{
		public WeekAxis( DateTimeAxisBase _parent, DateTime _date )
			: base( _parent, _date.Date.AddDays( -(int)_date.DayOfWeek ) )
		{
			stop = start.AddDays( 7 );
			pvtLabels = new string[8];
			for ( int i = 0; i <= 7; i++ )
				pvtLabels[i] = start.AddDays( i ).ToString( "ddd M/d" );
			majorLabels = pvtLabels;
			spanDescription = "Week of " + start.ToString( "MMMM d, yyyy" );
			minorScaleCount = 28;
			minorScaleShift = TimeSpan.Zero;
		}
	}

	/// <summary>
	/// A calendar year, in months; the date given is snapped to January 1. The top of the zoom chain.
	/// </summary>
	public partial class YearAxis
	{
		public YearAxis( DateTime _date )
			: base( null, new DateTime( _date.Year, 1, 1 ) )
		{
			stop = start.AddYears( 1 );
			pvtLabels = new string[13];
			for ( int i = 0; i <= 12; i++ )
				pvtLabels[i] = start.AddMonths( i ).ToString( "MMM" );
			majorLabels = pvtLabels;
			spanDescription = start.ToString( "yyyy" );
			minorScaleCount = 52;
			minorScaleShift = TimeSpan.Zero;
		}
	}
}
