using System;
using System.Collections;

namespace TelviTo.GraphData
{
	/// <summary>
	/// Identifies a list of intervals that have the same units and name, along with drawing information to draw it in a graph.
	/// </summary>
	public class GraphIntervalList
	{
		public string Name;
		public string Units;
		public TelviTo.Collections.IntervalList Intervals;
		public DrawProps DrawProps;

		/// <summary>
		/// call internal!! use GraphDataSet to create it.
		/// </summary>
		internal GraphIntervalList()
		{
			Intervals = new TelviTo.Collections.IntervalList();
		}

		public GraphRange GraphRange
		{
			get 
			{
				// Starts empty (First at max, Last at min), so an empty list returns an inverted
				// range that callers must detect.
				GraphRange gr = new GraphRange();

				// One scratch range is reused per interval; Fold only reads it, so overwriting it
				// each pass is fine.
				GraphRange r = new GraphRange();

				foreach ( TelviTo.Collections.Interval c in Intervals )
				{
					r.First = c.TimeRange.Start;
					r.Last = c.TimeRange.Stop;

					r.Min = c.Amount;
					r.Max = c.Amount;

					gr.Fold( r );
				}

				return gr;
			}
		}

		/// <summary>
		/// Compiles a string from the list name and units.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return Name + "(" + Units + ")";
		}
	}

	public class GraphIntervalLists : ArrayList
	{
		public GraphIntervalLists()
		{
		}

		public GraphIntervalLists( GraphIntervalLists _src )
			: base( _src )
		{
		}

		public GraphRange GraphRange
		{
			get 
			{
				GraphRange r = new GraphRange();

				foreach ( GraphIntervalList l in this )
				{
					r.Fold( l.GraphRange );
				}

				return r;
			}
		}

		/// <summary>
		/// Returns a new list; neither operand is changed, but the contained GraphIntervalList
		/// objects are shared.
		/// </summary>
		static public GraphIntervalLists operator+ ( GraphIntervalLists _srcA, GraphIntervalLists _srcB )
		{
			GraphIntervalLists d = new GraphIntervalLists( _srcA );

			d.AddRange( _srcB );

			return d;
		}
	}

	public class GraphRange
	{
		public System.DateTime First;
		public System.DateTime Last;
		public double Min;
		public double Max;

		public GraphRange()
		{
			// The inverted start values let the first Fold take any real range unchanged.
			First = System.DateTime.MaxValue;
			Last = System.DateTime.MinValue;
			Min = System.Double.MaxValue;
			// Double.MinValue is the most negative double, so any amount, even a negative one,
			// replaces it.
			Max = System.Double.MinValue;
		}

		/// <summary>
		/// take two graph ranges, and get one graph range that encompasses both
		/// </summary>
		/// <param name="range"></param>
		public void Fold( GraphRange range )
		{
			if ( range.First < First)
				this.First = range.First;
			if ( range.Last > Last)
				this.Last = range.Last;

			if ( range.Max > Max)
				this.Max = range.Max;
			if ( range.Min < Min)
				this.Min = range.Min;
		}
	}
}
