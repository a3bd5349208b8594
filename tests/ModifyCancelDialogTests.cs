/*
 * Checks the section dialogs reached from the Modify and Cancel tabs of the setup page. Each test
 * resets the store, seeds MoveOutHelp rows through SiteFixture.Link, and snapshots every other
 * line with OtherLines before editing. OpenDialog then finds the wanted dialog by trying each
 * Configure link of the tab's sequence grid and closing the dialogs that are wrong. After Save or
 * Close, Links reads the edited line back from the store, and the snapshot is compared again to
 * prove that only the dialog's own line changed. These dialogs' fields have no line-name suffix,
 * unlike the prompt grids of the main page.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace Welririx.Billing.Tests
{
	/// <summary>
	/// The Modify and Cancel tabs' section dialogs (issue 7): each edits the help links of its own line
	/// and Save stores them and returns to the main page.
	/// </summary>
	[Collection("Site")]
	public class ModifyCancelDialogTests
	{
		/// <summary>
		/// Compared with EndsWith against the browser's Url after each Save or Close.
		/// </summary>
		private const string MAIN_PAGE = "/ManageMoveOutSetup.aspx";
		private const string KNOWLEDGEBASE_PAGE = "/CRMKnowledgeBaseSearch.aspx";

		private readonly SiteFixture m_Site;

		public ModifyCancelDialogTests(SiteFixture site)
		{
			m_Site = site;
		}

		[Fact]
		public void ModifyContact_AddChangeDeleteSave_ReopeningShowsTheResultAndOtherLinesStayAsTheyWere()
		{
			m_Site.Reset();
			int article = m_Site.Article("Moving checklist");
			m_Site.Link(MoveOutHelpLines.MODIFY_CONTACT, "Old contact link", 1);
			m_Site.Link(MoveOutHelpLines.MODIFY_CONTACT, "Kept contact link", 2);
			// Links on the other lines let the test prove that the dialog lists and saves only its
			// own line.
			SeedOtherLines(MoveOutHelpLines.MODIFY_CONTACT);
			// The other lines are snapshotted before any edit, so the comparison at the end shows
			// the dialog's Save left them alone.
			string others = m_Site.OtherLines(MoveOutHelpLines.MODIFY_CONTACT);
			const string grid = "gdModifyContact";

			Browser b = OpenDialog("tabPageModify", "gdDisplayModifySequence", "MoveOutSetupModifyContactConfiguration.aspx");
			Assert.True(b.Has("Old contact link") && b.Has("Kept contact link"), "The dialog lists its own line's links.");
			Assert.False(b.Has("Cancel contact link") || b.Has("Modify services link") || b.Has("Move out date link"), "The dialog lists only its own line.");

			// Add two: the second with a knowledge-base article picked through the search.
			b.Click("add|" + grid + "|_new_", grid + "$_new_$gcHelpLinkText=New link one");
			Assert.NotNull(b.RowKey(grid, "New link one"));
			// The typed text goes with the lookup click, so the picked article and the text are
			// both on the new line when it is added.
			b.Click("lookup|" + grid + "|_new_|gcKnowledgeBaseDescription", grid + "$_new_$gcHelpLinkText=New link two");
			Assert.EndsWith(KNOWLEDGEBASE_PAGE, b.Url);
			b.Click("link|gdKnowledgeBase|" + article + "|gcKnowledgeBaseDescription");
			Assert.EndsWith("/MoveOutSetupModifyContactConfiguration.aspx", b.Url);
			Assert.True(b.Has("Moving checklist"), "The picked article shows in the new row.");
			b.Click("add|" + grid + "|_new_");
			Assert.NotNull(b.RowKey(grid, "New link two"));

			// Change one, delete one.
			string kept = b.RowKey(grid, "Kept contact link");
			// Update changes the text in place, so this row keeps its place ahead of the added
			// links.
			b.Click("update|" + grid + "|" + kept, grid + "$" + kept + "$gcHelpLinkText=Kept contact link (changed)");
			Assert.NotNull(b.RowKey(grid, "Kept contact link (changed)"));
			b.Click("delete|" + grid + "|" + b.RowKey(grid, "Old contact link"));
			Assert.False(b.Has("Old contact link"), "A deleted link leaves the grid.");

			b.Click("btn|btnSave");
			Assert.EndsWith(MAIN_PAGE, b.Url);
			// KnowledgeBaseKey 1 is stored for rows without an article. Order: the changed link
			// comes first, after the delete, then the two added rows in the order they were added,
			// the last with the picked article's key.
			Assert.Equal("Kept contact link (changed):1|New link one:1|New link two:" + article, Links(MoveOutHelpLines.MODIFY_CONTACT));

			Browser again = OpenDialog("tabPageModify", "gdDisplayModifySequence", "MoveOutSetupModifyContactConfiguration.aspx");
			Assert.NotNull(again.RowKey(grid, "Kept contact link (changed)"));
			Assert.NotNull(again.RowKey(grid, "New link one"));
			Assert.NotNull(again.RowKey(grid, "New link two"));
			Assert.True(again.Has("Moving checklist"), "The stored article shows again.");
			Assert.False(again.Has("Old contact link"), "The deleted link stays deleted.");

			Assert.Equal(others, m_Site.OtherLines(MoveOutHelpLines.MODIFY_CONTACT));
			// A fresh session on the main page must still show the Initialize tab's own link.
			Browser main = new Browser(m_Site).Open("/");
			main.Click("tab|tabPageInitialize");
			Assert.True(main.Has("Move out date link"), "The Initialize tab still shows its links.");
		}

		/// <summary>
		/// The Modify services dialog edits the line named All; each case pairs a tab, its sequence
		/// grid, the dialog page, the dialog's grid id and the line it stores.
		/// </summary>
		[Theory]
		[InlineData("tabPageModify", "gdDisplayModifySequence", "MoveOutSetupModifyServicesConfiguration.aspx", "gdModifyServices", MoveOutHelpLines.All)]
		[InlineData("tabPageCancel", "gdDisplayCancelSequence", "MoveOutSetupCancelContactConfiguration.aspx", "gdCancelContact", MoveOutHelpLines.CANCELCONTACT)]
		[InlineData("tabPageCancel", "gdDisplayCancelSequence", "MoveOutSetupCancelServicesConfiguration.aspx", "gdCancelServices", MoveOutHelpLines.BILLINGCANCELSERVICES)]
		public void Dialog_SaveAndReopen_KeepsItsLinksAndLeavesOtherLines(string tab, string sections, string page, string grid, MoveOutHelpLines line)
		{
			m_Site.Reset();
			m_Site.Link(line, "Stored link", 1);
			SeedOtherLines(line);
			string others = m_Site.OtherLines(line);

			Browser b = OpenDialog(tab, sections, page);
			Assert.NotNull(b.RowKey(grid, "Stored link"));
			b.Click("add|" + grid + "|_new_", grid + "$_new_$gcHelpLinkText=Added link");
			b.Click("btn|btnSave");
			Assert.EndsWith(MAIN_PAGE, b.Url);
			// The added link has no article, so both rows store key 1, in grid order.
			Assert.Equal("Stored link:1|Added link:1", Links(line));

			Browser again = OpenDialog(tab, sections, page);
			Assert.NotNull(again.RowKey(grid, "Stored link"));
			Assert.NotNull(again.RowKey(grid, "Added link"));
			Assert.Equal(others, m_Site.OtherLines(line));
		}

		/// <summary>
		/// Close must throw away both an added row and a delete.
		/// </summary>
		[Fact]
		public void CancelContact_Close_DiscardsTheChanges()
		{
			m_Site.Reset();
			m_Site.Link(MoveOutHelpLines.CANCELCONTACT, "Stored link", 1);

			Browser b = OpenDialog("tabPageCancel", "gdDisplayCancelSequence", "MoveOutSetupCancelContactConfiguration.aspx");
			b.Click("add|gdCancelContact|_new_", "gdCancelContact$_new_$gcHelpLinkText=Not saved");
			b.Click("delete|gdCancelContact|" + b.RowKey("gdCancelContact", "Stored link"));
			b.Click("btn|btnClose");
			Assert.EndsWith(MAIN_PAGE, b.Url);
			Assert.Equal("Stored link:1", Links(MoveOutHelpLines.CANCELCONTACT));
		}

		/// <summary>Opens the main page's tab and follows the section grid's Configure links until the dialog of that page shows.</summary>
		private Browser OpenDialog(string tab, string sectionGrid, string page)
		{
			Browser b = new Browser(m_Site).Open("/");
			b.Click("tab|" + tab);
			// Collects every Configure command of the section grid, in page order.
			string[] links = Regex.Matches(b.Html, "value=\"(link\\|" + sectionGrid + "\\|[^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
			Assert.NotEmpty(links);
			foreach (string link in links)
			{
				// Each command opens some dialog; a wrong one is closed so that the next link is
				// clicked from the main page.
				b.Click(link);
				if (b.Url.EndsWith("/" + page))
				{
					return b;
				}
				b.Click("btn|btnClose");
			}
			// Reached only when no Configure link leads to the page, so a renamed page fails with
			// this message rather than a null browser.
			throw new InvalidOperationException("No Configure link of " + sectionGrid + " opens " + page + ".");
		}

		/// <summary>One stored link on each of the other dialog lines and on the Initialize tab's move-out date line.</summary>
		private void SeedOtherLines(MoveOutHelpLines except)
		{
			// The excluded line is left for the test to seed itself, so it gets no extra row.
			if (except != MoveOutHelpLines.MODIFY_CONTACT) m_Site.Link(MoveOutHelpLines.MODIFY_CONTACT, "Modify contact link", 1);
			if (except != MoveOutHelpLines.All) m_Site.Link(MoveOutHelpLines.All, "Modify services link", 1);
			if (except != MoveOutHelpLines.CANCELCONTACT) m_Site.Link(MoveOutHelpLines.CANCELCONTACT, "Cancel contact link", 1);
			if (except != MoveOutHelpLines.BILLINGCANCELSERVICES) m_Site.Link(MoveOutHelpLines.BILLINGCANCELSERVICES, "Cancel services link", 1);
			// The Initialize date-prompt link is always seeded with an article of its own.
			m_Site.Link(MoveOutHelpLines.MODOUTDATEPROMPT, "Move out date link", 1, m_Site.Article("Move out date article"));
		}

		/// <summary>The line's stored links as "text:article" in display order, joined by "|".</summary>
		private string Links(MoveOutHelpLines line)
		{
			// Unlike the main page's helper, display order is left out, so only text and article
			// are compared.
			return Convert.ToString(m_Site.Scalar("SELECT group_concat(x, '|') FROM (SELECT HelpLinkText || ':' || KnowledgeBaseKey AS x FROM MoveOutHelp "
				+ "WHERE MoveOutLine = @p0 ORDER BY DisplayOrder, MoveOutHelpKey)", (int)line));
		}

	}
}
