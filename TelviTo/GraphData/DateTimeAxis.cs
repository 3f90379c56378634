using System;
using System.Drawing;

namespace TelviTo.GraphData
{
	/// <summary>
	/// Summary description for DateTimeAxis.
	/// </summary>
	public class DateTimeAxisBase
	{
		public int TickHeight;
		protected string[] majorLabels;

		protected AmountScale amountScale;
		protected DateScale dateScale;

		protected System.DateTime start;
		protected System.DateTime stop;

		protected string spanDescription;

		protected int	 minorScaleCount;
		protected TimeSpan minorScaleShift;

		protected DateTimeAxisBase parent = null;

		public DateTimeAxisBase( DateTimeAxisBase _parent, DateTime _start )
		{
			parent = _parent;
			amountScale = new AmountScale();
			dateScale = new DateScale();
			start = _start;
			TickHeight = 7;
		}

		/// <summary>
		/// Sums each label's measured size with one extra "W" of padding, so the width grows with
		/// label count; the height is summed too, which overstates it.
		/// </summary>
		public SizeF GetMinimumSize( Graphics _g, Font _f )
		{
			SizeF s = new SizeF(0,0);
			foreach ( string l in majorLabels )
			{
				string x = l + "W";

				s += _g.MeasureString( x, _f );
			}
	
			return s;
		}

		public string SpanDescription
		{
			get { return spanDescription; }
		}

		public DateTime	Start
		{
			get { return start; }
		}

		public DateTime	Stop
		{
			get { return stop; }
		}

		/// <summary>
		/// Maps stop minus start, and label indices 0 to Length-1, onto the same pixel width; call
		/// after labels, start and stop are set and before drawing.
		/// </summary>
		public void SetScaling( float _width )
		{
			dateScale.SetScaling( start, stop, _width );
			amountScale.SetScaling( 0, majorLabels.Length-1, _width );
		}

		public virtual DateTimeAxisBase Up()
			{ return parent; }

		public virtual DateTimeAxisBase Down(int _pixel)
		{ return this; }

		public virtual DateTimeAxisBase Right()
			{ return null; }

		public virtual DateTimeAxisBase Left()
			{ return null; }

		public virtual DateTimeAxisBase GoToDate( System.DateTime _date )
			{ return null; }

		/// <summary>
		/// get the coordinates of the ticks, which are between the labels
		/// </summary>
		/// <param name="_axisOrigin"></param>
		/// <param name="_axisSize"></param>
		/// <returns></returns>
		public double[] GetTickCoordinates( PointF _axisOrigin, SizeF _axisSize )
		{
			// Tick positions sit at label indices, e.g. 5 labels over 400 pixels gives ticks at 0,
			// 100, 200, 300, 400 plus the origin.
			double[] coordinates = new double[majorLabels.Length];

			int c = 0;

			foreach ( string l in majorLabels )
			{
				coordinates[c] = _axisOrigin.X + amountScale.AmountToPixel(c);

				c++;
			}

			return coordinates;
		}

