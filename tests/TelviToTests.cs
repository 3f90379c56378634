/*
 * Tests the graph data layer: GraphDataSet grouping, updating, copying and destroying,
 * IntervalList updates, TimeRange relationships, year, week and day axis navigation, and
 * CommodityServerDataGenerator. The generator is fed once by a seeded database and once by a
 * hand-written socket server.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Drawing;
using TelviTo.Collections;
using TelviTo.GraphData;
using Xunit;

public class TelviToTests
{
	static DateTime Day(int _day)
	{
		return new DateTime(2003, 1, _day);
	}

	/// <summary>
	/// Renders each interval as start day, stop day and amount, using the day of the month only, so
	/// the data checked with it stays within January 2003.
	/// </summary>
	static string Show(IntervalList _list)
	{
		string s = "";
		foreach (Interval i in _list)
			s += i.TimeRange.Start.Day + "-" + i.TimeRange.Stop.Day + "=" + i.Amount + " ";
		return s.Trim();
	}

	[Fact]
	public void GraphDataSetGroupsByUnitUpdatesCopiesAndDestroys()
	{
		GraphDataSet set = new GraphDataSet();
		set.CreateGraphIntervalList("a", "MW").Intervals.Update(new Interval(Day(1), Day(9), 1));
		set.CreateGraphIntervalList("b", "MW").Intervals.Update(new Interval(Day(2), Day(3), -4));
		set.CreateGraphIntervalList("c", "USD");
		Assert.Equal(2, set.UnitList.Count);
		Assert.Equal(new[] { "a", "b" }, Array.ConvertAll(set.GetArrayGraphIntervalListsByUnit("MW"), l => l.Name));
		Assert.Equal("USD", set.GetGraphIntervalListByName("c").Units);

		set.UpdateIntervalList("a", Day(3), Day(5), 7);
		set.UpdateIntervalList("a", Day(8), Day(10), 2);
		// a starts as 1-9=1. The 3-5 update splits it into 1-3, 3-5 and 5-9, and the 8-10 update
		// trims 5-9 to 5-8 and reaches past the old end.
		Assert.Equal("1-3=1 3-5=7 5-8=1 8-10=2", Show(set.GetGraphIntervalListByName("a").Intervals));

		GraphRange range = set.GetGraphIntervalListsByUnit("MW").GraphRange;
		// The MW range spans both lists: first and last are 1 and 10 from a, the minimum -4 comes
		// from b and the maximum 7 from a.
		Assert.Equal(new object[] { Day(1), Day(10), -4.0, 7.0 }, new object[] { range.First, range.Last, range.Min, range.Max });

		GraphDataSet copy = set.Copy(Day(4), Day(8));
		// Copy clips to the 4-8 window, cutting 3-5 down to 4-5.
		Assert.Equal("4-5=7 5-8=1", Show(copy.GetGraphIntervalListByName("a").Intervals));
		Assert.Equal("", Show(copy.GetGraphIntervalListByName("b").Intervals));
		Assert.Equal("1-3=1 3-5=7 5-8=1 8-10=2", Show(set.GetGraphIntervalListByName("a").Intervals));

		set.DestroyIntervalList("b");
		Assert.Null(set.GetGraphIntervalListByName("b"));
		Assert.Single(set.GetGraphIntervalListsByUnit("MW"));
	}

	[Fact]
	public void IntervalListReplacesWhatAnUpdateCoversAndKeepsTimeOrder()
	{
		IntervalList list = new IntervalList();
		list.Update(new Interval(Day(5), Day(6), 1));
		list.Update(new Interval(Day(1), Day(2), 2));
		list.Update(new TimeRange(Day(3), Day(4)), 3);
		list.Update(new Interval(Day(1), Day(2), 4));
		list.Update(new Interval(Day(2), Day(8), 5));
		// The second 1-2 update replaces amount 2. Then 2-8 covers 3-4 and 5-6 fully, so both
		// vanish, and the result is in time order despite out-of-order inserts.
		Assert.Equal("1-2=4 2-8=5", Show(list));
		// Ranges that only touch at one endpoint are Before or After each other.
		Assert.Equal(Relationship.Before, new TimeRange(Day(1), Day(2)).GetRelationship(new TimeRange(Day(2), Day(3))));
		Assert.Equal(Relationship.After, new TimeRange(Day(3), Day(4)).GetRelationship(new TimeRange(Day(2), Day(3))));
	}

	/// <summary>
	/// Scales the axis to 700 pixels and returns the date's position, which the Down calls below
	/// use as a click x.
	/// </summary>
	static float Pixel(DateTimeAxisBase _axis, DateTime _date)
	{
		_axis.SetScaling(700);
		return _axis.Transform(_date, PointF.Empty);
	}

	[Fact]
	public void AxesStepZoomInAndOut()
	{
		DateTimeAxisBase year = new YearAxis(new DateTime(2003, 6, 15));
		Assert.Equal("2003", year.SpanDescription);
		Assert.Equal(new DateTime(2004, 1, 1), year.Stop);
		Assert.Equal("Jan Feb Mar Apr May Jun Jul Aug Sep Oct Nov Dec Jan", string.Join(" ", (string[])Cql.Get(year, "majorLabels")));
		Assert.Equal("2004 2002", year.Right().SpanDescription + " " + year.Left().SpanDescription);

		// Noon on Wednesday, January 8 zooms to the Sunday-to-Sunday week of January 5 to 12.
		DateTimeAxisBase week = year.Down((int)Pixel(year, new DateTime(2003, 1, 8, 12, 0, 0)));
		Assert.Equal(new[] { Day(5), Day(12) }, new[] { week.Start, week.Stop });
		Assert.Equal("Sun 1/5", ((string[])Cql.Get(week, "majorLabels"))[0]);
		Assert.Equal(Day(12), week.Right().Start);
		Assert.Equal(new DateTime(2002, 12, 29), week.Left().Start);

		DateTimeAxisBase day = week.Down((int)Pixel(week, new DateTime(2003, 1, 6, 12, 0, 0)));
		Assert.Equal(new[] { Day(6), Day(7) }, new[] { day.Start, day.Stop });
		Assert.Equal(25, ((string[])Cql.Get(day, "majorLabels")).Length);
		Assert.Equal(Day(7), day.Right().Start);
		Assert.Equal(Day(5), day.Left().Start);
		// Down on a day axis returns it unchanged, Up returns the same axes it zoomed from, and
		// nothing lies above the year.
		Assert.Same(day, day.Down(10));
		Assert.Same(week, day.Up());
		Assert.Same(year, day.Up().Up());
		Assert.Null(year.Up());
	}

	[Fact]
	public void CommodityServerDataGeneratorListsAndFetchesSeries()
	{
		string db = Cql.NewName("gen");
		Cql.Run("create database " + db + "; create profile p; set p.unit = \"MW\"; put 1,2 into p at 1/01/2003 every 1 days; create profile q;");
		CommodityServerDataGenerator generator = new CommodityServerDataGenerator();
		generator.DomainOrIp = "127.0.0.1";
		generator.Port = Cql.Port;
		generator.Database = db;
		Assert.Equal(new[] { "p", "q" }, generator.GetDataNames());

		GraphDataSet set = new GraphDataSet();
		GraphIntervalList p = generator.GetData(set, "p");
		Assert.Equal("p(MW) 1-2=1 2-3=2", p + " " + Show(p.Intervals));
		Assert.Same(p, generator.GetData(set, "p"));
		// q was created without a unit and reports "none".
		Assert.Equal("none", generator.GetData(set, "q").Units);
		Assert.Null(generator.GetData(set, "nosuch"));
		// An unknown profile and a name carrying a second statement both give null.
		Assert.Null(generator.GetData(set, "p;create profile x"));

		generator.Database = "nosuchdb";
		Assert.Null(generator.GetDataNames());

		// A server whose second row has no amount: nothing of the series is kept.
		DataSet results = new DataSet();
		DataTable rows = results.Tables.Add("Profile0");
		rows.Columns.Add("start", typeof(DateTime));
		rows.Columns.Add("stop", typeof(DateTime));
		rows.Columns.Add("amount", typeof(double));
		rows.Rows.Add(Day(1), Day(2), 1.0);
		rows.Rows.Add(Day(2), Day(3), DBNull.Value);
		results.Tables.Add("Attribute0").Columns.Add("value");
		results.Tables[1].Rows.Add("MW");
		// Port 0 lets the system choose a free port, which is read back below for the generator.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Thread answer = new Thread(() =>
		{
			using (TcpClient client = listener.AcceptTcpClient())
			{
				BinaryWriter w = new BinaryWriter(client.GetStream());
				// Reads the one request string, then writes 'R', true and two data sets as XML
				// with schema: the rows above, then an empty set.
				new BinaryReader(client.GetStream()).ReadString();
				w.Write('R');
				w.Write(true);
				foreach (DataSet d in new[] { results, new DataSet() })
				{
					StringWriter xml = new StringWriter();
					d.WriteXml(xml, XmlWriteMode.WriteSchema);
					w.Write(xml.ToString());
				}
			}
		});
		answer.Start();
		generator.Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		// The fetch returns null and leaves no list r in the set.
		Assert.Null(generator.GetData(set, "r"));
		Assert.Null(set.GetGraphIntervalListByName("r"));
		// Join waits until the server thread has finished writing before the listener stops.
		answer.Join();
		listener.Stop();
	}
}
