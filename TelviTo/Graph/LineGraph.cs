/*
 * Draws time series as stacked bands, one per time axis, each band plotting every loaded series
 * over that axis's span, with one amount scale per unit to its left. Series enter the shared data
 * set through LineDataGenerator, and navigation swaps each axis for the object that GoToDate,
 * Down, Up, Left or Right returns. Paint and mouse handling both derive band geometry from the
 * client size, the axis count and the unit count. currentAxis, set by a click, picks the band that
 * the arrow keys move and that gets a bold title.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TelviTo.Collections;
using TelviTo.GraphData;

namespace TelviTo.Graph
{
	/// <summary>
	/// A line graph of time series. Each time axis is a band of the control, stacked top to bottom,
	/// and every band draws all series over its own axis's span. A left click zooms a band in, a
	/// right click zooms it out, and the Left and Right keys step the band clicked last.
	/// </summary>
	public class LineGraph : UserControl
	{
		const int ScaleWidth = 70;
		const int Gap = 10;
		const int TitleHeight = 20;
		const int AxisHeight = 30;

		public IDataGenerator LineDataGenerator;

		GraphDataSet dataSet = new GraphDataSet();
		List<DateTimeAxisBase> axes = new List<DateTimeAxisBase>();
		/// <summary>
		/// Stays -1 until the first click on a band, which keeps keys inert until then.
		/// </summary>
		int currentAxis = -1;

		public LineGraph()
		{
			SetStyle( ControlStyles.Selectable | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint
				| ControlStyles.OptimizedDoubleBuffer, true );
			BackColor = Color.White;
		}

		GraphRange DataRange()
		{
			GraphRange range = new GraphRange();
			foreach ( string unit in dataSet.UnitList )
				range.Fold( dataSet.GetGraphIntervalListsByUnit( unit ).GraphRange );
			return range;
		}

		/// <summary>
		/// The first date of the data loaded so far, today when there is none.
		/// </summary>
		DateTime FirstDate()
		{
			GraphRange range = DataRange();
			return range.First <= range.Last ? range.First : DateTime.Today;
		}

		public void AddXAxis()
		{
			axes.Add( new YearAxis( FirstDate() ) );
			Invalidate();
		}

		/// <summary>
		/// Loads a series; when it brings the first data, every axis goes to its first date.
		/// </summary>
		public void AddSeries( string _name )
		{
			// Measured before GetData is called, since GetData is handed the data set it loads
			// into.
			GraphRange before = DataRange();
			bool hadData = before.First <= before.Last;
			if ( LineDataGenerator.GetData( dataSet, _name ) != null && !hadData )
			{
				for ( int i = 0; i < axes.Count; i++ )
					axes[i] = axes[i].GoToDate( FirstDate() );
			}
			Invalidate();
		}

		int BandHeight
		{
			// Both Max calls guard against zero axes or a tiny control; 600 pixels over 3 axes
			// gives 200 per band.
			get { return Math.Max( 1, ClientSize.Height / Math.Max( 1, axes.Count ) ); }
		}

		int AxisLeft
		{
			// One ScaleWidth per unit plus a gap: 2 units put the plot at x = 10 + 140 = 150.
			get { return Gap + ScaleWidth * dataSet.UnitList.Count; }
		}

		float AxisWidth
		{
			get { return Math.Max( 1, ClientSize.Width - AxisLeft - Gap ); }
		}

		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint( e );
			for ( int i = 0; i < axes.Count; i++ )
				DrawBand( e.Graphics, axes[i], i * BandHeight, i == currentAxis );
		}

		void DrawBand( Graphics _g, DateTimeAxisBase _axis, int _top, bool _current )
		{
			// The origin is the plot's bottom-left; AxisHeight is kept below it for axis labels
			// and TitleHeight above the plot, so a 200-pixel band gets a 150-pixel plot.
			PointF origin = new PointF( AxisLeft, _top + BandHeight - AxisHeight );
			float plotHeight = origin.Y - _top - TitleHeight;
			SizeF size = new SizeF( AxisWidth, plotHeight );

			using ( Font title = new Font( Font, _current ? FontStyle.Bold : FontStyle.Regular ) )
				_g.DrawString( _axis.SpanDescription, title, Brushes.Black, AxisLeft, _top + 2 );
			// Scaling must be set before ticks are asked for or the axis drawn.
			_axis.SetScaling( AxisWidth );
			foreach ( double x in _axis.GetTickCoordinates( origin, size ) )
				_g.DrawLine( Pens.LightGray, (float)x, origin.Y, (float)x, origin.Y - plotHeight );
			_axis.Draw( _g, Pens.Black, Pens.Gray, Font, Brushes.Black, origin, size );

			GraphDataSet view = dataSet.Copy( _axis.Start, _axis.Stop );
			float legendY = _top + 2;
			int slot = 0;
			foreach ( string unit in dataSet.UnitList )
			{
				GraphIntervalLists lists = view.GetGraphIntervalListsByUnit( unit );
				GraphRange range = lists.GraphRange;
				// Slot 0 sits next to the plot and each later unit one ScaleWidth further left;
				// with 2 units the scales fall at x = 140 and 70. The slot advances even for a
				// unit skipped below, so each unit's scale keeps its place in every band.
				float scaleX = AxisLeft - Gap - ScaleWidth * slot++;
				if ( range.Min > range.Max )
					continue;
				AmountScale scale = new AmountScale();
				scale.SetScaling( range.Min, range.Max, plotHeight );
				_g.DrawLine( Pens.Black, scaleX, origin.Y, scaleX, origin.Y - plotHeight );
				_g.DrawString( unit + "\n" + range.Max.ToString( "G5" ), Font, Brushes.Black, scaleX - ScaleWidth + 4, origin.Y - plotHeight );
				_g.DrawString( range.Min.ToString( "G5" ), Font, Brushes.Black, scaleX - ScaleWidth + 4, origin.Y - Font.Height );

				foreach ( GraphIntervalList list in lists )
				{
					List<PointF> points = new List<PointF>();
					foreach ( Interval i in list.Intervals )
					{
						// Each interval is plotted at its midpoint in time.
						DateTime middle = i.TimeRange.Start.AddTicks( ( i.TimeRange.Stop - i.TimeRange.Start ).Ticks / 2 );
						// Screen y grows downward, so the scaled amount is taken off the origin.
						points.Add( new PointF( _axis.Transform( middle, origin ), origin.Y - scale.AmountToPixel( i.Amount ) ) );
					}
					DrawSeries( _g, list.DrawProps, points.ToArray() );
					using ( Brush brush = new SolidBrush( list.DrawProps.Color ) )
						_g.DrawString( list.ToString(), Font, brush, ClientSize.Width - Gap - _g.MeasureString( list.ToString(), Font ).Width, legendY );
					legendY += Font.Height;
				}
			}
		}

		static void DrawSeries( Graphics _g, DrawProps _props, PointF[] _points )
		{
			using ( Pen pen = new Pen( _props.Color, _props.Width ) )
			using ( Brush brush = new SolidBrush( _props.Color ) )
			{
				// DrawLines needs at least two points; a lone point shows only as a marker.
				if ( _points.Length > 1 )
					_g.DrawLines( pen, _points );
				foreach ( PointF p in _points )
				{
					RectangleF r = new RectangleF( p.X - 3, p.Y - 3, 6, 6 );
					// MarkerShape.Null matches no case, so it draws no marker.
					switch ( _props.MarkerShape )
					{
						case MarkerShape.Square:
							_g.FillRectangle( brush, r );
							break;
						case MarkerShape.Round:
							_g.FillEllipse( brush, r );
							break;
						case MarkerShape.Triangle:
							_g.FillPolygon( brush, new PointF[] { new PointF( p.X, r.Top ), new PointF( r.Right, r.Bottom ), new PointF( r.Left, r.Bottom ) } );
							break;
					}
				}
			}
		}

		protected override void OnMouseDown( MouseEventArgs e )
		{
			base.OnMouseDown( e );
			// Focus is taken so the arrow keys reach OnKeyDown.
			Focus();
			// Clicks in the leftover pixels below the last band give an index past the end and are
			// ignored.
			int band = e.Y / BandHeight;
			if ( band >= axes.Count )
				return;
			currentAxis = band;
			DateTimeAxisBase axis = axes[band];
			// The scaling is refreshed so Down maps the click, made relative to the plot's left
			// edge, to a date at the current width.
			axis.SetScaling( AxisWidth );
			if ( e.Button == MouseButtons.Left )
				axes[band] = axis.Down( e.X - AxisLeft );
			else if ( e.Button == MouseButtons.Right && axis.Up() != null )
				axes[band] = axis.Up();
			Invalidate();
		}

		protected override bool IsInputKey( Keys keyData )
		{
			// Without this the arrow keys would go to focus navigation instead of OnKeyDown.
			return keyData == Keys.Left || keyData == Keys.Right || base.IsInputKey( keyData );
		}

		protected override void OnKeyDown( KeyEventArgs e )
		{
			base.OnKeyDown( e );
			if ( currentAxis < 0 )
				return;
			DateTimeAxisBase next = null;
			if ( e.KeyCode == Keys.Left )
				next = axes[currentAxis].Left();
			else if ( e.KeyCode == Keys.Right )
				next = axes[currentAxis].Right();
			if ( next != null )
			{
				axes[currentAxis] = next;
				Invalidate();
			}
		}
	}
}
