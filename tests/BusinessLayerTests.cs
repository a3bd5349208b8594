/*
 * Tests for the billing business classes, run against the store that the connection string
 * "Welririx" points to, with |DataDirectory| redirected to a temporary folder for each test class.
 * xUnit builds StoreFixture once before the first test of the class, so that redirection is in
 * place before any test opens the store. Each test writes through one business class and reads
 * back through another: help rows go in through setup or help updates and come out by line, and
 * reading rules and schemes are loaded by key or code. HelpTable and AddRow build the same help
 * DataTable the applets pass in, so the mode column is what chooses each row's action.
 */
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;
using Welririx.Billing;
using Welririx.Core;
using Xunit;

namespace Welririx.Billing.Tests
{
	/// <summary>Points |DataDirectory| (and so the store) at a fresh temporary folder for the test class.</summary>
	public class StoreFixture : IDisposable
	{
		/// <summary>
		/// The Guid in "N" form (32 hex digits, no dashes) gives every fixture its own folder, so
		/// separate runs never share a store.
		/// </summary>
		private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "MoveOutSetupTests-" + Guid.NewGuid().ToString("N"));

		public StoreFixture()
		{
			Directory.CreateDirectory(m_Folder);
			// The trailing separator lets a connection string join |DataDirectory| directly to a
			// file name.
			AppDomain.CurrentDomain.SetData("DataDirectory", m_Folder + Path.DirectorySeparatorChar);
		}

