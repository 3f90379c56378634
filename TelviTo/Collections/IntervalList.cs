using System;
using System.Collections;
using System.Collections.Generic;

namespace TelviTo.Collections
{
	/// <summary>
	/// Intervals in time order that never overlap: an update replaces the parts of the intervals
	/// that it covers.
	/// </summary>
	public class IntervalList : IEnumerable
	{
		List<Interval> intervals = new List<Interval>();

		public IEnumerator GetEnumerator()
		{
			return intervals.GetEnumerator();
		}

		public void Update( TimeRange _range, double _amount )
		{
			Update( new Interval( _range.Start, _range.Stop, _amount ) );
		}

		public void Update( Interval _interval )
		{
			TimeRange r = _interval.TimeRange;
			int n = intervals.Count;
			if ( n > 0 && intervals[n-1].TimeRange.Stop > r.Start )
			{
				List<Interval> kept = new List<Interval>();
				foreach ( Interval i in intervals )
				{
					switch ( i.TimeRange.GetRelationship( r ) )
					{
						case Relationship.Before:
						case Relationship.After:
							kept.Add( i );
							break;
						case Relationship.Obscures:
						case Relationship.OverlapsStart:
						case Relationship.OverlapsStop:
							// keep what lies outside the new interval, on either side
							if ( i.TimeRange.Start < r.Start )
								kept.Add( new Interval( i.TimeRange.Start, r.Start, i.Amount ) );
							if ( i.TimeRange.Stop > r.Stop )
								kept.Add( new Interval( r.Stop, i.TimeRange.Stop, i.Amount ) );
							break;
					}
				}
				intervals = kept;
			}
			int at = intervals.FindIndex( i => i.TimeRange.Start >= r.Stop );
			intervals.Insert( at < 0 ? intervals.Count : at, _interval );
		}
	}
}
