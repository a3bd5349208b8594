using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace Welririx.Billing.Tests
{
	/// <summary>
	/// The six section dialogs opened from the Configure links of the Initialize tab's display-sequence
	/// grid (issue 6): each edits the help links of its own lines; Save stores them and returns to the
	/// main page, Close discards them. The dialogs share one machinery, so one dialog is tried in full
	/// and the others by a save and a reopening.
	/// </summary>
	[Collection("Site")]
	public class SectionDialogTests
	{
		private const string MAIN_PAGE = "/ManageMoveOutSetup.aspx";
		private const string KNOWLEDGEBASE_PAGE = "/CRMKnowledgeBaseSearch.aspx";
		private const string FORWARDING_CONTACT_PAGE = "MoveOutSetupForwardingContactInformation.aspx";

		private readonly SiteFixture m_Site;

		public SectionDialogTests(SiteFixture site)
		{
			m_Site = site;
		}

		[Fact]
		public void ForwardingContact_AddPickChangeReorderDeleteSave_ReopeningShowsThemAndTheMainPageKeepsItsTypedValue()
		{
			m_Site.Reset();
			int article = m_Site.Article("Forwarding your mail");
			m_Site.Link(MoveOutHelpLines.ForwardingContactHeading, "Old link", 1);
			m_Site.Link(MoveOutHelpLines.ForwardingContactHeading, "Kept link", 2);
			m_Site.Link(MoveOutHelpLines.ConfirmContactHeading, "Other line link", 1);
			string others = m_Site.OtherLines(MoveOutHelpLines.ForwardingContactHeading);
			const string line = "ForwardingContactHeading", grid = "gd" + line;

			Browser b = OpenDialog(FORWARDING_CONTACT_PAGE, "ebMoveOutDatePrompt=When do you move out?");
			Assert.True(b.Has("Old link") && b.Has("Kept link"), "The dialog lists its line's stored links.");
			Assert.False(b.Has("Other line link"), "The dialog lists only its own line.");

			// Add a link whose article is picked through the knowledge-base search.
			b.Click("lookup|" + grid + "|_new_|gcKnowledgeBaseDescription" + line, grid + "$_new_$gcHelpLinkText" + line + "=New link");
			Assert.EndsWith(KNOWLEDGEBASE_PAGE, b.Url);
			b.Click("link|gdKnowledgeBase|" + article + "|gcKnowledgeBaseDescription");
			Assert.EndsWith("/" + FORWARDING_CONTACT_PAGE, b.Url);
			Assert.True(b.Has("Forwarding your mail"), "The picked article shows in the new row.");
			b.Click("add|" + grid + "|_new_");
			string added = b.RowKey("gd" + line, "New link");
			Assert.NotNull(added);

			// Change one, move the new one up, delete one: the grid keeps the order it was given.
			string kept = b.RowKey("gd" + line, "Kept link");
			b.Click("update|" + grid + "|" + kept, grid + "$" + kept + "$gcHelpLinkText" + line + "=Kept link (changed)");
			b.Click("up|" + grid + "|" + added);
			b.Click("delete|" + grid + "|" + b.RowKey("gd" + line, "Old link"));
			Assert.False(b.Has("Old link"), "A deleted link leaves the grid.");
			Assert.True(b.Html.IndexOf("New link") < b.Html.IndexOf("Kept link (changed)"), "The moved link stays above.");

			b.Click("btn|BtnSave");
			Assert.EndsWith(MAIN_PAGE, b.Url);
			Assert.Equal("When do you move out?", b.Value("ebMoveOutDatePrompt"));
			Assert.Equal("New link:" + article + "|Kept link (changed):1", Links(MoveOutHelpLines.ForwardingContactHeading));
			Assert.Equal(others, m_Site.OtherLines(MoveOutHelpLines.ForwardingContactHeading));

			b = OpenDialog(FORWARDING_CONTACT_PAGE);
			Assert.NotNull(b.RowKey("gd" + line, "New link"));
			Assert.True(b.Html.IndexOf("New link") < b.Html.IndexOf("Kept link (changed)"), "The stored order shows.");
			Assert.True(b.Has("Forwarding your mail"), "The stored article shows.");
			Assert.False(b.Has("Old link"), "The deleted link stays deleted.");
		}

		[Fact]
		public void ForwardingContact_Close_DiscardsTheChanges()
		{
			m_Site.Reset();
			m_Site.Link(MoveOutHelpLines.ForwardingContactHeading, "Stored link", 1);
			const string line = "ForwardingContactHeading", grid = "gd" + line;

			Browser b = OpenDialog(FORWARDING_CONTACT_PAGE, "ebMoveOutDatePrompt=Typed, not saved");
			b.Click("add|" + grid + "|_new_", grid + "$_new_$gcHelpLinkText" + line + "=Not saved");
			b.Click("delete|" + grid + "|" + b.RowKey("gd" + line, "Stored link"));
			b.Click("btn|BtnClose");
			Assert.EndsWith(MAIN_PAGE, b.Url);
			Assert.Equal("Typed, not saved", b.Value("ebMoveOutDatePrompt"));
			Assert.Equal("Stored link:1", Links(MoveOutHelpLines.ForwardingContactHeading));

			b = OpenDialog(FORWARDING_CONTACT_PAGE);
			Assert.NotNull(b.RowKey("gd" + line, "Stored link"));
			Assert.False(b.Has("Not saved"), "Closed edits are gone.");
		}

		/// <summary>Each grid (id "gd" + line) shows its stored link; one link added to each is stored on save.</summary>
		[Theory]
		[InlineData("MoveOutSetupConfirmContactInformation.aspx", "Seasonal", MoveOutHelpLines.ConfirmContactHeading, MoveOutHelpLines.SeasonalAddressHeading)]
		[InlineData("MoveOutSetupForwardingInformation.aspx", "Example : Where should we send", MoveOutHelpLines.MOVEOUTFORWARD)]
		[InlineData("MoveOutSetupAccountPreferences.aspx", "Example : Would you like to pay", MoveOutHelpLines.AccountPreferencesHeading, MoveOutHelpLines.DirectDebitPrompt)]
		[InlineData("MoveOutSetupMoveOutInstructions.aspx", "<option value=\"ELECTRIC\">", MoveOutHelpLines.MoveOutHeading)]
		[InlineData("MoveOutSetupNewAccountServices.aspx", "<option value=\"ELECTRIC\">", MoveOutHelpLines.PROVIDEDSERVICES, MoveOutHelpLines.OPTIONALSERVICES)]
		public void Dialog_SaveAndReopen_KeepsTheLinksOfItsLines(string page, string shows, params MoveOutHelpLines[] lines)
		{
			m_Site.Reset();
			foreach (MoveOutHelpLines line in lines) m_Site.Link(line, "Stored " + line, 1);
			m_Site.Link(MoveOutHelpLines.ForwardingContactHeading, "Other line link", 1);
			string others = m_Site.OtherLines(lines);

			Browser b = OpenDialog(page);
			Assert.True(b.Has(shows), "The dialog shows " + shows + ".");
			Assert.False(b.Has("Other line link"), "The dialog lists only its own lines.");
			foreach (MoveOutHelpLines line in lines)
			{
				Assert.NotNull(b.RowKey("gd" + line.ToString(), "Stored " + line));
				b.Click("add|gd" + line + "|_new_", "gd" + line + "$_new_$gcHelpLinkText" + line + "=Added " + line);
			}
			b.Click("btn|BtnSave");
			Assert.EndsWith(MAIN_PAGE, b.Url);
			foreach (MoveOutHelpLines line in lines)
			{
				Assert.Equal("Stored " + line + ":1|Added " + line + ":1", Links(line));
			}
			Assert.Equal(others, m_Site.OtherLines(lines));

			b = OpenDialog(page);
			foreach (MoveOutHelpLines line in lines)
			{
				Assert.NotNull(b.RowKey("gd" + line.ToString(), "Added " + line));
			}
		}

		/// <summary>Opens the main page and follows the display-sequence grid's Configure links until the
		/// dialog of that page shows; the fields are posted with the first click.</summary>
		private Browser OpenDialog(string page, params string[] fields)
		{
			Browser b = new Browser(m_Site).Open("/");
			string[] links = Regex.Matches(b.Html, "value=\"(link\\|gdDisplaySequence\\|[^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
			Assert.NotEmpty(links);
			foreach (string link in links)
			{
				b.Click(link, fields);
				if (b.Url.EndsWith("/" + page))
				{
					return b;
				}
				b.Click("btn|BtnClose");
				fields = new string[0];
			}
			throw new InvalidOperationException("No Configure link of gdDisplaySequence opens " + page + ".");
		}

		/// <summary>The line's stored links as "text:article" in display order, joined by "|".</summary>
		private string Links(MoveOutHelpLines line)
		{
			return Convert.ToString(m_Site.Scalar("SELECT group_concat(x, '|') FROM (SELECT HelpLinkText || ':' || KnowledgeBaseKey AS x FROM MoveOutHelp "
				+ "WHERE MoveOutLine = @p0 ORDER BY DisplayOrder, MoveOutHelpKey)", (int)line));
		}

	}
}
