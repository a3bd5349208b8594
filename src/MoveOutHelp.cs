using System;
using System.Data;
using Mono.Data.Sqlite;
using Welririx.Core;
using Welririx.CRM;

namespace Welririx.Billing
{
	/// <summary>
	/// A help link shown on one move-out line (moniker Welririx.Billing.MoveOutHelp). Help links are
	/// global: they belong to no setup record.
	/// </summary>
	public class MoveOutHelp : IMoveOutHelp
	{
		private string m_HelpLinkText = "";
		private readonly KnowledgeBase m_KnowledgeBase = new KnowledgeBase();

		public int MoveOutHelpKey { get; set; }

		public string HelpLinkText
		{
			get { return m_HelpLinkText; }
			set { m_HelpLinkText = value ?? ""; }
		}

		/// <summary>The linked article; never null. Key 1 is "no article".</summary>
		public KnowledgeBase KnowledgeBase
		{
			get { return m_KnowledgeBase; }
		}

		public MoveOutHelpLines MoveOutLine { get; set; }
		public int DisplayOrder { get; set; }

		/// <summary>
		/// Applies the help rows of the table by their gcMoveOutHelpMode. The object's own fields are
		/// not used.
		/// </summary>
		public Result ManageMoveOutHelp(DataTable moveOutHelp)
		{
			Result res = Result.Success;
			try
			{
				using (SqliteConnection connection = MoveOutSetupStore.Open())
				using (SqliteTransaction transaction = connection.BeginTransaction())
				{
					res += Apply(connection, transaction, moveOutHelp);
					if (res.IsSuccess)
					{
						transaction.Commit();
					}
				}
			}
			catch (Exception e)
			{
				res += new Result(this, MoveOutSetupStore.FAILEDStore, ResultSeverity.Error,
					"Unable to save the move out help.", e);
			}
			return res;
		}

		/// <summary>
		/// Applies each row of the table (every row of Rows, whatever the DefaultView shows) by its
		/// gcMoveOutHelpMode, parsed ignoring case (null, empty and "0" are NONE): ADD inserts the
		/// line, text, article key and display order; UPDATE rewrites them for gcMoveOutHelpKey;
		/// DELETE removes gcMoveOutHelpKey. Article keys of 1 or less are stored as 1 (no article).
		/// Shared by ManageMoveOutHelp and MoveOutSetup.UpdateMoveOutSetup.
		/// </summary>
		internal static Result Apply(SqliteConnection connection, SqliteTransaction transaction, DataTable moveOutHelp)
		{
			Result res = Result.Success;
			foreach (DataRow row in moveOutHelp.Rows)
			{
				string mode = Converter.CastToString(row["gcMoveOutHelpMode"]);
				MoveOutSetupMode eMode = mode.Length == 0 ? MoveOutSetupMode.NONE
					: (MoveOutSetupMode)Enum.Parse(typeof(MoveOutSetupMode), mode, true);
				int key = Converter.CastToInt(row["gcMoveOutHelpKey"]);
				string sql = null;
				switch (eMode)
				{
					case MoveOutSetupMode.ADD:
						sql = "INSERT INTO MoveOutHelp (MoveOutLine, HelpLinkText, KnowledgeBaseKey, DisplayOrder) "
							+ "VALUES (@MoveOutLine, @HelpLinkText, @KnowledgeBaseKey, @DisplayOrder)";
						break;
					case MoveOutSetupMode.UPDATE:
						sql = "UPDATE MoveOutHelp SET MoveOutLine = @MoveOutLine, HelpLinkText = @HelpLinkText, "
							+ "KnowledgeBaseKey = @KnowledgeBaseKey, DisplayOrder = @DisplayOrder WHERE MoveOutHelpKey = @MoveOutHelpKey";
						break;
					case MoveOutSetupMode.DELETE:
						sql = "DELETE FROM MoveOutHelp WHERE MoveOutHelpKey = @MoveOutHelpKey";
						break;
				}
				if (sql != null)
				{
					using (SqliteCommand command = MoveOutSetupStore.Command(connection, transaction, sql,
						"@MoveOutHelpKey", key,
						"@MoveOutLine", (int)(MoveOutHelpLines)Enum.Parse(typeof(MoveOutHelpLines), Converter.CastToString(row["gcMoveOutLine"])),
						"@HelpLinkText", Converter.CastToString(row["gcHelpLinkText"]),
						"@KnowledgeBaseKey", Math.Max(1, Converter.CastToInt(row["gcKnowledgeBaseKey"])),
						"@DisplayOrder", Converter.CastToInt(row["gcDisplayOrder"])))
					{
						command.ExecuteNonQuery();
					}
				}
			}
			return res;
		}
	}
}
