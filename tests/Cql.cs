using System;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One server stand-in for all tests, and reflection on the programs' private members.
/// </summary>
static class Cql
{
	public const int Port = 21965;
	static int next;

	static Cql()
	{
		CqlServer.Program.Start(Port);
	}

	public static string NewName(string _prefix)
	{
		return _prefix + System.Diagnostics.Process.GetCurrentProcess().Id + "_" + next++;
	}

	public static CQLClient.Command Run(string _script)
	{
		CQLClient.Command c = new CQLClient.Command(new CQLClient.Server("127.0.0.1", Port, "u", "p"));
		c.AddStatement(_script);
		Assert.True(c.Run());
		return c;
	}

	public static DataTable Select(string _db, string _statement)
	{
		return Run("open database " + _db + ";" + _statement).Results.Tables[0];
	}

	/// <summary>
	/// A profile's or expression's intervals as "start-stop=amount" (month/day hour), in time order.
	/// </summary>
	public static string Intervals(string _db, string _profile)
	{
		DataTable t = Select(_db, "select profile " + _profile + ";");
		return string.Join(" ", Array.ConvertAll(t.Select(), r => string.Format("{0:M/d H}-{1:M/d H}={2}", r["start"], r["stop"], r["amount"])));
	}

	/// <summary>
	/// Runs _act on the next dialog of type T once it shows, inside its modal loop.
	/// </summary>
	public static void OnDialog<T>(Action<T> _act) where T : System.Windows.Forms.Form
	{
		EventHandler idle = null;
		idle = (s, e) =>
		{
			foreach (System.Windows.Forms.Form f in System.Windows.Forms.Application.OpenForms)
				if (f is T && f.Visible)
				{
					System.Windows.Forms.Application.Idle -= idle;
					_act((T)f);
					return;
				}
		};
		System.Windows.Forms.Application.Idle += idle;
	}

	/// <summary>
	/// Runs _act under a locale whose decimal separator is a comma and whose date separator is a dot.
	/// </summary>
	public static void InCommaLocale(Action _act)
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			_act();
		}
		finally
		{
			Thread.CurrentThread.CurrentCulture = culture;
		}
	}

	public static object Get(object _o, string _field)
	{
		return _o.GetType().GetField(_field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(_o);
	}

	public static object Call(object _o, string _method, params object[] _args)
	{
		try
		{
			return _o.GetType().GetMethod(_method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(_o, _args);
		}
		catch (TargetInvocationException e)
		{
			throw e.InnerException;
		}
	}
}