		public void Dispose()
		{
			// An IOException is swallowed so that a store file still held open cannot fail
			// teardown; the folder then stays behind.
			try { Directory.Delete(m_Folder, true); } catch (IOException) { }
		}
	}

	public class BusinessLayerTests : IClassFixture<StoreFixture>
	{
		/// <summary>
		/// Asking for the fixture is what makes xUnit create it before this class's tests run.
		/// </summary>
		public BusinessLayerTests(StoreFixture store) { }

		/// <summary>The help table as the applets build it; the mode column's default becomes "0".</summary>
		private static DataTable HelpTable()
		{
			DataTable table = new DataTable();
			DataColumn id = table.Columns.Add("gcMoveOutHelpID", typeof(int));
			id.AutoIncrement = true;
			// Rows added to the table are numbered 1000, 1001 and so on, so each has a primary key
			// before it is stored.
			id.AutoIncrementSeed = 1000;
			table.PrimaryKey = new[] { id };
			table.Columns.Add("gcMoveOutHelpKey", typeof(int));
			table.Columns.Add("gcHelpLinkText", typeof(string));
			table.Columns.Add("gcKnowledgeBaseKey", typeof(int));
			table.Columns.Add("gcKnowledgeBaseDescription", typeof(string));
			table.Columns.Add("gcMoveOutLine", typeof(string));
			table.Columns.Add("gcDisplayOrder", typeof(int));
			table.Columns.Add("gcMoveOutHelpMode", typeof(string)).DefaultValue = MoveOutSetupMode.NONE;
			return table;
		}

		private static DataRow AddRow(DataTable table, int key, string text, MoveOutHelpLines line, int order, object mode)
		{
			DataRow row = table.NewRow();
			row["gcMoveOutHelpKey"] = key;
			row["gcHelpLinkText"] = text;
			// Every help row is written with knowledge-base key 0; HelpRowsFollowTheirMode expects
			// such rows to load back with key 1.
			row["gcKnowledgeBaseKey"] = 0;
			row["gcMoveOutLine"] = line;
			row["gcDisplayOrder"] = order;
			// A null mode leaves the column's default, so that row carries no action.
			if (mode != null) row["gcMoveOutHelpMode"] = mode;
			table.Rows.Add(row);
			return row;
		}

		private static IMoveOutHelp[] Help(MoveOutHelpLines line)
		{
			MoveOutHelpCollection help = new MoveOutHelpCollection();
			Assert.True(help.LoadMoveOutHelp(line).IsSuccess);
			return help.Cast<IMoveOutHelp>().ToArray();
		}

		[Fact]
		public void HelpRowsFollowTheirMode()
		{
			// Added through UpdateMoveOutSetup, which also saves the setup record.
			MoveOutSetup setup = new MoveOutSetup();
			Assert.True(setup.Add().IsSuccess);
			setup.MaxTenantIntervalDays = 42;
			DataTable added = HelpTable();
			// ADD is given as the enum, as "add" and as "ADD", and all three count as adds; the
			// fourth row, with no mode, must not be stored.
			AddRow(added, 0, "one", MoveOutHelpLines.CANCELCONTACT, 1, MoveOutSetupMode.ADD);
			AddRow(added, 0, "two", MoveOutHelpLines.CANCELCONTACT, 2, "add");
			AddRow(added, 0, "three", MoveOutHelpLines.CANCELCONTACT, 3, "ADD");
			AddRow(added, 0, "ignored", MoveOutHelpLines.CANCELCONTACT, 4, null);
			Assert.True(setup.UpdateMoveOutSetup(added).IsSuccess);
			MoveOutSetup stored = new MoveOutSetup { MoveOutSetupKey = setup.MoveOutSetupKey };
			Assert.True(stored.LoadByKey().IsSuccess);
			Assert.Equal(42, stored.MaxTenantIntervalDays);
			IMoveOutHelp[] help = Help(MoveOutHelpLines.CANCELCONTACT);
			Assert.Equal(new[] { "one", "two", "three" }, help.Select(h => h.HelpLinkText));
			Assert.Equal(1, help[0].KnowledgeBase.KnowledgeBaseKey);

			// Changed through ManageMoveOutHelp with the DELETE row hidden by the view, as the
			// single-grid applets do. NONE and "0" rows change nothing.
			DataTable changed = HelpTable();
			// The first row keeps its key but gets new text; its order 2 still sorts it before
			// "three", which keeps order 3.
			AddRow(changed, help[0].MoveOutHelpKey, "one changed", MoveOutHelpLines.CANCELCONTACT, 2, MoveOutSetupMode.UPDATE);
			// This DELETE row is hidden by the row filter below, yet "two" is expected to be gone,
			// so ManageMoveOutHelp must read the table's rows and not its view.
			AddRow(changed, help[1].MoveOutHelpKey, "two", MoveOutHelpLines.CANCELCONTACT, 2, MoveOutSetupMode.DELETE);
			AddRow(changed, help[2].MoveOutHelpKey, "three changed", MoveOutHelpLines.CANCELCONTACT, 1, MoveOutSetupMode.NONE);
			AddRow(changed, help[2].MoveOutHelpKey, "three changed", MoveOutHelpLines.CANCELCONTACT, 1, "0");
			// Every row is marked Unchanged, so only the mode column can decide what each row
			// does.
			changed.AcceptChanges();
			changed.DefaultView.RowFilter = "gcMoveOutHelpMode <> 'DELETE'";
			Assert.True(new MoveOutHelp().ManageMoveOutHelp(changed).IsSuccess);
			Assert.Equal(new[] { "one changed", "three" }, Help(MoveOutHelpLines.CANCELCONTACT).Select(h => h.HelpLinkText));
		}

		[Fact]
		public void DisplaySequenceHasEverySectionSortedByOrder()
		{
			// The orders run 6 down to 1 against the property order, so the sorted sequence must
			// list the sections in reverse.
			MoveOutSetup setup = new MoveOutSetup
			{
				FowardingContactSectionOrder = 6, ConfirmContactSectionOrder = 5, ForwardingInformationSectionOrder = 4,
				AccountPreferencesSectionOrder = 3, MoveOutInstructionsSectionOrder = 2, NewAccountServicesSectionOrder = 1
			};
			DataTable sequence = null;
			// Passing null shows that GetDisplaySequence builds the table itself.
			Assert.True(setup.GetDisplaySequence(ref sequence).IsSuccess);
			Assert.Equal(Enumerable.Range(1, 6), sequence.Rows.Cast<DataRow>().Select(r => (int)r["gcSectionOrder"]));
			Assert.Equal(Enum.GetNames(typeof(MoveOutSetupConfiguration)).Reverse(),
				sequence.Rows.Cast<DataRow>().Select(r => (string)r["gcSectionId"]));
		}

		[Fact]
		public void LoadMoveOutHelpLoadsExactlyThatLine()
		{
			DataTable table = HelpTable();
			// Rows for All are mixed with a MODIFY_CONTACT row and given out of order; the load
			// must return only the All rows, by display order.
			AddRow(table, 0, "all second", MoveOutHelpLines.All, 2, MoveOutSetupMode.ADD);
			AddRow(table, 0, "modify contact", MoveOutHelpLines.MODIFY_CONTACT, 1, MoveOutSetupMode.ADD);
			AddRow(table, 0, "all first", MoveOutHelpLines.All, 1, MoveOutSetupMode.ADD);
			Assert.True(new MoveOutHelp().ManageMoveOutHelp(table).IsSuccess);
			IMoveOutHelp[] help = Help(MoveOutHelpLines.All);
			Assert.Equal(new[] { "all first", "all second" }, help.Select(h => h.HelpLinkText));
			Assert.All(help, h => Assert.Equal(MoveOutHelpLines.All, h.MoveOutLine));
		}

		[Fact]
		public void MissingKeysLoadAsNoDataFound()
		{
			// 9999 exists in no fresh store; a missing key must count as success flagged
			// NoDataFound, not as a failure.
			Result setup = new MoveOutSetup { MoveOutSetupKey = 9999 }.LoadByKey();
			Assert.True(setup.IsSuccess && setup.IsNoDataFound);
			Result rule = new MoveOutReadingRule { MoveOutReadingRuleKey = 9999 }.LoadByKey();
			Assert.True(rule.IsSuccess && rule.IsNoDataFound);
			// The key is never set here, so LoadByKey must reset the rule to its defaults: the 3
			// becomes 0 and the definition None, without NoDataFound.
			MoveOutReadingRule newRule = new MoveOutReadingRule { DaysFromMoveOutDate = 3 };
			Result defaults = newRule.LoadByKey();
			Assert.True(defaults.IsSuccess && !defaults.IsNoDataFound);
			Assert.Equal(FindMeterReadingRule.None, newRule.RuleDefinition);
			Assert.Equal(0, newRule.DaysFromMoveOutDate);
		}

		[Fact]
		public void ReadingRuleIsDirtyComparesValues()
		{
			MoveOutReadingRule added = new MoveOutReadingRule
			{
				RuleDefinition = FindMeterReadingRule.DaysPrior, DaysFromMoveOutDate = 5, CalculateDaysType = CalculateDaysType_CB.Business
			};
			Assert.True(added.Add().IsSuccess);
			MoveOutReadingRule rule = new MoveOutReadingRule { MoveOutReadingRuleKey = added.MoveOutReadingRuleKey };
			Assert.True(rule.LoadByKey().IsSuccess);
			rule.DaysFromMoveOutDate = 5;
			// The test expects BUSINESS to equal the stored Business, so neither field counts as
			// dirty.
			rule.CalculateDaysType = CalculateDaysType_CB.BUSINESS;
			Assert.False(rule.IsDirty("DaysFromMoveOutDate") || rule.IsDirty("CalculateDaysType"));
			rule.DaysFromMoveOutDate = 6;
			rule.CalculateDaysType = CalculateDaysType_CB.Calendar;
			Assert.True(rule.IsDirty("DaysFromMoveOutDate") && rule.IsDirty("CalculateDaysType"));
			// Putting back the loaded 5 clears the flag, so IsDirty compares against the loaded
			// value and does not just record that a value was set.
			rule.DaysFromMoveOutDate = 5;
			Assert.False(rule.IsDirty("DaysFromMoveOutDate"));
		}

		[Fact]
		public void SchemesAreFoundByCode()
		{
			DelinquencySchemeCollection schemes = new DelinquencySchemeCollection();
			// Loading on the still empty store must succeed, and it runs before the raw insert,
			// which needs the DelinquencyScheme table to exist.
			Assert.True(schemes.LoadDelinquencySchemes("LATE").IsSuccess);
			using (SqliteConnection connection = new SqliteConnection(ConfigurationManager.ConnectionStrings["Welririx"].ConnectionString))
			using (SqliteCommand command = new SqliteCommand("INSERT INTO DelinquencyScheme (Code, GroupCode, DelinquencySetupName) "
				+ "VALUES ('LATE', 'G1', 'S1'), ('OTHER', 'G1', 'S1'), ('LATE', 'G2', 'S2')", connection))
			{
				connection.Open();
				command.ExecuteNonQuery();
			}
			Assert.True(schemes.LoadDelinquencySchemes("LATE").IsSuccess);
			// Only the two LATE rows come back, in insertion order: G1, then G2 with setup S2.
			Assert.Equal(new[] { "G1", "G2" }, Enumerable.Range(0, schemes.Count).Select(i => schemes[i].Group.Code));
			Assert.Equal("S2", schemes[1].Group.DelinquencySetup.DelinquencySetupName);
			Assert.True(schemes[0].SchemeKey > 1);
			// An empty code must find nothing, and the count dropping from 2 to 0 shows that each
			// load replaces the collection's earlier contents.
			Assert.True(schemes.LoadDelinquencySchemes("").IsSuccess);
			Assert.Equal(0, schemes.Count);
		}
	}
}
