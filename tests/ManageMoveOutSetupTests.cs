/*
 * Drives the move-out setup page through a Browser session on the shared SiteFixture, then checks
 * both the rendered HTML and the stored rows. Each test calls Reset first, so the tests don't
 * depend on each other's data. Each Click names a pipe-separated command, such as a tab, an add on
 * a grid's "_new_" line or a button, and posts the given "name=value" fields with it. Persistence
 * is proven by opening a fresh session through Open and by reading the store through Scalar. Rows,
 * Text and Scheme read the page with regular expressions and so depend on its exact markup, while
 * Links reads one help line's stored rows in display order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace Welririx.Billing.Tests
{
	/// <summary>
	/// Manage Move Out Setup through its page (issues 3-5): the four tabs and Save, the prompt
	/// help-link grids with the knowledge-base picker, and the delinquency scheme with its popup.
	/// </summary>
	[Collection("Site")]
	public class ManageMoveOutSetupTests
	{
		/// <summary>
		/// Pages are compared with EndsWith against the browser's Url, so the leading slash keeps a
		/// longer file name with the same ending from matching.
		/// </summary>
		private const string MAIN_PAGE = "/ManageMoveOutSetup.aspx";
		private const string KNOWLEDGEBASE_PAGE = "/CRMKnowledgeBaseSearch.aspx";
		private const string SCHEMES_PAGE = "/SetupDelinquencySchemesPopup.aspx";
		/// <summary>
		/// The exact confirmation text after Save; its absence is how the refused-save test tells
		/// that nothing was written.
		/// </summary>
		private const string SAVED = "The move out setup was saved.";

		/// <summary>
		/// Grid ids also prefix the posted field names; NewText drops the two-letter "gd" to get
		/// the line name used inside the field.
		/// </summary>
		private const string DATE_GRID = "gdMODOUTDATEPROMPT";
		private const string ADDRESS_GRID = "gdMOVETOADDRESSPROMPT";

		/// <summary>
		/// The six prompt help-link grids of the Initialize tab; the first test expects each one
		/// empty with its new-link line, and the link test expects the four untouched ones to stay
		/// empty.
		/// </summary>
		private static readonly string[] PromptGrids =
		{
			"gdMODOUTDATEPROMPT", "gdSAYETINAREAPROMPT", "gdMOVETOADDRESSPROMPT",
			"gdCREATEACCOUNTPROMPT", "gdMOVEINDATEPROMPT", "gdCOPYCONTACTSPROMPT"
		};

		private readonly SiteFixture m_Site;

		public ManageMoveOutSetupTests(SiteFixture site)
		{
			m_Site = site;
		}

		[Fact]
		public void FirstOpen_OnAnEmptyStore_CreatesTheSetupAndShowsSectionsPromptGridsDefaultsAndExamples()
		{
			m_Site.Reset();

			Browser b = Open();

			// Opening the page alone must create the single setup row, with SchemeKey 1, the same
			// key a blank scheme saves in the delinquency test.
			Assert.Equal(1L, m_Site.Scalar("SELECT COUNT(*) FROM MoveOutSetup"));
			Assert.Equal(1L, m_Site.Scalar("SELECT SchemeKey FROM MoveOutSetup"));
			Assert.True(b.Has("<h1 class=\"navigation\">Move Out Setup</h1>"), "The title shows.");
			// Rows gives one entry per section as "order|link text|title", because the Configure
			// link keeps its text while the action cell is dropped.
			Assert.Equal(new[]
			{
				"1|Configure|Forwarding Contact Information", "2|Configure|Confirm Contact Information",
				"3|Configure|Forwarding Information", "4|Configure|Account Preferences",
				"5|Configure|Move Out Instructions", "6|Configure|New Account Services"
			}, Rows(b, "gdDisplaySequence"));
			foreach (string grid in PromptGrids)
			{
				Assert.True(b.Has("<table class=\"grid\" id=\"" + grid + "\">"), grid + " shows.");
				Assert.Empty(Rows(b, grid));
				// The new-link line is found by its add button value, since Rows leaves that line
				// out.
				Assert.True(b.Has("value=\"add|" + grid + "|_new_\""), grid + " has its new-link line.");
			}
			foreach (string box in new[] { "cboDefaultResponse", "cboDefaultResponseCreateAccountPrompt", "cboDefaultResponseCopyContactsPrompt" })
			{
				// Assert.Matches takes this text as a pattern; it has no regex metacharacters, so
				// it must appear verbatim with No selected.
				Assert.Matches("<select id=\"" + box + "\" name=\"" + box + "\"><option value=\"Y\">Yes</option><option value=\"N\" selected>No</option></select>", b.Html);
			}
			Assert.Contains("Example : On what date are you moving out?", b.Html);
			Assert.Contains("Example : Are you staying in the area?", b.Html);
			Assert.Contains("Example : What address are you moving to?", b.Html);
			Assert.Contains("Example : Would you like to open an account at your new address?", b.Html);
			Assert.Contains("Example : On what date are you moving in?", b.Html);
			Assert.Contains("Example : Would you like to copy your contacts to the new account?", b.Html);

			// A second open must reuse the row created above instead of adding another.
			Open();
			Assert.Equal(1L, m_Site.Scalar("SELECT COUNT(*) FROM MoveOutSetup"));
		}

		[Fact]
		public void EditingEveryTab_ReorderingTheSequencesAndSaving_TheValuesComeBackAfterOpeningAgain()
		{
			m_Site.Reset();
			Browser b = Open();

			// The Initialize tab's fields travel with the click that leaves that tab, so they must
			// survive the tab switch unsaved.
			b.Click("tab|tabPageModify", "ebLogType=LT", "ebMaxTenantIntervalDays=45", "chkShowMoveInAddressAlerts=on",
				"ebMoveOutDatePrompt=When do you leave?", "ebStayInAreaPrompt=Staying?", "ebMoveToAddressPrompt=Where to?",
				"ebCreateAccountPrompt=New account?", "ebMoveInDatePrompt=When do you arrive?", "ebCopyContactsPrompt=Copy contacts?",
				"cboDefaultResponse=Y", "cboDefaultResponseCreateAccountPrompt=N", "cboDefaultResponseCopyContactsPrompt=Y",
				"htmlConfirmationMessage=Thank you.");
			// Row keys here are zero-based positions: moving row 0 down swaps the two Modify
			// sections, which is why they come back as Services then Confirm Contact Information.
			b.Click("down|gdDisplayModifySequence|0", "ebModifyLogType=MLT", "ebModifyMaximumDays=7", "htmlModifyConfirmationMessage=Modified.");
			b.Click("tab|tabPageCancel");
			// Moving Cancel row 1 up gives the same swap as on the Modify tab.
			b.Click("up|gdDisplayCancelSequence|1", "ebCancelLogType=CLT", "ebCancelReadingRequest=RES", "ebCancelMaximumDays=9",
				"htmlCancelConfirmationMessage=Cancelled.");
			b.Click("tab|tabPageInitialize");
			// Values posted before the tab switches must still be on the page when the tab is
			// shown again.
			Assert.Equal("LT", b.Value("ebLogType"));
			// Moving the sixth row (index 5) up swaps New Account Services and Move Out
			// Instructions; the order column is renumbered, so they read back as 5 and 6 in that
			// order.
			b.Click("up|gdDisplaySequence|5");
			// One Save is expected to store the edits from all three tabs at once.
			b.Click("btn|btnSave");
			Assert.True(b.Has(SAVED), "Save says the data was saved.");

			// A new Browser opens the page afresh, so every value below must come from what Save
			// stored.
			Browser again = Open();
			Assert.Equal("LT", again.Value("ebLogType"));
			Assert.Equal("45", again.Value("ebMaxTenantIntervalDays"));
			// A checked box reads back with the posted value "on".
			Assert.Equal("on", again.Value("chkShowMoveInAddressAlerts"));
			Assert.Equal("When do you leave?", again.Value("ebMoveOutDatePrompt"));
			Assert.Equal("Staying?", again.Value("ebStayInAreaPrompt"));
			Assert.Equal("Where to?", again.Value("ebMoveToAddressPrompt"));
			Assert.Equal("New account?", again.Value("ebCreateAccountPrompt"));
			Assert.Equal("When do you arrive?", again.Value("ebMoveInDatePrompt"));
			Assert.Equal("Copy contacts?", again.Value("ebCopyContactsPrompt"));
			Assert.Equal("Y", again.Value("cboDefaultResponse"));
			Assert.Equal("N", again.Value("cboDefaultResponseCreateAccountPrompt"));
			Assert.Equal("Y", again.Value("cboDefaultResponseCopyContactsPrompt"));
			Assert.Equal("Thank you.", again.Value("htmlConfirmationMessage"));
			Assert.Equal(new[]
			{
				"1|Configure|Forwarding Contact Information", "2|Configure|Confirm Contact Information",
				"3|Configure|Forwarding Information", "4|Configure|Account Preferences",
				"5|Configure|New Account Services", "6|Configure|Move Out Instructions"
			}, Rows(again, "gdDisplaySequence"));

			again.Click("tab|tabPageModify");
			Assert.Equal("MLT", again.Value("ebModifyLogType"));
			Assert.Equal("7", again.Value("ebModifyMaximumDays"));
			Assert.Equal("Modified.", again.Value("htmlModifyConfirmationMessage"));
			Assert.Equal(new[] { "1|Configure|Services", "2|Configure|Confirm Contact Information" }, Rows(again, "gdDisplayModifySequence"));

			again.Click("tab|tabPageCancel");
			Assert.Equal("CLT", again.Value("ebCancelLogType"));
			Assert.Equal("RES", again.Value("ebCancelReadingRequest"));
			Assert.Equal("9", again.Value("ebCancelMaximumDays"));
			Assert.Equal("Cancelled.", again.Value("htmlCancelConfirmationMessage"));
			Assert.Equal(new[] { "1|Configure|Services", "2|Configure|Confirm Contact Information" }, Rows(again, "gdDisplayCancelSequence"));
		}

		[Fact]
		public void ANonNumericValueInANumberField_IsRefusedAndNothingIsSaved()
		{
			m_Site.Reset();
			Browser b = Open();
			// A help link is added first, so the refused save can also be shown to leave it
			// unstored.
			b.Click("add|" + DATE_GRID + "|_new_", NewText(DATE_GRID, "Unsaved link"));
			Assert.Equal(new[] { "Unsaved link|" }, Rows(b, DATE_GRID));

			b.Click("btn|btnSave", "ebLogType=Changed", "ebMaxTenantIntervalDays=twelve");

			Assert.DoesNotContain(SAVED, b.Html);
			Assert.Contains("must be a whole number", b.Html);
			// The refused text stays in the box for correction rather than being reset.
			Assert.Equal("twelve", b.Value("ebMaxTenantIntervalDays"));
			// The store still holds the first-open defaults: an empty LogType, zero days and no
			// help rows, so neither the valid LogType nor the new link was written.
			Assert.Equal("", m_Site.Scalar("SELECT LogType FROM MoveOutSetup"));
			Assert.Equal(0L, m_Site.Scalar("SELECT MaxTenantIntervalDays FROM MoveOutSetup"));
			Assert.Equal(0L, m_Site.Scalar("SELECT COUNT(*) FROM MoveOutHelp"));
		}

		[Fact]
		public void PromptHelpLinks_AddPickChangeDeleteMoveAndSave_OpeningAgainShowsExactlyThatInOrder()
		{
			m_Site.Reset();
			// Article returns a key that serves both as the picker grid's row key and as the
			// stored KnowledgeBaseKey.
			int checklist = m_Site.Article("Moving checklist");
			int reading = m_Site.Article("Final meter reading");
			// A link on another line, seeded directly with KnowledgeBaseKey 1, must stay untouched
			// by the page's saves.
			m_Site.Execute("INSERT INTO MoveOutHelp (MoveOutLine, HelpLinkText, KnowledgeBaseKey, DisplayOrder) VALUES (@p0, 'Modify contact link', 1, 1)",
				(int)MoveOutHelpLines.MODIFY_CONTACT);

			// Two links on one grid (the second with an article picked on its new line), one on another.
			Browser b = Open();
			// Posting the new-line text with the add click commits "Date one" as a row without an
			// article.
			b.Click("add|" + DATE_GRID + "|_new_", NewText(DATE_GRID, "Date one"));
			// Opening the picker from the new line carries the typed "Date two" along; after the
			// pick the page comes back with text and article still on the new line, and the
			// following plain add commits them.
			b.Click("lookup|" + DATE_GRID + "|_new_|gcKnowledgeBaseDescriptionMODOUTDATEPROMPT", NewText(DATE_GRID, "Date two"));
			Assert.EndsWith(KNOWLEDGEBASE_PAGE, b.Url);
			b.Click("link|gdKnowledgeBase|" + checklist + "|gcKnowledgeBaseDescription");
			Assert.EndsWith(MAIN_PAGE, b.Url);
			b.Click("add|" + DATE_GRID + "|_new_");
			b.Click("add|" + ADDRESS_GRID + "|_new_", NewText(ADDRESS_GRID, "Address one"));
			Assert.Equal(new[] { "Date one|", "Date two|Moving checklist" }, Rows(b, DATE_GRID));
			b.Click("btn|btnSave");
			Assert.True(b.Has(SAVED), "Save says the data was saved.");

			// KnowledgeBaseKey 1 is what a row without an article stores; Rows shows it as an
			// empty article. "Date two" stores the picked key, and orders run 1, 2 in grid order.
			Assert.Equal("Date one:1:1|Date two:" + checklist + ":2", Links(MoveOutHelpLines.MODOUTDATEPROMPT));

			b = Open();
			Assert.Equal(new[] { "Date one|", "Date two|Moving checklist" }, Rows(b, DATE_GRID));
			Assert.Equal(new[] { "Address one|" }, Rows(b, ADDRESS_GRID));

			// On the stored links: pick an article for one and change its text, delete the other,
			// add a third and move it up.
			string one = b.RowKey(DATE_GRID, "Date one");
			// The picker can also be opened from a stored row, which is addressed by the key
			// RowKey finds for its text.
			b.Click("lookup|" + DATE_GRID + "|" + one + "|gcKnowledgeBaseDescriptionMODOUTDATEPROMPT");
			b.Click("link|gdKnowledgeBase|" + reading + "|gcKnowledgeBaseDescription");
			// Update posts the new text in the row's own field, whose name combines the grid, the
			// row key and the line's text column.
			b.Click("update|" + DATE_GRID + "|" + one, DATE_GRID + "$" + one + "$gcHelpLinkTextMODOUTDATEPROMPT=Date one (changed)");
			b.Click("delete|" + DATE_GRID + "|" + b.RowKey(DATE_GRID, "Date two"));
			b.Click("add|" + DATE_GRID + "|_new_", NewText(DATE_GRID, "Date three"));
			// After the delete the grid holds "Date one (changed)" then "Date three", so one move
			// up puts "Date three" first.
			b.Click("up|" + DATE_GRID + "|" + b.RowKey(DATE_GRID, "Date three"));
			Assert.Equal(new[] { "Date three|", "Date one (changed)|Final meter reading" }, Rows(b, DATE_GRID));
			b.Click("btn|btnSave");
			Assert.True(b.Has(SAVED), "Save says the data was saved.");

			b = Open();
			Assert.Equal(new[] { "Date three|", "Date one (changed)|Final meter reading" }, Rows(b, DATE_GRID));
			Assert.Equal(new[] { "Address one|" }, Rows(b, ADDRESS_GRID));
			foreach (string grid in PromptGrids.Where(g => g != DATE_GRID && g != ADDRESS_GRID))
			{
				Assert.Empty(Rows(b, grid));
			}
			// Display orders are renumbered from 1 after the delete and the move, and "Date one
			// (changed)" keeps the article picked for it.
			Assert.Equal("Date three:1:1|Date one (changed):" + reading + ":2", Links(MoveOutHelpLines.MODOUTDATEPROMPT));
			Assert.Equal("Address one:1:1", Links(MoveOutHelpLines.MOVETOADDRESSPROMPT));
			// The directly seeded line on another grid must be unchanged by both saves.
			Assert.Equal("Modify contact link:1:1", Links(MoveOutHelpLines.MODIFY_CONTACT));
		}

		[Fact]
		public void KnowledgeBasePicker_ClosingLeavesTheRow_ASelectionWithoutAnArticleShowsTheError()
		{
			m_Site.Reset();
			int checklist = m_Site.Article("Moving checklist");
			Browser b = Open();
			// The same lookup command is reused for all three picker visits on the new line.
			string lookup = "lookup|" + ADDRESS_GRID + "|_new_|gcKnowledgeBaseDescriptionMOVETOADDRESSPROMPT";

			b.Click(lookup, NewText(ADDRESS_GRID, "Keep me"));
			b.Click("link|gdKnowledgeBase|" + checklist + "|gcKnowledgeBaseDescription");
			// Reopening the picker and closing it must leave both the typed text and the article
			// picked before.
			b.Click(lookup);
			Assert.EndsWith(KNOWLEDGEBASE_PAGE, b.Url);
			b.Click("btn|btnClose");
			Assert.EndsWith(MAIN_PAGE, b.Url);
			Assert.Equal("Keep me", b.Value(ADDRESS_GRID + "$_new_$gcHelpLinkTextMOVETOADDRESSPROMPT"));
			Assert.Contains("Moving checklist", b.Html);

			b.Click(lookup);
			// Select with no article chosen returns to the main page with the error, still keeping
			// the typed text.
			b.Click("btn|btnSelect");
			Assert.EndsWith(MAIN_PAGE, b.Url);
			Assert.Contains("Choose a knowledge base article.", b.Html);
			Assert.Equal("Keep me", b.Value(ADDRESS_GRID + "$_new_$gcHelpLinkTextMOVETOADDRESSPROMPT"));

			// The article from the first pick survives the Close and the failed Select and is
			// committed with the row.
			b.Click("add|" + ADDRESS_GRID + "|_new_");
			Assert.Equal(new[] { "Keep me|Moving checklist" }, Rows(b, ADDRESS_GRID));
		}

		[Fact]
		public void DelinquencyScheme_ChosenInThePopupOrTyped_IsSaved_AnUnknownCodeClearsTheRest_BlankSavesSchemeOne()
		{
			m_Site.Reset();
			// The schemes' keys are assigned by the store, so they are read back rather than
			// assumed.
			m_Site.Execute("INSERT INTO DelinquencyScheme (Code, GroupCode, DelinquencySetupName) VALUES ('RES', 'GRPA', 'Residential'), ('COM', 'GRPB', 'Commercial')");
			long res = (long)m_Site.Scalar("SELECT SchemeKey FROM DelinquencyScheme WHERE Code = 'RES'");
			long com = (long)m_Site.Scalar("SELECT SchemeKey FROM DelinquencyScheme WHERE Code = 'COM'");
			Browser b = Open();

			// Chosen in the popup, which lists every stored scheme.
			b.Click("btn|btnDelinquencyScheme");
			Assert.EndsWith(SCHEMES_PAGE, b.Url);
			Assert.Equal(new[] { "RES|GRPA|Residential", "COM|GRPB|Commercial" }, Rows(b, "gdDelinquencySchemes"));
			// The popup's rows are keyed by SchemeKey; following a code link fills all three
			// scheme boxes on the main page.
			b.Click("link|gdDelinquencySchemes|" + com + "|gcSchemeCode");
			Assert.EndsWith(MAIN_PAGE, b.Url);
			Assert.Equal(new[] { "COM", "GRPB", "Commercial" }, Scheme(b));
			// A section dialog saved meanwhile reloads the setup but keeps the unsaved choice.
			b.Click("link|gdDisplaySequence|0|gcConfigure");
			Assert.EndsWith("/MoveOutSetupForwardingContactInformation.aspx", b.Url);
			b.Click("btn|BtnSave");
			Assert.EndsWith(MAIN_PAGE, b.Url);
			Assert.Equal(new[] { "COM", "GRPB", "Commercial" }, Scheme(b));
			Assert.Equal(1L, m_Site.Scalar("SELECT SchemeKey FROM MoveOutSetup"));
			b.Click("btn|btnSave");
			Assert.Equal(com, m_Site.Scalar("SELECT SchemeKey FROM MoveOutSetup"));

			// Opening again shows it; the popup names it and Close changes nothing.
			b = Open();
			Assert.Equal(new[] { "COM", "GRPB", "Commercial" }, Scheme(b));
			b.Click("btn|btnDelinquencyScheme");
			Assert.Contains("Current scheme: COM (group GRPB, Commercial)", b.Html);
			b.Click("btn|btnClose");
			Assert.Equal(new[] { "COM", "GRPB", "Commercial" }, Scheme(b));

			// Typed.
			b.Click("btn|btnSave", "ebDelinquencyScheme=RES");
			Assert.Equal(new[] { "RES", "GRPA", "Residential" }, Scheme(b));
			Assert.Equal(res, m_Site.Scalar("SELECT SchemeKey FROM MoveOutSetup"));

			// An unknown code stays in the box, the group and setup are cleared.
			b.Click("", "ebDelinquencyScheme=NONE-SUCH");
			Assert.Equal(new[] { "NONE-SUCH", "", "" }, Scheme(b));

			// Blank saves the "no scheme" record.
			b.Click("btn|btnSave", "ebDelinquencyScheme=");
			Assert.True(b.Has(SAVED), "Save says the data was saved.");
			Assert.Equal(1L, m_Site.Scalar("SELECT SchemeKey FROM MoveOutSetup"));
			Assert.Equal(new[] { "", "", "" }, Scheme(Open()));
		}

		private Browser Open()
		{
			// The site root is expected to end on the setup page.
			Browser b = new Browser(m_Site).Open("/");
			Assert.EndsWith(MAIN_PAGE, b.Url);
			return b;
		}

		/// <summary>The line's stored links as "text:article:order" in display order, joined by "|".</summary>
		private string Links(MoveOutHelpLines line)
		{
			// The inner ORDER BY fixes the row order fed to group_concat, with MoveOutHelpKey
			// breaking ties in DisplayOrder. For a line with no rows Convert.ToString turns the
			// null or DBNull result into an empty string.
			return Convert.ToString(m_Site.Scalar("SELECT group_concat(x, '|') FROM (SELECT HelpLinkText || ':' || KnowledgeBaseKey || ':' || DisplayOrder AS x "
				+ "FROM MoveOutHelp WHERE MoveOutLine = @p0 ORDER BY DisplayOrder, MoveOutHelpKey)", (int)line));
		}

		/// <summary>The posted field of a help grid's new-link line: "grid$_new_$gcHelpLinkText&lt;LINE&gt;=text".</summary>
		private static string NewText(string grid, string text)
		{
			// For example, grid "gdMODOUTDATEPROMPT" and text "Date one" give
			// "gdMODOUTDATEPROMPT$_new_$gcHelpLinkTextMODOUTDATEPROMPT=Date one".
			return grid + "$_new_$gcHelpLinkText" + grid.Substring(2) + "=" + text;
		}

		/// <summary>
		/// The grid's rows as shown, in order (not its new-row line): the shown cells joined by "|", an
		/// edit box as its value, a link as its text, other buttons left out.
		/// </summary>
		private static List<string> Rows(Browser b, string grid)
		{
			// The lazy match ends at the first closing table tag, so the grid is expected to hold
			// no nested table.
			Match table = Regex.Match(b.Html, "<table class=\"grid\" id=\"" + grid + "\">(.*?)</table>", RegexOptions.Singleline);
			Assert.True(table.Success, grid + " shows.");
			List<string> rows = new List<string>();
			foreach (Match row in Regex.Matches(table.Groups[1].Value, "<tr>(.*?)</tr>", RegexOptions.Singleline))
			{
				// Header rows and the new-link line, whose field names contain "$_new_$", are not
				// data rows.
				if (row.Value.Contains("<th>") || row.Value.Contains("$" + "_new_" + "$")) continue;
				List<string> cells = Regex.Matches(row.Groups[1].Value, "<td>(.*?)</td>", RegexOptions.Singleline).Cast<Match>()
					.Select(cell => Text(cell.Groups[1].Value)).ToList();
				// Each data row is expected to end with its action cell, which is dropped here; a
				// row with no td cells would make RemoveAt throw.
				cells.RemoveAt(cells.Count - 1);
				rows.Add(string.Join("|", cells));
			}
			return rows;
		}

		private static string Text(string cell)
		{
			// An edit box's value wins over any other content in the cell, taking the first input
			// found.
			Match input = Regex.Match(cell, "<input [^>]*value=\"([^\"]*)\"");
			if (input.Success) return HttpUtility.HtmlDecode(input.Groups[1].Value);
			// Non-link buttons are removed with their captions, while link buttons keep their
			// text, which becomes the cell's text once tags are stripped.
			cell = Regex.Replace(cell, "<button (?![^>]*class=\"link\")[^>]*>.*?</button>", "", RegexOptions.Singleline);
			return HttpUtility.HtmlDecode(Regex.Replace(cell, "<[^>]*>", "")).Trim();
		}

		/// <summary>The delinquency scheme code, group code and setup name as shown (the last two are read-only).</summary>
		private static string[] Scheme(Browser b)
		{
			// A box missing from the page reads as an empty string, because a failed match has an
			// empty group value.
			return new[] { "ebDelinquencyScheme", "ebDelinquencyGroup", "ebDelinquencySetupName" }
				.Select(id => HttpUtility.HtmlDecode(Regex.Match(b.Html, "<input type=\"text\" id=\"" + id + "\" name=\"" + id + "\" value=\"([^\"]*)\"").Groups[1].Value))
				.ToArray();
		}
	}
}
