/*
 * Reads rows from an OLE DB source with a query or stored procedure, turns each row into text
 * statements, and sends them in batches through a CQLClient Command to the server named by -dest.
 * DoImport checks the arguments and fills the connection fields through ParseDest. It then opens
 * the source and hands the reader to one of three importers, picked by the mode flag. Each
 * importer starts its command with "open database" and "TZ=" statements and runs it after every
 * 1001 rows and once at the end. It adds those two statements again after each batch and prints
 * the server's error tables when a run fails.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Text;
using CQLClient;


namespace cqlimport
{
    class ImportApplication : CommandProgressHandler
    {
        /// <summary>
        /// Defaults used for any key that the -dest string leaves out.
        /// </summary>
        public string server = "localhost";
        public string database = "tutorial";
        public string username = "mylogin";
        public string password = "pass";
        public string timezone = "Eastern";
		public int port = 2000;
		
		[STAThread]
		static void Main(string[] args)
		{
			ImportApplication app=new ImportApplication();
			app.DoImport(args);
		}

		
		/// <summary>
		/// Splits "key:value" pairs on ';' and then ':', so "server:db1;port:2001" sets server to
		/// "db1" and port to 2001 and leaves the rest at their defaults; keys are case-sensitive
		/// and unknown or empty items are ignored.
		/// </summary>
		public void ParseDest(string _args)
		{
			string[] args=_args.Split(';');
			foreach (string arg in args)
			{
				// Only kv[1] is read after a key matches, so a known key with no colon throws
				// IndexOutOfRangeException; DoImport catches this and the usage text is printed.
				string[] kv=arg.Split(':');
				if (kv[0]=="server")
				{
					// Text after a second colon is dropped, so "pwd:a:b" gives the password "a".
					server=kv[1];
				}
				else if (kv[0]=="database")
				{
					database=kv[1];
				}
				else if (kv[0]=="uid")
				{
					username=kv[1];
				}
				else if (kv[0]=="pwd")
				{
					password=kv[1];
				}
				else if (kv[0]=="port")
				{
					// A non-numeric port throws FormatException, which DoImport also turns into
					// the usage text.
					port=int.Parse(kv[1]);
				}
                else if (kv[0] == "timezone")
                {
                    timezone = kv[1];
                }
            }

		}
		public void DoImport(string[] args)
		{
			// IndexOf gives -1 for a missing flag; a found flag's value is the argument right
			// after it.
			int dest = Array.IndexOf(args, "-dest");
			int source=Array.IndexOf(args,"-source");			
			int query=Array.IndexOf(args,"-query");
			int hourly=Array.IndexOf(args,"-hourly");	
			int daily=Array.IndexOf(args,"-daily");	
			int variable=Array.IndexOf(args,"-variable");	
			int attributes=Array.IndexOf(args,"-attributes");	

			// Only one mode flag may be given, wherever it stands, the first place included.
			if (hourly>=0)
			{
				if (daily>=0 || variable>=0 || attributes>=0)
				{
					ErrorBadParameters();
					return;
				}
			}
			if (daily>=0)
			{
				if (hourly>=0 || variable>=0 || attributes>=0)
				{
					ErrorBadParameters();
					return;
				}
			}
			if (variable>=0)
			{
				if (hourly>=0 || daily>=0 || attributes>=0)
				{
					ErrorBadParameters();
					return;
				}
			}
			if (attributes>=0)
			{
				if (hourly>=0 || daily>=0 || variable>=0)
				{
					ErrorBadParameters();
					return;
				}
			}
			// No mode flag at all is rejected as well, so exactly one of the four must be present.
			if (attributes < 0 && hourly < 0 && daily < 0 && variable < 0)
			{
				ErrorBadParameters();
				return;
			}


			if (dest<0 || source<0 || query<0 || dest==source)
			{
				ErrorBadParameters();
				return;
			}

			// Moves each index from the flag to its value; for a flag that ends the argument list,
			// the new index equals args.Length and the read below throws.
			source++;
			dest++;
			query++;
								
			string sourceconn;
            string destconnect;
			string sourcequery;
			try
			{
				// A value is taken as-is even if it is another flag, so "-source -query ..." uses
				// "-query" as the connection string.
				sourceconn=args[source];
				destconnect = args[dest];
				sourcequery=args[query];
				ParseDest(destconnect);
			}
			catch (Exception)
			{
				ErrorBadParameters();
				return;
			}

			
			OleDbConnection cn=new OleDbConnection(sourceconn);
		
			// Open sits outside the try, so a failed connection throws straight out of DoImport
			// without the usage text.
			cn.Open();
			
			OleDbCommand cmd=cn.CreateCommand();
			cmd.CommandText=sourcequery;
			// The statement runs as text only if its lowercase form contains "select" followed by
			// a space; "EXEC myproc" or "myproc" runs as a stored procedure.
			string q=sourcequery.ToLower();
			if (q.IndexOf("select ")>-1)
				cmd.CommandType=System.Data.CommandType.Text;
			else
				cmd.CommandType=System.Data.CommandType.StoredProcedure;
			
			
			try
			{
				OleDbDataReader rd=cmd.ExecuteReader();
				if (hourly>=0)
					ImportProfileSetFixed(rd,"1 hours");
				else if (daily>=0)
					ImportProfileSetFixed(rd,"1 days");
				else if (variable>=0)
					ImportProfileSetVariable(rd);
				else if (attributes >= 0)
					ImportAttributeSet(rd);
			}
			catch (Exception)
			{
				// Closes the source connection before passing the exception on.
				cn.Close();			
				throw;
			}
	
		}

        public void ErrorBadParameters()
        {
            System.Console.WriteLine("cqlimport -attributes|-variable|-hourly|-daily -dest destconnect -source oldebconnect -query \"statement\"");
            System.Console.WriteLine("-dest = server:server;port:portnumber;database:database;uid:username;pwd:password;timezone:Eastern|Central|Mountain|Pacific|GMT");
            System.Console.WriteLine("-source = oledb connect string");
            System.Console.WriteLine("-query = oledb query select statement or stored procedure call");
        }



		/// <summary>
		/// Called by the Command through SetProgressHandler; prints only multiples of ten, so 30
		/// prints "30%  " and 35 prints nothing.
		/// </summary>
		public void OnProgress(int _progress)
		{
			if (_progress%10==0)
			{
				System.Console.Write(_progress+"%  ");
			}
		}

		/// <summary>
		/// For each error table, prints a tab-separated header line and then one line for each row.
		/// </summary>
		private void DumpDataSet(DataSet ds)
		{
			foreach (DataTable table in ds.Tables)
			{
				foreach (DataColumn column in table.Columns)
				{
					System.Console.Write(column.ColumnName + "\t");
				}
				System.Console.WriteLine();
				foreach (DataRow row in table.Rows)
				{
					foreach (object col in row.ItemArray)
					{
						System.Console.Write(col + "\t");
					}
					System.Console.WriteLine();
				}
			}
		}
		   
		/// <summary>
		/// Expects rows of (name, time, value) and writes each value over a span of _interval
		/// starting at that time, e.g. "set temp[ T to T + 1 hours] = 12.5;".
		/// </summary>
		private bool ImportProfileSetFixed(OleDbDataReader _reader,string _interval)
		{			
			


			Server s=new Server(server,port,username,password);	
			int statement_count=0;
			Command cmd=new Command(s);
            cmd.AddStatement("open database " + database + ";");
            cmd.AddStatement("TZ=" + timezone + ";");
			cmd.SetProgressHandler(this);
			// Tracks names that have already had "test profile" sent, so each name gets it once
			// per import, even across batches.
			Hashtable tables=new Hashtable();

			while (_reader.Read())
			{
				// Rows whose column count or types differ are skipped but still counted toward the
				// batch limit.
				if (_reader.FieldCount==3
					&& _reader.GetFieldType(0)==typeof(String)
					&& _reader.GetFieldType(1)==typeof(DateTime)
					&& (_reader.GetFieldType(2)==typeof(Double) || _reader.GetFieldType(2)==typeof(Decimal)))
				{
					if (!_reader.IsDBNull(0) && !_reader.IsDBNull(1) && !_reader.IsDBNull(2))
					{				
						string name=_reader.GetString(0);
						if (!tables.Contains(name))
						{
							tables.Add(name,1);
							cmd.AddStatement("test profile "+name+";");
						}
						string sets;
						if (_reader.GetFieldType(2)==typeof(Double))
						{
							// The "M/d/yyyy H:m" format drops leading zeros, so 09:05 becomes
							// "9:5".
							sets="set "+name+"[ "
								+_reader.GetDateTime(1).ToString("M/d/yyyy H:m", CultureInfo.InvariantCulture)
								+" to "
								+_reader.GetDateTime(1).ToString("M/d/yyyy H:m", CultureInfo.InvariantCulture)
								+" + "
								+_interval
								+"] = "
								+_reader.GetDouble(2).ToString(CultureInfo.InvariantCulture)
								+";";
						}
						else
						{
							sets="set "+name+"[ "
								+_reader.GetDateTime(1).ToString("M/d/yyyy H:m", CultureInfo.InvariantCulture)
								+" to "
								+_reader.GetDateTime(1).ToString("M/d/yyyy H:m", CultureInfo.InvariantCulture)
								+" + "
								+_interval
								+"] = "
								+_reader.GetDecimal(2).ToString(CultureInfo.InvariantCulture)
								+";";
						}

						cmd.AddStatement(sets);
					}
				}

				// Counts rows read, not statements, so a batch runs on the 1001st row.
				statement_count++;
				if (statement_count>1000)
				{
					if (!cmd.Run())
					{
						DumpDataSet(cmd.Errors);
						// Earlier batches have already run, so a failure leaves part of the data
						// written.
						return false;
					}
                    cmd.AddStatement("open database " + database + ";");
                    cmd.AddStatement("TZ=" + timezone + ";");
					statement_count=0;
				}
			}
			// Sends the remaining statements; with no rows, only the header statements run.
			if (!cmd.Run())
			{
				DumpDataSet(cmd.Errors);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Works like the fixed-interval import, but each row carries its own start and end times
		/// in columns 1 and 2, with the value in column 3.
		/// </summary>
		private bool ImportProfileSetVariable(OleDbDataReader _reader)
		{			
			

			Server s=new Server(server,port,username,password);	
			int statement_count=0;
			Command cmd=new Command(s);
            cmd.AddStatement("open database " + database + ";");
            cmd.AddStatement("TZ=" + timezone + ";");
			cmd.SetProgressHandler(this);
			Hashtable tables=new Hashtable();

			while (_reader.Read())
			{
				if (_reader.FieldCount==4
					&& _reader.GetFieldType(0)==typeof(String)
					&& _reader.GetFieldType(1)==typeof(DateTime)
					&& _reader.GetFieldType(2)==typeof(DateTime)
					&& (_reader.GetFieldType(3)==typeof(Double) || _reader.GetFieldType(3)==typeof(Decimal)))
				{
					if (!_reader.IsDBNull(0) && !_reader.IsDBNull(1) && !_reader.IsDBNull(2) && !_reader.IsDBNull(3))
					{				
						string name=_reader.GetString(0);
						if (!tables.Contains(name))
						{
							tables.Add(name,1);
							cmd.AddStatement("test profile "+name+";");
						}

						cmd.AddStatement("set "+name+"[ "
							+_reader.GetDateTime(1).ToString("M/d/yyyy H:m", CultureInfo.InvariantCulture)
							+" to "
							+_reader.GetDateTime(2).ToString("M/d/yyyy H:m", CultureInfo.InvariantCulture)
							+" ] = "
							+Convert.ToString(_reader.GetValue(3), CultureInfo.InvariantCulture)
							+";"
							);
					}
				}

				statement_count++;
				if (statement_count>1000)
				{
					if (!cmd.Run())
					{
						DumpDataSet(cmd.Errors);
						return false;
					}
					statement_count=0;
                    cmd.AddStatement("open database " + database + ";");
                    cmd.AddStatement("TZ=" + timezone + ";");
				}
			}
			if (!cmd.Run())
			{
				DumpDataSet(cmd.Errors);
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Treats column 0 as the profile name and every other column as an attribute named after
		/// its column, so columns are not type-checked.
		/// </summary>
		private bool ImportAttributeSet(OleDbDataReader _reader)
		{			
			
			int newprofile=0;
			int a=0;
			int statement_count=0;

			Server s=new Server(server,port,username,password);	
			Command cmd=new Command(s);

            cmd.AddStatement("open database " + database + ";");
            cmd.AddStatement("TZ=" + timezone + ";");
			cmd.SetProgressHandler(this);

			while (_reader.Read())
			{
				// A null first column gives a null profile, and the row is skipped.
				string profile=_reader.IsDBNull(0) ? null : _reader.GetString(0);
				if (profile!=null)
				{
						
					// Sent for every row, with no duplicate tracking, so a repeated name gets
					// "test profile" again.
					string statement="test profile "+profile+";";		
					cmd.AddStatement(statement);
					for (a=1;a<_reader.FieldCount;a++)
					{						
						statement_count ++;
						// Null columns produce no statement, so those attributes keep whatever
						// they held before.
						if (!_reader.IsDBNull(a))
						{			
							string value;
							statement="set "+profile+"."+_reader.GetName(a)+" = ";

							if (_reader.GetFieldType(a) == typeof(String))
							{
								string s1=_reader.GetString(a);
								// Drops embedded double quotes, since the value is wrapped in
								// them: He said "hi" becomes "He said hi".
								value="\""+s1.Replace("\"","")+"\"";
							}
							else if (_reader.GetFieldType(a) == typeof(DateTime))
							{
								// The date is written using the short date pattern of the invariant
								// culture.
								value="("+_reader.GetDateTime(a).ToString("d", CultureInfo.InvariantCulture)+")";
							}
							else if (_reader.GetFieldType(a) == typeof(Double))
							{
								double d=_reader.GetDouble(a);
								// The "r" format gives a string that parses back to the same
								// double, e.g. 0.1 stays "0.1".
								value=d.ToString("r", CultureInfo.InvariantCulture);
							}
							else if (_reader.GetFieldType(a) == typeof(Decimal))
							{
								decimal d=_reader.GetDecimal(a);
								value=d.ToString(CultureInfo.InvariantCulture);
							}
							else
							{
								// Any other type, such as an integer, is sent as a quoted string,
								// so 42 becomes "42".
								string s1=Convert.ToString(_reader.GetValue(a), CultureInfo.InvariantCulture);
								value="\""+s1.Replace("\"","")+"\"";
							}
							statement+=value;
							statement+=";";
							cmd.AddStatement(statement);
						}
					}					
				}				
				
				// Counts rows, including those with a null name, toward the 1001-row batch limit.
				newprofile++;
				if (newprofile>1000)
				{
					if (!cmd.Run())
					{
						DumpDataSet(cmd.Errors);
						return false;
					}
                    cmd.AddStatement("open database " + database + ";");
                    cmd.AddStatement("TZ=" + timezone + ";");
					newprofile=0;
					statement_count=0;
				}
			}

			if (!cmd.Run())
			{
				DumpDataSet(cmd.Errors);
				return false;
			}
			return true;
		}
	}
}
