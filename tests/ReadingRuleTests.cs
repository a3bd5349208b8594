/*
 * Tests the Finalize tab's reading rules: FinalizeTab opens a new session on that tab, and AddRule
 * clicks Add, posts the dialog's fields with Save and expects to land back on the main page. The
 * dialog fields are built by functions given the Browser, because the days-type values are read
 * from the open dialog's drop-downs by Option. Rules scrapes the grid's rows into row key and
 * description, and Key finds one row by its description. Expected descriptions are built from the
 * module's local string files with string.Format, so they follow any change of wording. Stored
 * reads the rule table back as compact "order,definition,days type,days" text, so each test checks
 * both the grid and the store.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace Welririx.Billing.Tests
{
	/// <summary>
	/// The Finalize tab's meter reading rules (issue 8): the grid gdMoveOutReadingRule lists the rules in
	/// RuleOrder; Add and Open show the reading rule dialog; Delete and moving a row are stored at once.
	/// </summary>
	[Collection("Site")]
	public class ReadingRuleTests
	{
		private const string MAIN_PAGE = "/ManageMoveOutSetup.aspx";
		private const string RULE_PAGE = "/MoveOutSetupReadingRule.aspx";
		private const string GRID = "gdMoveOutReadingRule";
		/// <summary>
		/// The name of the radio group that chooses the kind of rule; its value names the chosen
		/// radio button.
		/// </summary>
		private const string KIND = "MoveOutReadingRuleKind";

		private readonly SiteFixture m_Site;

		public ReadingRuleTests(SiteFixture site)
		{
			m_Site = site;
		}

		[Fact]
		public void AddedRules_AreListedInOrderWithTheirDescriptions()
		{
			m_Site.Reset();
			Browser b = FinalizeTab();
			AddThreeRules(b);

			// Descriptions come back in the order the rules were added, so the grid follows
			// RuleOrder.
			Assert.Equal(new[] { MostRecent5Business, Oldest(3), CreateExceptionRule }, Rules(b).Select(r => r.Value));
			// For example, "1,1,1,5" is order 1, most recent, business, 5 days; the exception rule
			// stores 0 for both days type and days.
			Assert.Equal("1,1,1,5|2,2,2,3|3,3,0,0", Stored());
		}

		[Fact]
		public void SameRuleAgain_IsRefusedAndTheDialogStaysOpen()
		{
			m_Site.Reset();
			Browser b = FinalizeTab();
			AddRule(b, d => DaysPrior(d, 5, "business"));

			b.Click("add|" + GRID + "|_new_");
			// The fields are built again from the dialog now open, so the second rule is identical
			// to the first.
			b.Click("btn|btnSave", DaysPrior(b, 5, "business"));
			Assert.EndsWith(RULE_PAGE, b.Url);
			// The message is HTML-encoded before the search, because the page shows it encoded.
			Assert.True(b.Has(HttpUtility.HtmlEncode(LocalString("MoveOutSetupReadingRuleApplet", "INVALIDMoveOutReadingRule"))), "The duplicate message shows.");
			// Only the first rule is stored, and the refused dialog stays on its own page until
			// Close.
			Assert.Equal("1,1,1,5", Stored());

			b.Click("btn|btnClose");
			Assert.EndsWith(MAIN_PAGE, b.Url);
			Assert.Equal(new[] { MostRecent5Business }, Rules(b).Select(r => r.Value));
		}

		[Fact]
		public void OpeningARow_EditsThatRule()
		{
			m_Site.Reset();
			Browser b = FinalizeTab();
			AddRule(b, d => DaysPrior(d, 5, "business"));
			AddRule(b, d => DaysAfter(d, 3, "calendar"));

			// Open on a row shows the dialog filled with that rule's stored values.
			b.Click("open|" + GRID + "|" + Key(b, Oldest(3)));
			Assert.EndsWith(RULE_PAGE, b.Url);
			Assert.Equal("rbMoveOutSetupRuleDaysAfterward", b.Value(KIND));
			Assert.Equal("3", b.Value("ebMostReadingDaysAfterward"));
			Assert.Equal(Option(b, "ddbReadingDaysAfterward", "calendar"), b.Value("ddbReadingDaysAfterward"));

			// Only the days box is posted; the stored kind and days type stay, so the rule changes
			// from 3 to 4 calendar days in place at order 2.
			b.Click("btn|btnSave", "ebMostReadingDaysAfterward=4");
			Assert.EndsWith(MAIN_PAGE, b.Url);
			Assert.Equal(new[] { MostRecent5Business, Oldest(4) }, Rules(b).Select(r => r.Value));
			Assert.Equal("1,1,1,5|2,2,2,4", Stored());
		}

		[Fact]
		public void MovingARowUp_StoresTheNewOrderAtOnce()
		{
			m_Site.Reset();
			Browser b = FinalizeTab();
			AddThreeRules(b);

			string exception = Key(b, CreateExceptionRule);
			// Two moves up take the exception rule from third to first, and the new order is
			// written without a Save.
			b.Click("up|" + GRID + "|" + exception);
			b.Click("up|" + GRID + "|" + exception);
			Assert.Equal(new[] { CreateExceptionRule, MostRecent5Business, Oldest(3) }, Rules(b).Select(r => r.Value));
			// Each rule keeps its definition and days while its RuleOrder changes: the exception
			// rule now has order 1.
			Assert.Equal("1,3,0,0|2,1,1,5|3,2,2,3", Stored());

			// A fresh session shows the moved order, so it came from the store.
			Assert.Equal(new[] { CreateExceptionRule, MostRecent5Business, Oldest(3) }, Rules(FinalizeTab()).Select(r => r.Value));
		}

		[Fact]
		public void Delete_RemovesTheRule()
		{
			m_Site.Reset();
			Browser b = FinalizeTab();
			AddThreeRules(b);

			b.Click("delete|" + GRID + "|" + Key(b, MostRecent5Business));
			Assert.Equal(new[] { Oldest(3), CreateExceptionRule }, Rules(b).Select(r => r.Value));
			// The deleted rule's order is not reused: the remaining rules keep orders 2 and 3.
			Assert.Equal("2,2,2,3|3,3,0,0", Stored());
		}

		/// <summary>A new session on the main page's Finalize tab.</summary>
		private Browser FinalizeTab()
		{
			Browser b = new Browser(m_Site).Open("/");
			b.Click("tab|tabPageFinalize");
			Assert.EndsWith(MAIN_PAGE, b.Url);
			return b;
		}

		/// <summary>Most recent reading 5 business days before, oldest reading 3 calendar days after, create exception.</summary>
		private static void AddThreeRules(Browser b)
		{
			AddRule(b, d => DaysPrior(d, 5, "business"));
			AddRule(b, d => DaysAfter(d, 3, "calendar"));
			// The exception rule needs only the kind field, and its description has no days.
			AddRule(b, d => new[] { KIND + "=rbCreateAccountException" });
		}

		/// <summary>Add on the grid, then Save in the dialog with the fields (made from the dialog); the dialog must close.</summary>
		private static void AddRule(Browser b, Func<Browser, string[]> fields)
		{
			b.Click("add|" + GRID + "|_new_");
			Assert.EndsWith(RULE_PAGE, b.Url);
			// fields runs only after the dialog shows, because DaysPrior and DaysAfter read its
			// drop-downs.
			b.Click("btn|btnSave", fields(b));
			Assert.EndsWith(MAIN_PAGE, b.Url);
		}

		private static string[] DaysPrior(Browser b, int days, string type)
		{
			return new[] { KIND + "=rbMoveOutSetupRuleDaysPrior", "ebMostReadingDaysPrior=" + days, "ddbReadingDaysPrior=" + Option(b, "ddbReadingDaysPrior", type) };
		}

		private static string[] DaysAfter(Browser b, int days, string type)
		{
			return new[] { KIND + "=rbMoveOutSetupRuleDaysAfterward", "ebMostReadingDaysAfterward=" + days, "ddbReadingDaysAfterward=" + Option(b, "ddbReadingDaysAfterward", type) };
		}

		/// <summary>The value of the drop-down's option with that text (the dialog must show).</summary>
		private static string Option(Browser b, string select, string text)
		{
			Match list = Regex.Match(b.Html, "<select[^>]*name=\"" + select + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline);
			Assert.True(list.Success, select + " is on the page.");
			// The option text is escaped, so texts with regex characters match literally.
			Match option = Regex.Match(list.Groups[1].Value, "<option value=\"([^\"]*)\"[^>]*>" + Regex.Escape(text) + "</option>");
			Assert.True(option.Success, select + " has the item " + text + ".");
			return option.Groups[1].Value;
		}

		/// <summary>The grid's rows in order: row key and description.</summary>
		private static List<KeyValuePair<string, string>> Rules(Browser b)
		{
			Match grid = Regex.Match(b.Html, "<table class=\"grid\" id=\"" + GRID + "\">(.*?)</table>", RegexOptions.Singleline);
			Assert.True(grid.Success, "The reading rule grid shows.");
			// A row counts only when its first cell holds plain text and an open button follows
			// with a numeric key; the description is HTML-decoded to compare with the local
			// strings.
			return Regex.Matches(grid.Groups[1].Value, "<tr><td>([^<]*)</td>.*?value=\"open\\|" + GRID + "\\|(\\d+)\"")
				.Cast<Match>()
				.Select(m => new KeyValuePair<string, string>(m.Groups[2].Value, HttpUtility.HtmlDecode(m.Groups[1].Value)))
				.ToList();
		}

		private static string Key(Browser b, string description)
		{
			// Single throws if no row or more than one row has the description, which is why rules
			// in one test differ.
			return Rules(b).Single(r => r.Value == description).Key;
		}

		/// <summary>The stored rules (key 1 left out) as "order,definition,days type,days" by RuleOrder, joined by "|".
		/// FindMeterReadingRule: 1 most recent, 2 oldest, 3 exception; CalculateDaysType_CB: 1 business, 2 calendar.</summary>
		private string Stored()
		{
			// The rule with key 1 is left out, so a fresh store reads as empty and added rules
			// count from key 2.
			return Convert.ToString(m_Site.Scalar("SELECT group_concat(x, '|') FROM (SELECT RuleOrder || ',' || RuleDefinition || ',' || CalculateDaysType || ',' || DaysFromMoveOutDate AS x "
				+ "FROM MoveOutReadingRule WHERE MoveOutReadingRuleKey > 1 ORDER BY RuleOrder, MoveOutReadingRuleKey)"));
		}

		private static string MostRecent5Business
		{
			// Placeholder {0} takes the day count and {1} the localized days-type word.
			get { return string.Format(LocalString("ManageMoveOutSetupApplet", "FindMostRecentReading"), "5", LocalString("ManageMoveOutSetupApplet", "Business")); }
		}

		private static string Oldest(int calendarDays)
		{
			return string.Format(LocalString("ManageMoveOutSetupApplet", "FindOldestReading"), calendarDays.ToString(), LocalString("ManageMoveOutSetupApplet", "Calendar"));
		}

		private static string CreateExceptionRule
		{
			get { return LocalString("ManageMoveOutSetupApplet", "CreateException"); }
		}

		/// <summary>A text of the module's local strings (App_Data/Strings, copied beside the tests).</summary>
		private static string LocalString(string applet, string key)
		{
			string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "Strings", applet + ".txt");
			// Comment lines starting with "#" are skipped, and the first "key=" line is taken.
			string line = File.ReadAllLines(path).FirstOrDefault(l => !l.StartsWith("#") && l.StartsWith(key + "="));
			Assert.True(line != null, applet + " has the local string " + key + ".");
			// Everything after the first "=" is the text, so the text may itself contain "=".
			return line.Substring(key.Length + 1);
		}
	}
}
