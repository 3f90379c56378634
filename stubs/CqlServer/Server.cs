// A stand-in for the time-series database server, which cannot be had: `CqlServer [port] [script]` listens
// on loopback (port 2000 by default), keeps its databases in memory while it runs and executes,
// for real, the statements that the three programs send through the CQLClient stand-in.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace CqlServer
{
	public class Interval
	{
		public DateTime Start, Stop;
		public double Amount;

		public Interval(DateTime _start, DateTime _stop, double _amount)
		{
			Start = _start;
			Stop = _stop;
			Amount = _amount;
		}
	}

	public class Profile
	{
		public Dictionary<string, object> Attributes = new Dictionary<string, object>();
		public List<Interval> Values = new List<Interval>();

		/// <summary>
		/// Writes the amount over [_start, _stop), replacing the parts of the intervals it covers.
		/// </summary>
		public void Set(DateTime _start, DateTime _stop, double _amount)
		{
			if (_stop <= _start)
				throw new Exception("empty time range");
			int n = Values.Count;
			if (n > 0 && Values[n - 1].Stop > _start)
			{
				List<Interval> kept = new List<Interval>();
				foreach (Interval i in Values)
				{
					if (i.Stop <= _start || i.Start >= _stop)
						kept.Add(i);
					else
					{
						if (i.Start < _start) kept.Add(new Interval(i.Start, _start, i.Amount));
						if (i.Stop > _stop) kept.Add(new Interval(_stop, i.Stop, i.Amount));
					}
				}
				kept.Sort((x, y) => x.Start.CompareTo(y.Start));
				Values = kept;
			}
			Values.Add(new Interval(_start, _stop, _amount));
			if (Values.Count > 1 && Values[Values.Count - 2].Start > _start)
				Values.Sort((x, y) => x.Start.CompareTo(y.Start));
		}
	}

	public class Program
	{
		public static readonly Dictionary<string, Dictionary<string, Profile>> Databases =
			new Dictionary<string, Dictionary<string, Profile>>();

		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 2000;
			// A script file given after the port is run once at start, to make data to try with.
			if (args.Length > 1)
			{
				Session session = new Session();
				foreach (string statement in Split(File.ReadAllText(args[1])))
					session.Execute(statement);
			}
			Start(port);
			Console.WriteLine("CqlServer listening on 127.0.0.1:" + port);
			Thread.Sleep(Timeout.Infinite);
		}

		public static TcpListener Start(int _port)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, _port);
			listener.Start();
			Thread accept = new Thread(() =>
			{
				while (true)
				{
					TcpClient client = listener.AcceptTcpClient();
					new Thread(() => Serve(client)) { IsBackground = true }.Start();
				}
			});
			accept.IsBackground = true;
			accept.Start();
			return listener;
		}

		/// <summary>
		/// One connection carries one batch: progress marks ('P', percent) while it runs, then
		/// 'R', success, the result tables and the error table.
		/// </summary>
		static void Serve(TcpClient _client)
		{
			using (_client)
			using (NetworkStream stream = _client.GetStream())
			{
				BinaryReader r = new BinaryReader(stream, Encoding.UTF8);
				BinaryWriter w = new BinaryWriter(stream, Encoding.UTF8);
				List<string> statements = Split(r.ReadString());
				Session session = new Session();
				DataSet errors = new DataSet();
				DataTable status = new DataTable("Status0");
				status.Columns.Add("statement");
				status.Columns.Add("result");
				bool ok = true;
				int last = 0;
				w.Write('P');
				w.Write(0);
				lock (Databases)
				{
					for (int i = 0; i < statements.Count; i++)
					{
						try
						{
							status.Rows.Add(statements[i], session.Execute(statements[i]));
						}
						catch (Exception e)
						{
							DataTable t = errors.Tables.Add("Errors");
							t.Columns.Add("statement");
							t.Columns.Add("message");
							t.Rows.Add(statements[i], e.Message);
							ok = false;
							break;
						}
						int progress = (i + 1) * 100 / statements.Count;
						if (progress != last)
						{
							w.Write('P');
							w.Write(progress);
							last = progress;
						}
					}
				}
				if (session.Results.Tables.Count == 0)
					session.Results.Tables.Add(status);
				w.Write('R');
				w.Write(ok);
				w.Write(Xml(session.Results));
				w.Write(Xml(errors));
			}
		}

		static string Xml(DataSet _set)
		{
			StringWriter s = new StringWriter();
			_set.WriteXml(s, XmlWriteMode.WriteSchema);
			return s.ToString();
		}

		/// <summary>
		/// Splits a script at each ';' that is not inside double quotes.
		/// </summary>
		public static List<string> Split(string _script)
		{
			List<string> list = new List<string>();
			StringBuilder b = new StringBuilder();
			bool quoted = false;
			foreach (char c in _script + ";")
			{
				if (c == '"') quoted = !quoted;
				if (c == ';' && !quoted)
				{
					if (b.ToString().Trim().Length > 0) list.Add(b.ToString().Trim());
					b.Length = 0;
				}
				else
					b.Append(c);
			}
			return list;
		}
	}

	/// <summary>
	/// The state of one batch: the open database and the result tables.
	/// </summary>
	public partial class Session
	{
		const string Date = @"(\d{1,2}/\d{1,2}/\d{4}(?:\s+\d{1,2}:\d{1,2})?)";
		const string Amount = @"-?\d+(?:\.\d+)?(?:[eE][-+]?\d+)?";
		const string Number = "(" + Amount + ")";
		const string Span = @"(?:\s*\+\s*(\d+)\s+(hours|days|months))?";
		static readonly string[] Zones = { "Eastern", "Central", "Mountain", "Pacific", "GMT" };

		static Regex Make(string _pattern)
		{
			return new Regex("^" + _pattern + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		}

		static readonly Regex database = Make(@"(create|open)\s+database\s+(\w+)");
		static readonly Regex timezone = Make(@"TZ\s*=\s*(\w+)");
		static readonly Regex profile = Make(@"(create|test)\s+profile\s+(\w+)");
		static readonly Regex attribute = Make(@"set\s+(\w+)\.(\w+)\s*=\s*(.+)");
		static readonly Regex range = Make(@"set\s+(\w+)\s*\[\s*" + Date + @"\s+to\s+" + Date + Span + @"\s*\]\s*=\s*" + Number);
		static readonly Regex put = Make(@"put\s+(" + Amount + @"(?:\s*,\s*" + Amount + @")*)\s+into\s+(\w+)\s+at\s+" + Date + @"\s+every\s+(\d+)\s+(hours|days|months)");
		static readonly Regex summaries = Make(@"select\s+profile\s+summaries\s+name\s+where\s+all");
		static readonly Regex selectAttribute = Make(@"select\s+attribute\s+(\w+)\.(\w+)");
		static readonly Regex selectProfile = Make(@"select\s+profile\s+(.+)");

		public DataSet Results = new DataSet();
		Dictionary<string, Profile> db;
		Dictionary<string, int> kinds = new Dictionary<string, int>();

		public static DateTime ParseDate(string _text)
		{
			return DateTime.ParseExact(Regex.Replace(_text, @"\s+", " "), new string[] { "M/d/yyyy H:m", "M/d/yyyy" },
				CultureInfo.InvariantCulture, DateTimeStyles.None);
		}

		public static DateTime Add(DateTime _date, int _count, string _unit)
		{
			switch (_unit.ToLower())
			{
				case "hours": return _date.AddHours(_count);
				case "days": return _date.AddDays(_count);
				default: return _date.AddMonths(_count);
			}
		}

		static double ParseNumber(string _text)
		{
			return double.Parse(_text, CultureInfo.InvariantCulture);
		}

		Profile Find(string _name)
		{
			Profile p;
			if (!Open().TryGetValue(_name, out p))
				throw new Exception("unknown profile " + _name);
			return p;
		}

		Dictionary<string, Profile> Open()
		{
			if (db == null)
				throw new Exception("no database is open");
			return db;
		}

		DataTable NewTable(string _kind)
		{
			int n;
			kinds.TryGetValue(_kind, out n);
			kinds[_kind] = n + 1;
			return Results.Tables.Add(_kind + n);
		}

		public DataTable ProfileTable(List<Interval> _values)
		{
			DataTable t = NewTable("Profile");
			t.Columns.Add("start", typeof(DateTime)).DateTimeMode = DataSetDateTime.Unspecified;
			t.Columns.Add("stop", typeof(DateTime)).DateTimeMode = DataSetDateTime.Unspecified;
			t.Columns.Add("amount", typeof(double));
			foreach (Interval i in _values)
				t.Rows.Add(i.Start, i.Stop, i.Amount);
			return t;
		}

		/// <summary>
		/// Executes one statement and tells what it did; throws with the reason when it fails.
		/// </summary>
		public string Execute(string _statement)
		{
			Match m;
			if ((m = database.Match(_statement)).Success)
			{
				string name = m.Groups[2].Value;
				bool exists = Program.Databases.ContainsKey(name);
				if (m.Groups[1].Value.ToLower() == "create")
				{
					if (exists) throw new Exception("database " + name + " exists");
					Program.Databases[name] = new Dictionary<string, Profile>();
				}
				else if (!exists)
					throw new Exception("unknown database " + name);
				db = Program.Databases[name];
				return "database " + name + " open";
			}
			if ((m = timezone.Match(_statement)).Success)
			{
				if (Array.IndexOf(Zones, m.Groups[1].Value) < 0)
					throw new Exception("unknown time zone " + m.Groups[1].Value);
				return "time zone " + m.Groups[1].Value;
			}
			if ((m = profile.Match(_statement)).Success)
			{
				string name = m.Groups[2].Value;
				if (Open().ContainsKey(name))
				{
					if (m.Groups[1].Value.ToLower() == "create")
						throw new Exception("profile " + name + " exists");
					return "profile " + name + " exists";
				}
				db[name] = new Profile();
				return "profile " + name + " created";
			}
			if ((m = attribute.Match(_statement)).Success)
			{
				Profile p = Find(m.Groups[1].Value);
				string text = m.Groups[3].Value.Trim();
				Match v;
				object value;
				if ((v = Regex.Match(text, "^\"([^\"]*)\"$")).Success)
					value = v.Groups[1].Value;
				else if ((v = Regex.Match(text, @"^\(\s*" + Date + @"\s*\)$")).Success)
					value = ParseDate(v.Groups[1].Value);
				else if ((v = Regex.Match(text, "^" + Number + "$")).Success)
					value = ParseNumber(text);
				else
					throw new Exception("cannot read value " + text);
				p.Attributes[m.Groups[2].Value] = value;
				return "attribute set";
			}
			if ((m = range.Match(_statement)).Success)
			{
				Profile p = Find(m.Groups[1].Value);
				DateTime stop = ParseDate(m.Groups[3].Value);
				if (m.Groups[4].Success)
					stop = Add(stop, int.Parse(m.Groups[4].Value), m.Groups[5].Value);
				p.Set(ParseDate(m.Groups[2].Value), stop, ParseNumber(m.Groups[6].Value));
				return "1 value set";
			}
			if ((m = put.Match(_statement)).Success)
			{
				Profile p = Find(m.Groups[2].Value);
				DateTime at = ParseDate(m.Groups[3].Value);
				int every = int.Parse(m.Groups[4].Value);
				string[] values = m.Groups[1].Value.Split(',');
				foreach (string v in values)
				{
					DateTime next = Add(at, every, m.Groups[5].Value);
					p.Set(at, next, ParseNumber(v.Trim()));
					at = next;
				}
				return values.Length + " values set";
			}
			if (summaries.Match(_statement).Success)
			{
				DataTable t = NewTable("Profiles");
				t.Columns.Add("name");
				List<string> names = new List<string>(Open().Keys);
				names.Sort(StringComparer.Ordinal);
				foreach (string name in names)
					t.Rows.Add(name);
				return names.Count + " profiles";
			}
			if ((m = selectAttribute.Match(_statement)).Success)
			{
				object value;
				Find(m.Groups[1].Value).Attributes.TryGetValue(m.Groups[2].Value, out value);
				DataTable t = NewTable("Attribute");
				t.Columns.Add("value");
				t.Rows.Add(value == null ? "" : Convert.ToString(value, CultureInfo.InvariantCulture));
				return "1 attribute";
			}
			if ((m = selectProfile.Match(_statement)).Success)
				return ProfileTable(Evaluate(m.Groups[1].Value.Trim())).Rows.Count + " intervals";
			throw new Exception("cannot read statement");
		}
	}
}
