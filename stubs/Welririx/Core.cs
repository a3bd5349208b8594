// Stand-in for the vendor framework's Welririx.Core (results, conversion, the server application
// with its components and local strings). Plain replacement written for this module; see README.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Welririx.Core
{
	public enum ResultSeverity { Warning, Error, CriticalError }

	/// <summary>Outcome of an operation: the messages gathered so far and whether any is an error.</summary>
	public class Result
	{
		private readonly List<string> m_Messages = new List<string>();
		private bool m_Failed;
		private bool m_NoDataFound;

		private Result() { }

		public Result(object source, long code, ResultSeverity severity, string message)
			: this(source, code, severity, message, null) { }

		public Result(object source, long code, ResultSeverity severity, string message, Exception exception)
		{
			m_Failed = severity != ResultSeverity.Warning;
			m_Messages.Add(exception == null ? message : message + " (" + exception.Message + ")");
		}

		public static Result Success { get { return new Result(); } }

		/// <summary>A successful load that found no record.</summary>
		public static Result NoDataFound { get { return new Result { m_NoDataFound = true }; } }

		public bool IsSuccess { get { return !m_Failed; } }
		public bool IsNoDataFound { get { return m_NoDataFound; } }
		public IEnumerable<string> Messages { get { return m_Messages; } }

		public static Result operator +(Result left, Result right)
		{
			Result sum = new Result();
			foreach (Result r in new[] { left, right })
			{
				if (r == null) continue;
				sum.m_Messages.AddRange(r.m_Messages);
				sum.m_Failed |= r.m_Failed;
				sum.m_NoDataFound |= r.m_NoDataFound;
			}
			return sum;
		}
	}

	/// <summary>Conversions that never throw: null, DBNull and unparsable values give 0 or "".</summary>
	public static class Converter
	{
		public static int CastToInt(object value)
		{
			if (value == null || value is DBNull) return 0;
			if (value is Enum) return Convert.ToInt32(value);
			int result;
			if (value is IConvertible && !(value is string))
			{
				try { return Convert.ToInt32(value); }
				catch { return 0; }
			}
			return int.TryParse(value.ToString().Trim(), out result) ? result : 0;
		}

		public static string CastToString(object value)
		{
			if (value == null || value is DBNull) return "";
			return value.ToString();
		}
	}

	/// <summary>The applets' local strings: App_Data/Strings/&lt;applet class&gt;.txt, one "Key=Text" a line.</summary>
	public class LocalStrings
	{
		private readonly Dictionary<string, Dictionary<string, string>> m_Files = new Dictionary<string, Dictionary<string, string>>();

		public string LoadLocalString(string id, object owner, params object[] args)
		{
			string text = id;
			if (Find(owner, id, ref text) && args != null && args.Length > 0)
			{
				text = string.Format(text, args);
			}
			return text;
		}

		public Result LoadLocalString(ref string text, object owner, string id)
		{
			if (Find(owner, id, ref text))
			{
				return Result.Success;
			}
			return new Result(owner, 0, ResultSeverity.Error, "Local string '" + id + "' is missing for " + owner.GetType().Name + ".");
		}

		private bool Find(object owner, string id, ref string text)
		{
			string name = owner.GetType().Name;
			Dictionary<string, string> strings;
			lock (m_Files)
			{
				if (!m_Files.TryGetValue(name, out strings))
				{
					strings = new Dictionary<string, string>();
					string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "Strings", name + ".txt");
					if (File.Exists(path))
					{
						foreach (string line in File.ReadAllLines(path))
						{
							int eq = line.IndexOf('=');
							if (eq > 0 && !line.StartsWith("#"))
							{
								strings[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
							}
						}
					}
					m_Files[name] = strings;
				}
			}
			string found;
			if (!strings.TryGetValue(id, out found)) return false;
			text = found;
			return true;
		}
	}

	/// <summary>The server application: components by moniker (their full type name), strings and the clock.</summary>
	public static class ServerApplication
	{
		private static readonly LocalStrings m_Strings = new LocalStrings();

		public static LocalStrings Strings { get { return m_Strings; } }

		public static DateTime GetDateNow() { return DateTime.Now; }

		/// <summary>Creates the type the moniker names; null when no loaded or deployed assembly has it.</summary>
		public static object NewComponent(string moniker, object user)
		{
			Type type = FindType(moniker);
			return type == null ? null : Activator.CreateInstance(type);
		}

		private static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name);
				if (t != null) return t;
			}
			string bin = AppDomain.CurrentDomain.RelativeSearchPath ?? AppDomain.CurrentDomain.BaseDirectory;
			foreach (string dir in bin.Split(';'))
			{
				string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dir, name.Substring(0, name.LastIndexOf('.')) + ".dll");
				if (File.Exists(path))
				{
					Type t = Assembly.LoadFrom(path).GetType(name);
					if (t != null) return t;
				}
			}
			return null;
		}
	}
}

namespace Welririx
{
	public static class NullDefault
	{
		public const int IntDefault = 0;
		public const string StringDefault = "";
	}
}
