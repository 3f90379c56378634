// Part of the server stand-in: computes the expressions of `select profile <expression>;`.
// expression := term (('+'|'-') term)*      term := factor (('*'|'/') factor)*
// factor := number | '-' factor | profile | '(' expression [('below'|'above') number] ')'
//         | ('min'|'max'|'sum'|'avg') '(' (number ('hours'|'days'|'months') expression | attribute '=' "value") ')'
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace CqlServer
{
	public partial class Session
	{
		List<string> tokens;
		int next;

		List<Interval> Evaluate(string _expression)
		{
			tokens = new List<string>();
			foreach (Match m in Regex.Matches(_expression, @"\s*(\d+(?:\.\d+)?|\w+|""[^""]*""|[-+*/()=]|\S)"))
				tokens.Add(m.Groups[1].Value);
			next = 0;
			object value = Expression();
			if (next < tokens.Count)
				throw new Exception("unexpected " + tokens[next]);
			if (!(value is List<Interval>))
				throw new Exception("not a profile: " + _expression);
			return (List<Interval>)value;
		}

		string Peek(int _ahead = 0)
		{
			return next + _ahead < tokens.Count ? tokens[next + _ahead] : "";
		}

		string Take(string _expected = null)
		{
			string t = Peek();
			if (t == "" || (_expected != null && t.ToLower() != _expected))
				throw new Exception("expected " + (_expected ?? "more") + " at " + (t == "" ? "end" : t));
			next++;
			return t;
		}

		static bool IsNumber(string _token)
		{
			return _token.Length > 0 && char.IsDigit(_token[0]);
		}

		object Expression()
		{
			object left = Term();
			while (Peek() == "+" || Peek() == "-")
				left = Combine(Take(), left, Term());
			return left;
		}

		object Term()
		{
			object left = Factor();
			while (Peek() == "*" || Peek() == "/")
				left = Combine(Take(), left, Factor());
			return left;
		}

		object Factor()
		{
			string t = Take();
			if (IsNumber(t))
				return ParseNumber(t);
			if (t == "-")
				return Combine("*", -1.0, Factor());
			if (t == "(")
			{
				object inner = Expression();
				string filter = Peek().ToLower();
				if (filter == "below" || filter == "above")
				{
					Take();
					double limit = ParseNumber(Take());
					List<Interval> series = Series(inner);
					inner = series.Where(i => filter == "below" ? i.Amount < limit : i.Amount > limit).ToList();
				}
				Take(")");
				return inner;
			}
			string function = t.ToLower();
			if (Peek() == "(" && (function == "min" || function == "max" || function == "sum" || function == "avg"))
			{
				Take("(");
				List<Interval> result;
				if (IsNumber(Peek()))
				{
					int count = int.Parse(Take());
					string unit = Take().ToLower();
					if (unit != "hours" && unit != "days" && unit != "months")
						throw new Exception("unknown unit " + unit);
					result = Aggregate(function, Series(Expression()).Select(i => Bucket(i, count, unit)));
				}
				else
				{
					string name = Take();
					Take("=");
					string text = Take();
					if (!text.StartsWith("\""))
						throw new Exception("expected a quoted value at " + text);
					text = text.Trim('"');
					List<Profile> owners = Open().Values.Where(p => p.Attributes.ContainsKey(name)).ToList();
					if (owners.Count == 0)
						throw new Exception("unknown attribute " + name);
					result = Aggregate(function, owners
						.Where(p => Convert.ToString(p.Attributes[name], CultureInfo.InvariantCulture) == text)
						.SelectMany(p => p.Values));
				}
				Take(")");
				return result;
			}
			if (!Regex.IsMatch(t, @"^\w+$"))
				throw new Exception("unexpected " + t);
			return Find(t).Values;
		}

		static List<Interval> Series(object _value)
		{
			if (!(_value is List<Interval>))
				throw new Exception("a profile is needed here");
			return (List<Interval>)_value;
		}

		/// <summary>
		/// The interval of _count calendar units that holds the interval's start, with its amount.
		/// </summary>
		static Interval Bucket(Interval _interval, int _count, string _unit)
		{
			DateTime t = _interval.Start;
			DateTime start;
			if (_unit == "months")
			{
				int month = t.Year * 12 + t.Month - 1;
				month -= month % _count;
				start = new DateTime(month / 12, month % 12 + 1, 1);
			}
			else
			{
				long size = _count * (_unit == "hours" ? TimeSpan.TicksPerHour : TimeSpan.TicksPerDay);
				start = new DateTime(t.Ticks - t.Ticks % size);
			}
			return new Interval(start, Add(start, _count, _unit), _interval.Amount);
		}

		/// <summary>
		/// One interval for each distinct time range, holding the function of the amounts over it.
		/// </summary>
		static List<Interval> Aggregate(string _function, IEnumerable<Interval> _intervals)
		{
			return _intervals.GroupBy(i => Tuple.Create(i.Start, i.Stop)).OrderBy(g => g.Key)
				.Select(g => new Interval(g.Key.Item1, g.Key.Item2,
					_function == "min" ? g.Min(i => i.Amount) : _function == "max" ? g.Max(i => i.Amount)
					: _function == "sum" ? g.Sum(i => i.Amount) : g.Average(i => i.Amount)))
				.ToList();
		}

		static double Apply(string _op, double _a, double _b)
		{
			switch (_op)
			{
				case "+": return _a + _b;
				case "-": return _a - _b;
				case "*": return _a * _b;
				default: return _a / _b;
			}
		}

		/// <summary>
		/// Numbers combine with every interval of a series; two series combine over the time they share.
		/// </summary>
		static object Combine(string _op, object _a, object _b)
		{
			if (_a is double && _b is double)
				return Apply(_op, (double)_a, (double)_b);
			if (_b is double)
				return ((List<Interval>)_a).Select(i => new Interval(i.Start, i.Stop, Apply(_op, i.Amount, (double)_b))).ToList();
			if (_a is double)
				return ((List<Interval>)_b).Select(i => new Interval(i.Start, i.Stop, Apply(_op, (double)_a, i.Amount))).ToList();
			List<Interval> a = (List<Interval>)_a, b = (List<Interval>)_b, result = new List<Interval>();
			for (int i = 0, j = 0; i < a.Count && j < b.Count; )
			{
				DateTime start = a[i].Start > b[j].Start ? a[i].Start : b[j].Start;
				DateTime stop = a[i].Stop < b[j].Stop ? a[i].Stop : b[j].Stop;
				if (start < stop)
					result.Add(new Interval(start, stop, Apply(_op, a[i].Amount, b[j].Amount)));
				if (a[i].Stop < b[j].Stop) i++; else j++;
			}
			return result;
		}
	}
}
