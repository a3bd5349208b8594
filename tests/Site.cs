/*
 * Serves a temporary copy of the site's source from a separate web host process, lets tests drive
 * it like a browser, and lets them read and change its SQLite database directly. SiteFixture
 * copies src to a temp folder, picks a free loopback port, and starts WebHost.exe under mono with
 * that folder and port. It then waits for the host to report it is listening and loads the root
 * page once. The database helpers open a new connection to the copy's App_Data database on each
 * call. A Browser keeps its cookies across requests, and each response replaces its Html and Url,
 * from which the next form post is rebuilt. Tests in the "Site" collection share one host and
 * database, so data persists between them unless Reset clears it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Web;
using Mono.Data.Sqlite;
using Xunit;

namespace Welririx.Billing.Tests
{
	/// <summary>The module served by the web host from a copy of src/ with its own, fresh database.</summary>
	public class SiteFixture : IDisposable
	{
		private readonly Process m_Host;
		private readonly string m_Site;

		public string BaseUrl { get; private set; }

		public SiteFixture()
		{
			// Four levels up from the test output directory, so this only finds src when the tests
			// run from that depth below it.
			string src = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "src"));
			// The GUID in "N" format makes each fixture's folder unique, so separate runs never
			// share files.
			m_Site = Path.Combine(Path.GetTempPath(), "MoveOutSetupSite" + Guid.NewGuid().ToString("N"));
			Copy(src, m_Site);
			// Binding port 0 lets the OS pick a free port; the listener stops at once so the host
			// can bind that port.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			BaseUrl = "http://127.0.0.1:" + port;
			// The paths are quoted so spaces survive argument parsing; redirecting output requires
			// UseShellExecute to be false.
			m_Host = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebHost.exe") + "\" \"" + m_Site + "\" " + port)
			{
				UseShellExecute = false,
				RedirectStandardOutput = true
			});
			string line;
			// Blocks until a line starting with "Listening" appears, or until the output ends
			// because the host exited, so no request is sent early.
			while ((line = m_Host.StandardOutput.ReadLine()) != null && !line.StartsWith("Listening")) { }
			// Show throws on a non-success status, so a site that fails its first page makes the
			// fixture constructor fail.
			new Browser(this).Open("/");
		}

		/// <summary>
		/// Recurses through every level, skipping any file ending in .db and any directory named
		/// obj, so no database file is copied from src.
		/// </summary>
		private static void Copy(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (string file in Directory.GetFiles(from).Where(f => !f.EndsWith(".db")))
			{
				File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
			}
			foreach (string dir in Directory.GetDirectories(from).Where(d => Path.GetFileName(d) != "obj"))
			{
				Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
			}
		}

		/// <summary>
		/// Each call opens a new connection, which the caller must dispose.
		/// </summary>
		private SqliteConnection Open()
		{
			SqliteConnection connection = new SqliteConnection("Data Source=" + Path.Combine(m_Site, "App_Data", "MoveOutSetup.db"));
			connection.Open();
			return connection;
		}

		/// <summary>Runs SQL on the site's database; @p0, @p1 … are the arguments.</summary>
		public object Scalar(string sql, params object[] args)
		{
			using (SqliteConnection connection = Open())
			using (SqliteCommand command = connection.CreateCommand())
			{
				command.CommandText = sql;
				// Arguments bind by position: in Scalar("... WHERE Description = @p0", "Pay"),
				// args[0] ("Pay") becomes @p0.
				for (int i = 0; i < args.Length; i++) command.Parameters.AddWithValue("@p" + i, args[i]);
				// Returns the first column of the first row; Execute discards this result.
				return command.ExecuteScalar();
			}
		}

		public void Execute(string sql, params object[] args) { Scalar(sql, args); }

		/// <summary>Stores a knowledge-base article and gives its key.</summary>
		public int Article(string description)
		{
			Execute("INSERT INTO KnowledgeBase (Description) VALUES (@p0)", description);
			// MAX makes a repeated description resolve to the row with the highest key.
			return Convert.ToInt32(Scalar("SELECT MAX(KnowledgeBaseKey) FROM KnowledgeBase WHERE Description = @p0", description));
		}

		/// <summary>Stores a help link of the line.</summary>
		public void Link(MoveOutHelpLines line, string text, int order, int article = 1)
		{
			// The argument order matches the placeholders; article defaults to 1, the row that
			// Reset keeps.
			Execute("INSERT INTO MoveOutHelp (MoveOutLine, HelpLinkText, KnowledgeBaseKey, DisplayOrder) VALUES (@p0, @p1, @p2, @p3)",
				(int)line, text, article, order);
		}

		/// <summary>Every stored help row not of the lines, keys included.</summary>
		public string OtherLines(params MoveOutHelpLines[] lines)
		{
			// Each row is rendered as key,line,text,article,order, and rows are joined with '|' in
			// key order, e.g. "3,2,Pay,1,0|4,2,Move,1,1". With no rows, the result is an empty
			// string.
			return Convert.ToString(Scalar("SELECT group_concat(x, '|') FROM (SELECT MoveOutHelpKey || ',' || MoveOutLine || ',' || HelpLinkText || ',' || KnowledgeBaseKey || ',' || DisplayOrder AS x "
				+ "FROM MoveOutHelp WHERE MoveOutLine NOT IN (" + string.Join(",", lines.Select(l => (int)l)) + ") ORDER BY MoveOutHelpKey)"));
		}

		/// <summary>Empties the store but for its "none" rows (key 1); the CRM's article table is made
		/// here when the site has not used it yet.</summary>
		public void Reset()
		{
			// The table is created before the insert and deletes that use it. INSERT OR IGNORE
			// leaves an existing key-1 row untouched.
			Execute("CREATE TABLE IF NOT EXISTS KnowledgeBase (KnowledgeBaseKey INTEGER PRIMARY KEY, Description TEXT NOT NULL);"
				+ " INSERT OR IGNORE INTO KnowledgeBase (KnowledgeBaseKey, Description) VALUES (1, '');"
				+ " DELETE FROM MoveOutSetup; DELETE FROM MoveOutHelp; DELETE FROM MoveOutReadingRule WHERE MoveOutReadingRuleKey > 1;"
				+ " DELETE FROM DelinquencyScheme WHERE SchemeKey > 1; DELETE FROM KnowledgeBase WHERE KnowledgeBaseKey > 1;");
		}

		public void Dispose()
		{
			// WaitForExit ensures the host has stopped before its folder is deleted.
			if (!m_Host.HasExited) m_Host.Kill();
			m_Host.WaitForExit();
			Directory.Delete(m_Site, true);
		}
	}

	/// <summary>
	/// Test classes marked [Collection("Site")] share one SiteFixture, created before the first of
	/// them runs and disposed after the last.
	/// </summary>
	[CollectionDefinition("Site")]
	public class SiteCollection : ICollectionFixture<SiteFixture> { }

	/// <summary>A browser session: opens pages, fills and posts their forms as a browser does.</summary>
	public class Browser
	{
		private readonly SiteFixture m_Site;
		/// <summary>
		/// A single cookie container per client makes one Browser one session across Open and
		/// Click.
		/// </summary>
		private readonly HttpClient m_Client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });

		public Browser(SiteFixture site) { m_Site = site; }

		public string Url { get; private set; }
		public string Html { get; private set; }

		public Browser Open(string path = "/")
		{
			return Show(m_Client.GetAsync(m_Site.BaseUrl + path).Result);
		}

		/// <summary>Posts the page's form with __ACT=act; a field "name=value" sets a value, "name" alone
		/// leaves the field out (an unchecked box).</summary>
		public Browser Click(string act, params string[] fields)
		{
			// Starts from every field the current page would post, then applies the overrides.
			Dictionary<string, string> form = Form();
			foreach (string field in fields)
			{
				int eq = field.IndexOf('=');
				// The split is at the first '=', so "a=b=c" sets a to "b=c".
				if (eq < 0) form.Remove(field);
				else form[field.Substring(0, eq)] = field.Substring(eq + 1);
			}
			// __ACT is set after the overrides, so a field argument cannot replace it.
			form["__ACT"] = act;
			// Url holds only the path, so any query string of the previous page is not posted
			// back.
			return Show(m_Client.PostAsync(m_Site.BaseUrl + Url, new FormUrlEncodedContent(form)).Result);
		}

		public string Value(string name)
		{
			string value;
			// Null when the page posts no such field, as with an unchecked box.
			return Form().TryGetValue(name, out value) ? value : null;
		}

		public bool Has(string text) { return Html.Contains(text); }

		/// <summary>The key of the help grid's row whose link text is the text; null when there is none.</summary>
		public string RowKey(string grid, string text)
		{
			// Matches names like name="grid$7$gcHelpLinkTextBox" value="Pay" and captures the row
			// number, 7 here. The text is attribute-encoded the way it appears in the HTML.
			Match m = Regex.Match(Html, "name=\"" + Regex.Escape(grid) + "\\$(\\d+)\\$gcHelpLinkText\\w*\" value=\"" + Regex.Escape(HttpUtility.HtmlAttributeEncode(text)) + "\"");
			return m.Success ? m.Groups[1].Value : null;
		}

		private Browser Show(HttpResponseMessage response)
		{
			Html = response.Content.ReadAsStringAsync().Result;
			// The request URI is the final one after any followed redirect, so Url tracks where a
			// redirect led.
			Url = response.RequestMessage.RequestUri.AbsolutePath;
			// Html and Url are set before the throw, so a failing page can still be inspected.
			if (!response.IsSuccessStatusCode)
			{
				throw new InvalidOperationException((int)response.StatusCode + " at " + Url + ": " + Html);
			}
			return this;
		}

		/// <summary>The fields a browser would post: inputs, checked boxes, selects and text areas.</summary>
		private Dictionary<string, string> Form()
		{
			// A name seen more than once keeps its last value.
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach (Match tag in Regex.Matches(Html, @"<input\b[^>]*>"))
			{
				string type = Attribute(tag.Value, "type") ?? "text";
				string name = Attribute(tag.Value, "name");
				bool on = Regex.IsMatch(tag.Value, @"\schecked\b");
				// A checked box without a value attribute posts "on", as browsers do.
				if (name == null || Regex.IsMatch(tag.Value, @"\sdisabled\b") || type == "submit" || ((type == "checkbox" || type == "radio") && !on)) continue;
				form[name] = Attribute(tag.Value, "value") ?? "on";
			}
			foreach (Match select in Regex.Matches(Html, @"<select\b([^>]*)>(.*?)</select>", RegexOptions.Singleline))
			{
				if (Regex.IsMatch(select.Groups[1].Value, @"\sdisabled\b")) continue;
				MatchCollection options = Regex.Matches(select.Groups[2].Value, @"<option\b[^>]*>");
				// Uses the selected option, or else the first one; a select with no options posts
				// "".
				Match chosen = options.Cast<Match>().FirstOrDefault(o => Regex.IsMatch(o.Value, @"\sselected\b")) ?? options.Cast<Match>().FirstOrDefault();
				form[Attribute(select.Value, "name")] = chosen == null ? "" : Attribute(chosen.Value, "value");
			}
			foreach (Match area in Regex.Matches(Html, @"<textarea\b([^>]*)>(.*?)</textarea>", RegexOptions.Singleline))
			{
				form[Attribute(area.Value, "name")] = HttpUtility.HtmlDecode(area.Groups[2].Value);
			}
			return form;
		}

		private static string Attribute(string tag, string name)
		{
			// The leading \s keeps "name" from matching inside "data-name". Only double-quoted
			// values are found.
			Match m = Regex.Match(tag, @"\s" + name + "=\"([^\"]*)\"");
			return m.Success ? HttpUtility.HtmlDecode(m.Groups[1].Value) : null;
		}
	}
}