		/// <summary>
		/// draw the axis
		/// </summary>
		/// <param name="_g"></param>
		/// <param name="_majorPen"></param>
		/// <param name="_minorPen"></param>
		/// <param name="_axisTextFont"></param>
		/// <param name="_axisTextBrush"></param>
		/// <param name="_axisOrigin"></param>
		/// <param name="_axisSize"></param>
		/// <returns>size of axis with labels</returns>
		public SizeF Draw( Graphics _g, Pen _majorPen, Pen _minorPen, Font _axisTextFont, Brush _axisTextBrush,
			PointF _axisOrigin, SizeF _axisSize )
		{
			SizeF axisWithLabels = new SizeF(0,0);

			// The baseline runs from the origin to the last label's pixel position.
			PointF from = new System.Drawing.PointF( amountScale.AmountToPixel( majorLabels.Length-1 ) + _axisOrigin.X, _axisOrigin.Y );
			
			PointF to = new System.Drawing.PointF(0,0);

			int c = 0;
			
			// draw the baseline axis
			_g.DrawLine( _majorPen, _axisOrigin, from);

			from.Y = _axisOrigin.Y;

			SizeF size;

			float shift = 0;	//position of control tick mark

			//calculate first control tick mark, shift by time
			if (minorScaleShift.TotalMilliseconds > 0)
			{
				//determine where the control tick starts
				shift = dateScale.DateToPixel(start + minorScaleShift);
			}

			to.Y = _axisOrigin.Y + TickHeight/2;
			// Spreads minorScaleCount ticks across the label index range, e.g. 5 labels and 8
			// minor ticks gives a step of 0.5 index; a zero count would make this infinite, but
			// the loop then draws nothing.
			float divisor = (float)( majorLabels.Length-1) / minorScaleCount;
			for (c = 0; c < minorScaleCount; c++)
			{
				//calculate position of tick
				//c * divisor == i
				float pos = _axisOrigin.X + amountScale.AmountToPixel(c*divisor) - shift -
					(_minorPen.Width/2f) + 1; //adjust pen position
			
				from.X = pos;
				to.X = pos;

				//draw the tick
				_g.DrawLine( _minorPen, from, to );
			}

			c = 0;

			to.Y = _axisOrigin.Y + TickHeight;
			
			foreach ( string l in majorLabels )
			{
				//set control line in the middle of label!
				float pos = _axisOrigin.X + amountScale.AmountToPixel(c) - 
					(_majorPen.Width/2f) + 1; //adjust pen position
			
				from.X = pos;
				to.X = pos;

				_g.DrawLine( _majorPen, from, to );

				// draw the label
				size = _g.MeasureString( l, _axisTextFont );

				// Shifts the text left by half its width so each label is centred under its major
				// tick.
				to.X -= size.Width / 2f;

				_g.DrawString( l, _axisTextFont, _axisTextBrush, to );

				c++;

				if ( size.Height + TickHeight > axisWithLabels.Height )
				{
					axisWithLabels.Height = size.Height + TickHeight;
				}
			
				// Width ends at the right edge of the last label drawn, while height keeps the
				// tallest label plus the tick.
				axisWithLabels.Width = to.X + size.Width;
			}

			return axisWithLabels;
		}

		public float Transform( DateTime _value, PointF _axisOrigin )
		{
			return dateScale.DateToPixel( _value ) + _axisOrigin.X;
		}
	}

	public partial class DayAxis : DateTimeAxisBase
	{
		private string[] pvtLabels;

		/// <summary>
		/// Days are the finest level, so zooming in stays on this axis.
		/// </summary>
		public override DateTimeAxisBase Down(int _pixel)
		{ return this; }

		public override DateTimeAxisBase Right()
			{ return new DayAxis( parent, start.AddDays(1) ); }

		public override DateTimeAxisBase Left()
			{ return new DayAxis( parent, start.AddDays(-1) ); }

		public override DateTimeAxisBase GoToDate( System.DateTime _date )
			{ return new DayAxis( parent, _date ); }
	}

	public partial class WeekAxis : DateTimeAxisBase
	{
		private string[]	pvtLabels;

		public override DateTimeAxisBase Down(int _pixel)
		{
			DateTime dt = dateScale.PixelToDate(_pixel);

			return new DayAxis( this, dt );
		}

		/// <summary>
		/// Steps to three days past the current edges, which the constructor snaps back to a Sunday,
		/// so the next view starts where this one stops and the previous one stops where it starts.
		/// </summary>
		public override DateTimeAxisBase Right()
			{ return new WeekAxis( parent, stop.AddDays(3) ); }

		public override DateTimeAxisBase Left()
			{ return new WeekAxis( parent, start.AddDays(-3) ); }

		public override DateTimeAxisBase GoToDate( System.DateTime _date )
			{ return new WeekAxis( parent, _date ); }
	}

	public partial class YearAxis : DateTimeAxisBase
	{
		private string[] pvtLabels;

		public override DateTimeAxisBase Down(int _pixel)
		{
			DateTime dt = dateScale.PixelToDate(_pixel);

			return new WeekAxis( this, dt );
		}

		/// <summary>
		/// Year axes have no parent; they are the top of the zoom chain, so Up returns null from
		/// here.
		/// </summary>
		public override DateTimeAxisBase Right()
			{ return new YearAxis( stop.AddDays(180) ); }

		public override DateTimeAxisBase Left()
			{ return new YearAxis( start.AddDays(-180 ) ); }

		public override DateTimeAxisBase GoToDate( System.DateTime _date )
			{ return new YearAxis( _date ); }
	}
}
