using System.Drawing;

namespace TelviTo.GraphData
{
	/// <summary>
	/// Summary description for DrawProps.
	/// </summary>
	public class DrawProps
	{
		public Color Color;
		public int Width;
		public MarkerShape MarkerShape;
		
		public DrawProps()
		{
		}
	}
	/// <summary>
	/// This class serves as a wrapper between the MarkerShape enum and its 'friendly' string
	/// It has two static functions that convert from one to the other.
	/// </summary>
	public class MarkerShapeWrapper
	{
		// declare arrays to support enum member return for array selection (hack?)
		// 1 to many (if many to one, then we'd need an additional hash table to support lookup)
		static private string[] strs = {"Square", "Round", "Triangle"};
		/// <summary>
		/// Must stay index-aligned with strs; the lookup returns shapes at the position where the
		/// string matched.
		/// </summary>
		static private MarkerShape[] shapes = {MarkerShape.Square, MarkerShape.Round, MarkerShape.Triangle};

		/// <summary>
		/// maps strings to ids... 
		/// </summary>
		/// <param name="_str">string to find its id enum</param>
		/// <returns>the member, Null if not found</returns>
		static private MarkerShape StringToId(string _str)
		{
			// Matching is exact and case-sensitive; any other string gives MarkerShape.Null.
			int c = 0;
			foreach(string str in strs)
			{
				//find it!
				if (str == _str) {
					return shapes[c];
				}
				c++;
			}
			//error, no option exists
			return MarkerShape.Null;
		}
		/// <summary>
		/// maps id enums to strings
		/// </summary>
		/// <param name="_shape">shape to return string for</param>
		/// <returns>the string that maps the MarkerShape supplied in id</returns>
		static private string IdToString(MarkerShape _shape)
		{
			//simple!
			return _shape.ToString();
		}
	}
}
