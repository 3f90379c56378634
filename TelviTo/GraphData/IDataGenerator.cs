namespace TelviTo.GraphData
{
	/// <summary>
	/// Where the series of a graph come from.
	/// </summary>
	public interface IDataGenerator
	{
		string[] GetDataNames();
		GraphIntervalList GetData( GraphDataSet _data, string _name );
	}

	public enum MarkerShape
	{
		Null,
		Square,
		Round,
		Triangle
	}
}
