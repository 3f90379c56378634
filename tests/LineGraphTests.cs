/*
 * Drives a LineGraph against a freshly created database. NewGraph seeds two profiles, wires a
 * CommodityServerDataGenerator to the graph and hands back its data set; each test then adds
 * series and axes and checks the axis state, the unit grouping and the painted pixels. Non-public
 * members are reached by name through Cql: the dataSet and axes fields and the OnPaint,
 * OnMouseDown and OnKeyDown handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TelviTo.Graph;
using TelviTo.GraphData;
using Xunit;

public class LineGraphTests
{
	/// <summary>
	/// Seeds load as three daily MW values from March 1, 2003 and price as two daily USD values
	/// from March 2, under a name from Cql.NewName.
	/// </summary>
	static LineGraph NewGraph(out GraphDataSet _data)
	{
		string db = Cql.NewName("graph");
		Cql.Run("create database " + db + "; create profile load; set load.unit = \"MW\"; put 10,50,20 into load at 3/01/2003 every 1 days;"
			+ "create profile price; set price.unit = \"USD\"; put 5,1 into price at 3/02/2003 every 1 days;");
		CommodityServerDataGenerator generator = new CommodityServerDataGenerator();
		generator.DomainOrIp = "127.0.0.1";
		generator.Port = Cql.Port;
		generator.Database = db;
		LineGraph graph = new LineGraph();
		graph.Size = new Size(800, 400);
		graph.LineDataGenerator = generator;
		graph.AddXAxis();
		_data = (GraphDataSet)Cql.Get(graph, "dataSet");
		return graph;
	}

	static List<DateTimeAxisBase> Axes(LineGraph _graph)
	{
		return (List<DateTimeAxisBase>)Cql.Get(_graph, "axes");
	}

	/// <summary>
	/// Counts only pixels whose ARGB value equals the colour exactly, so blended shades are not
	/// counted.
	/// </summary>
	static int Count(Bitmap _bitmap, Color _color)
	{
		int n = 0;
		for (int x = 0; x < _bitmap.Width; x++)
			for (int y = 0; y < _bitmap.Height; y++)
				if (_bitmap.GetPixel(x, y).ToArgb() == _color.ToArgb())
					n++;
		return n;
	}

	[Fact]
	public void AddedSeriesAreDrawnInTheirColoursOnTheirUnitsScalesInTheBandOfTheirYear()
	{
		GraphDataSet data;
		LineGraph graph = NewGraph(out data);
		graph.AddSeries("load");
		graph.AddSeries("price");
		// A name with no profile adds no unit, so the unit count below stays at two.
		graph.AddSeries("nosuch");
		// This second AddXAxis appends another year axis; index 1 is the one the other test zooms,
		// while index 0 stays at 2003.
		graph.AddXAxis();
		Assert.Equal(new[] { "2003", "2003" }, Axes(graph).ConvertAll(a => a.SpanDescription).ToArray());
		Assert.Equal(2, data.UnitList.Count);

		Bitmap bitmap = new Bitmap(800, 400);
		using (Graphics g = Graphics.FromImage(bitmap))
			Cql.Call(graph, "OnPaint", new PaintEventArgs(g, new Rectangle(0, 0, 800, 400)));
		Color load = data.GetGraphIntervalListByName("load").DrawProps.Color;
		Color price = data.GetGraphIntervalListByName("price").DrawProps.Color;
		Assert.NotEqual(load, price);
		Assert.True(Count(bitmap, load) > 50);
		Assert.True(Count(bitmap, price) > 50);
	}

	[Fact]
	public void ClicksZoomABandInAndOutAndArrowKeysStepIt()
	{
		GraphDataSet data;
		LineGraph graph = NewGraph(out data);
		graph.AddSeries("load");
		graph.AddXAxis();
		DateTimeAxisBase year = Axes(graph)[1];
		year.SetScaling(800 - 10 - 70 - 10);
		// The click x is the added offset plus where noon on March 5 falls on the year scale,
		// which is sized to the same width.
		int x = 10 + 70 + (int)year.Transform(new DateTime(2003, 3, 5, 12, 0, 0), PointF.Empty);

		Cql.Call(graph, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, 250, 0));
		// A left click zooms the year axis into the week holding March 5, which starts on Sunday,
		// March 2.
		Assert.Equal("Week of March 2, 2003", Axes(graph)[1].SpanDescription);
		Cql.Call(graph, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, 250, 0));
		// The same x, read on the week scale, lands on March 3, so the second click zooms to that
		// day.
		Assert.Equal(new DateTime(2003, 3, 3), Axes(graph)[1].Start);
		Cql.Call(graph, "OnKeyDown", new KeyEventArgs(Keys.Right));
		Assert.Equal(new DateTime(2003, 3, 4), Axes(graph)[1].Start);
		Cql.Call(graph, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, x, 250, 0));
		// A right click returns to the week it came from, not to the week holding March 4.
		Assert.Equal("Week of March 2, 2003", Axes(graph)[1].SpanDescription);
		Cql.Call(graph, "OnKeyDown", new KeyEventArgs(Keys.Left));
		// Left steps the week back seven days, from March 2 to February 23.
		Assert.Equal(new DateTime(2003, 2, 23), Axes(graph)[1].Start);
		Assert.Equal("2003", Axes(graph)[0].SpanDescription);
	}
}
