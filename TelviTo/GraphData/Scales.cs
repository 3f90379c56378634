using System;

namespace TelviTo.GraphData
{
	/// <summary>
	/// Maps amounts from min..max linearly onto 0..width pixels.
	/// </summary>
	public class AmountScale
	{
		double min;
		double max;
		float width;

		public void SetScaling( double _min, double _max, float _width )
		{
			min = _min;
			max = _max;
			width = _width;
		}

		public float AmountToPixel( double _amount )
		{
			return max > min ? (float)( ( _amount - min ) / ( max - min ) * width ) : 0;
		}
	}

	/// <summary>
	/// Maps dates from start..stop linearly onto 0..width pixels, and back.
	/// </summary>
	public class DateScale
	{
		DateTime start;
		DateTime stop;
		float width;

		public void SetScaling( DateTime _start, DateTime _stop, float _width )
		{
			start = _start;
			stop = _stop;
			width = _width;
		}

		public float DateToPixel( DateTime _date )
		{
			return (float)( (double)( _date - start ).Ticks / ( stop - start ).Ticks * width );
		}

		public DateTime PixelToDate( int _pixel )
		{
			return start.AddTicks( (long)( ( stop - start ).Ticks * (double)_pixel / width ) );
		}
	}
}
