using System;
using TelviTo.GraphData;
using TelviTo.Collections;
using System.Collections;
using System.Drawing;

namespace TelviTo.GraphData
{
	/// <summary>
	/// Keeps track of intervals. Groups together intervals that have the same units.
	/// </summary>
	public class GraphDataSet
	{

		//hack
		static int DefaultColorCounter = 0;
		/// <summary>
		/// A cycle of 10 distinct colours.
		/// </summary>
		static Color[] DefaultColors = { Color.Blue, Color.Red, Color.Green, Color.Aqua, Color.BurlyWood,
										   Color.DarkKhaki, Color.DeepSkyBlue, Color.DeepPink, Color.Aquamarine, 
										   Color.Azure };

		//'data'
		//maintain its own hashtables

		private Hashtable GILBU;	//units | GraphIntervalLists
		private Hashtable GILBN;	//name | GraphIntervalList

		public GraphDataSet()
		{
			GILBU = new Hashtable();
			GILBN = new Hashtable();
		}

		public GraphDataSet Copy( DateTime _start, DateTime _stop )
		{
			GraphDataSet newSet = new GraphDataSet();

			TimeRange timeRange = new TimeRange( _start, _stop );

			foreach ( GraphIntervalList l in GILBN.Values )
			{
				GraphIntervalList newGIL = newSet.CreateGraphIntervalList( l.Name, l.Units );
				// The copy shares the same DrawProps object, so changing a copied series' colour
				// also changes the source.
				newGIL.DrawProps = l.DrawProps;

				foreach ( Interval i in l.Intervals )
				{
					// clip against _start, _stop
					Relationship r = i.TimeRange.GetRelationship( timeRange );

					switch ( r )
					{
							// OBSCURES, EQUAL

						case Relationship.Before:
						// Intervals entirely outside the range are dropped; every other
						// relationship is kept and trimmed to the range.
						case Relationship.After:
						{
							break;
						}
						default:
						{
							// Cloned before trimming so the source dataset's intervals are left
							// unchanged.
							Interval j = i.Clone();

							if ( j.TimeRange.Start < timeRange.Start ) 
								j.TimeRange.Start = timeRange.Start;
							if ( j.TimeRange.Stop > timeRange.Stop ) 
								j.TimeRange.Stop = timeRange.Stop;

							newGIL.Intervals.Update( j );

							break;
						}
					}

				}
			}

			return newSet;
		}

		//end-'data' modifications

		/// <summary>
		/// Accesses the list of keys from the hash table.
		/// </summary>
		public System.Collections.ICollection UnitList
		{
			get { return GILBU.Keys; }
		}

		/// <summary>
		/// Converts an ArrayList to a one-dimension array of GraphIntervalLists
		/// </summary>
		/// <param name="unit">A unit's 'Units' field (e.g. Temp has units 'degrees')</param>
		/// <returns></returns>
		public GraphIntervalList[] GetArrayGraphIntervalListsByUnit( string unit )
		{
			// An unknown unit returns null here and the ToArray call then throws.
			GraphIntervalLists list = (GraphIntervalLists)GILBU[unit];
			return (GraphIntervalList[])list.ToArray( typeof(GraphIntervalList) );
		}

		/// <summary>
		/// Returns ArrayList.
		/// </summary>
		/// <param name="unit">A unit's 'Units' field (e.g. Temp has units 'degrees')</param>
		/// <returns></returns>
		public GraphIntervalLists GetGraphIntervalListsByUnit( string unit )
		{
			// Null for an unknown unit.
			return (GraphIntervalLists)GILBU[unit];
		}

		/// <summary>
		/// Returns GraphIntervalList - a list of intervals with a name.
		/// </summary>
		/// <param name="name">The 'Name' field of a record (e.g. Temp)</param>
		/// <returns></returns>
		public GraphIntervalList GetGraphIntervalListByName( string name )
		{
			return (GraphIntervalList)GILBN[name];
		}

		/// <summary>
		/// Creates a graph interval list with a certain name and units
		/// </summary>
		/// <param name="name">Name of the GraphIntervalList, e.g. temp</param>
		/// <param name="units">Units of the GraphIntervalList, e.g. degrees</param>
		/// <returns></returns>
		public GraphIntervalList CreateGraphIntervalList( string name, string units )
		{
			GraphIntervalList newList = new GraphIntervalList();
			newList.Name = name;
			newList.Units = units;
			newList.DrawProps = new DrawProps();
			// Colour comes from the shared counter, e.g. the 11th list created gets index 10 mod
			// 10 = 0, Blue again.
			newList.DrawProps.Color = DefaultColors[DefaultColorCounter % DefaultColors.Length];
			newList.DrawProps.MarkerShape = MarkerShape.Square;
			newList.DrawProps.Width = 2;

			DefaultColorCounter++;

			// Hashtable.Add throws on a duplicate name, before the list joins its unit group.
			GILBN.Add( name, newList );

			GraphIntervalLists giLists = (GraphIntervalLists)GILBU[units];

			if ( giLists == null ) //if new units
			{
				giLists = new GraphIntervalLists();
				GILBU.Add( units, giLists );
			}
			
			giLists.Add( newList );

			return newList;
		}

		/// <summary>
		/// Deletes units and unit list
		/// </summary>
		/// <param name="_name">GraphIntervalList with certain Units</param>
		/// <returns></returns>
		public void DestroyIntervalList( string _name)
		{
			// An unknown name gives null, and reading its Units then throws.
			GraphIntervalList gil = GetGraphIntervalListByName( _name );
			GraphIntervalLists gils = (GraphIntervalLists)GILBU[ gil.Units ];

			// An emptied unit group is kept, so UnitList can still list units that have no series.
			gils.Remove( gil );
			GILBN.Remove( _name );
		}

		/// <summary>
		/// Name should identify what data list you want to change.
		/// Supply start and stop to specify the interval you want to change.
		/// Supply amount to specify what values to change.
		/// Sets the 'amount' variable of an existing interval.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="start"></param>
		/// <param name="stop"></param>
		/// <param name="amount"></param>
		public void UpdateIntervalList( String name,System.DateTime start ,System.DateTime stop, double amount )
		{
			GraphIntervalList gil = GetGraphIntervalListByName( name );

			if ( gil != null )
			{
				// Unknown names are silently ignored.
				gil.Intervals.Update( new TimeRange( start,stop ), amount );
			}
		}
	}
}
