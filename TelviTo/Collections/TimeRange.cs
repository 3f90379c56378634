using System;

namespace TelviTo.Collections
{
	/// <summary>
	/// How a time range stands to another one.
	/// </summary>
	public enum Relationship
	{
		Before,			// ends at or before the other's start
		After,			// starts at or after the other's stop
		Equal,
		Obscures,		// covers all of the other and more
		Inside,			// lies within the other and is shorter
		OverlapsStart,	// starts before the other and ends inside it
		OverlapsStop	// starts inside the other and ends after it
	}

	/// <summary>
	/// A span of time, open at both ends: ranges that only touch share no time.
	/// </summary>
	public class TimeRange
	{
		public DateTime Start;
		public DateTime Stop;

		public TimeRange( DateTime _start, DateTime _stop )
		{
			Start = _start;
			Stop = _stop;
		}

		public Relationship GetRelationship( TimeRange _other )
		{
			if ( Stop <= _other.Start )
				return Relationship.Before;
			if ( Start >= _other.Stop )
				return Relationship.After;
			if ( Start == _other.Start && Stop == _other.Stop )
				return Relationship.Equal;
			if ( Start <= _other.Start && Stop >= _other.Stop )
				return Relationship.Obscures;
			if ( Start >= _other.Start && Stop <= _other.Stop )
				return Relationship.Inside;
			return Start < _other.Start ? Relationship.OverlapsStart : Relationship.OverlapsStop;
		}
	}

	/// <summary>
	/// An amount over a time range.
	/// </summary>
	public class Interval
	{
		public TimeRange TimeRange;
		public double Amount;

		public Interval( DateTime _start, DateTime _stop, double _amount )
		{
			TimeRange = new TimeRange( _start, _stop );
			Amount = _amount;
		}

		public Interval Clone()
		{
			return new Interval( TimeRange.Start, TimeRange.Stop, Amount );
		}
	}
}
