using System;
using System.Data;

using TelviTo.Collections;

namespace TelviTo.GraphData
{
	/// <summary>
	/// Summary description for CommodityServerDataGenerator.
	/// </summary>
	public class CommodityServerDataGenerator : IDataGenerator
	{
		/// <summary>
		/// Connection settings; set all of them before calling GetDataNames or GetData, since every
		/// query builds a fresh command from them.
		/// </summary>
		public string DomainOrIp;
		public int Port;
		public string Database;
		/// <summary>
		/// UserName and Password are the login that MakeCommand passes to the server.
		/// </summary>
		public string UserName = "anonymous";	//default user == "anonymous"
		public string Password = "nopassword";	//default password == "nopassword"

		/// <summary>
		/// Constructor
		/// </summary>
		public CommodityServerDataGenerator()
		{
		}
		/// <summary>
		/// Builds the a command object with server, database info
		/// </summary>
		/// <returns></returns>
		private CQLClient.Command MakeCommand()
		{
			// A new server and command is built per query, so no connection state is shared
			// between calls.
			CQLClient.Server serv = new CQLClient.Server( 
				this.DomainOrIp,  //domain or IP address of CommodityServer
				this.Port,		//port address
				this.UserName,		//username
				this.Password);		//password
			CQLClient.Command cmd = new CQLClient.Command( serv );
			// Every command starts by opening Database; later statements run against it, so this
			// must stay the first statement added.
			cmd.AddStatement( "open database " + Database + ";\n" );
			return cmd;
		}
		/// <summary>
		/// Returns a list of names of data channels available on the server.
		/// </summary>
		/// <returns></returns>
		public string[] GetDataNames()
		{
			// Stays null on any failure or unrecognised result, so callers must handle a null
			// array.
			string[] names = null;
			try
			{
				CQLClient.Command cmd = MakeCommand();
				cmd.AddStatement("select profile summaries name where all;\n");

				if (cmd.Run())
				{
					// The row count of table 0 sizes the array; a name is taken from each row's
					// first column.
					int nRows = cmd.Results.Tables[0].Rows.Count;
					// check for a data table special case hack
					// Commodity server does not note the format of the table
					// so we infer based on the table name
					// tables from the server are named <TableKind><N>
					// TableKind is one of { Profiles, Profile, Attribute }
					// N is in [0,1,...]
					if (nRows > 0 && cmd.Results.Tables[0].TableName == "Profiles0")
					{
						//do it
						names = new string[nRows];
						int count = 0;
						foreach ( DataRow row in cmd.Results.Tables[0].Rows )
						{
							names[count] = row[0].ToString();
							++count;
						}
					}
					//else, it's not a supported format
				}
			}
			catch (System.Exception)
			{
				//return null
			}
			return names;
		}
		/// <summary>
		/// Returns an IntervalList that has been filled in with data.
		/// Range endpoints are not considered part of the range, so it's all open at both ends.
		/// Don't do anything with the GraphDataSet after you call this; it might be replaced by the caller.
		/// </summary>
		/// <param name="_data">Graph dataset</param>
		/// <param name="_name">Name of data attribute to get</param>
		/// <returns></returns>
		public GraphIntervalList GetData( GraphDataSet _data, string _name )
		{
			GraphIntervalList graphIntervalList = _data.GetGraphIntervalListByName(_name);
			char[] delimiters = {'+','-','*','/',' ','(',')'};
			char[] terminators = {';','\n','\r'};
			// An already loaded list is returned as is, and names holding a statement terminator
			// are never sent, since they could end the query and start another.
			if (graphIntervalList == null && _name.IndexOfAny(terminators) == -1)
			{
				try
				{
					// make connection
					CQLClient.Command cmd = MakeCommand();

					// A name with no operator or space is a stored profile with a unit attribute;
					// anything else is treated as a computed expression, which has no unit.
					if (_name.IndexOfAny(delimiters) == -1)
					{
						//add select query
						cmd.AddStatement("select profile "+ _name +";\n");
						//add statemnt to return its units
						cmd.AddStatement("select attribute "+ _name +".unit;\n");
						// get the schema and data
						if (cmd.Run())
						{
							// check for a data table special case hack
							// Commodity server does not note the format of the table
							// so we infer based on the table name
							// tables from the server are named <TableKind><N>
							// TableKind is one of { Profiles, Profile, Attribute }
							// N is in [0,1,...]
							if (cmd.Results.Tables.Count >= 2 && cmd.Results.Tables[0].TableName == "Profile0"
								&& cmd.Results.Tables[1].TableName == "Attribute0")
							{
								//get the units
								string units = cmd.Results.Tables[1].Rows[0]["value"].ToString();
								// An empty unit is mapped to "none" so every list groups under a
								// non-empty unit key.
								if ( units == null || units == "")
								{
									units = "none";
								}
								//build graphIntervalList
								DataTable table = cmd.Results.Tables[0];
								// The list is registered in _data before any rows are read; if a
								// row then fails to convert, the catch below takes it out again.
								graphIntervalList = _data.CreateGraphIntervalList(_name, units);
								foreach (DataRow row in table.Rows)
								{
									//build the timeRanges
									DateTime start = Convert.ToDateTime(row["start"]);
									DateTime stop = Convert.ToDateTime(row["stop"]);

									// get the amount
									double amount = Convert.ToDouble(row["amount"]);
									//add data to the intervallist
									graphIntervalList.Intervals.Update( 
										new Interval( start,stop, amount ) );
								}
							}
						}
					}
					else
					{
						//add select query for the computed profile
						cmd.AddStatement("select profile "+ _name +";\n");
						if (cmd.Run())
						{
							if (cmd.Results.Tables.Count >= 1 && cmd.Results.Tables[0].TableName == "Profile0")
							{
								//computed profiles have no units
								string units = "none";
								//build graphIntervalList
								DataTable table = cmd.Results.Tables[0];
								graphIntervalList = _data.CreateGraphIntervalList(_name, units);
								foreach (DataRow row in table.Rows)
								{
									//build the timeRanges
									DateTime start = Convert.ToDateTime(row["start"]);
									DateTime stop = Convert.ToDateTime(row["stop"]);

									// get the amount
									double amount = Convert.ToDouble(row["amount"]);
									//add data to the intervallist
									graphIntervalList.Intervals.Update( 
										new Interval( start,stop, amount ) );
								}
							}
						}
					}
				}
				catch (System.Exception)
				{
					// A list created above and only partly filled is dropped, and null returned.
					if (graphIntervalList != null)
					{
						_data.DestroyIntervalList(_name);
						graphIntervalList = null;
					}
				}
			}
			// Null when the name was rejected, the query failed, the result tables had an
			// unexpected layout or a row failed to convert.
			return graphIntervalList;
		}
	}
}
