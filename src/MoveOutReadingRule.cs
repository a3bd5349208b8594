using System;
using System.Collections.Generic;
using System.Data;
using Mono.Data.Sqlite;
using Welririx.Core;

namespace Welririx.Billing
{
	/// <summary>
	/// A move-out meter reading rule (moniker Welririx.Billing.MoveOutReadingRule). Key 1 is the
	/// stored "none" row, so keys of 1 or less mean a new rule.
	/// </summary>
	public class MoveOutReadingRule : IMoveOutReadingRule
	{
		internal const string SELECTRule = "SELECT MoveOutReadingRuleKey, RuleOrder, RuleDefinition, CalculateDaysType, DaysFromMoveOutDate FROM MoveOutReadingRule";

		/// <summary>The stored field values as of the last load, add, update or clear (for IsDirty).</summary>
		private Dictionary<string, object> m_Stored;

		public MoveOutReadingRule()
		{
			m_Stored = Fields();
		}

		public int MoveOutReadingRuleKey { get; set; }
		public int RuleOrder { get; set; }
		public FindMeterReadingRule RuleDefinition { get; set; }
		public CalculateDaysType_CB CalculateDaysType { get; set; }
		public int DaysFromMoveOutDate { get; set; }

		/// <summary>The stored fields by property name, enums as numbers.</summary>
		private Dictionary<string, object> Fields()
		{
			return new Dictionary<string, object>
			{
				{ "RuleOrder", RuleOrder },
				{ "RuleDefinition", (int)RuleDefinition },
				{ "CalculateDaysType", (int)CalculateDaysType },
				{ "DaysFromMoveOutDate", DaysFromMoveOutDate }
			};
		}

		/// <summary>Sets every field from a row of SELECTRule.</summary>
		internal void Read(IDataRecord record)
		{
			MoveOutReadingRuleKey = Converter.CastToInt(record["MoveOutReadingRuleKey"]);
			RuleOrder = Converter.CastToInt(record["RuleOrder"]);
			RuleDefinition = (FindMeterReadingRule)Converter.CastToInt(record["RuleDefinition"]);
			CalculateDaysType = (CalculateDaysType_CB)Converter.CastToInt(record["CalculateDaysType"]);
			DaysFromMoveOutDate = Converter.CastToInt(record["DaysFromMoveOutDate"]);
			m_Stored = Fields();
		}

		/// <summary>Runs one statement with the key and every field as parameters.</summary>
		private int Execute(SqliteConnection connection, string sql)
		{
			using (SqliteCommand command = MoveOutSetupStore.Command(connection, null, sql,
				"@MoveOutReadingRuleKey", MoveOutReadingRuleKey,
				"@RuleOrder", RuleOrder,
				"@RuleDefinition", (int)RuleDefinition,
				"@CalculateDaysType", (int)CalculateDaysType,
				"@DaysFromMoveOutDate", DaysFromMoveOutDate))
			{
				return command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Loads the rule of MoveOutReadingRuleKey; Result.NoDataFound (a success) when there is none.
		/// A key of 1 or less (a new rule) succeeds with the default values.
		/// </summary>
		public Result LoadByKey()
		{
			Result res = Result.Success;
			int key = MoveOutReadingRuleKey;
			Clear();
			MoveOutReadingRuleKey = key;
			if (key <= 1)
			{
				return res;
			}
			List<object> found = new List<object>();
			res += MoveOutSetupStore.Load(found, record => { Read(record); return this; }, this, "Unable to load the move out reading rule.",
				SELECTRule + " WHERE MoveOutReadingRuleKey = @MoveOutReadingRuleKey", "@MoveOutReadingRuleKey", key);
			if (res.IsSuccess && found.Count == 0)
			{
				res += Result.NoDataFound;
			}
			return res;
		}

		/// <summary>Inserts the rule and stores the new key on the object.</summary>
		public Result Add()
		{
			Result res = Result.Success;
			try
			{
				using (SqliteConnection connection = MoveOutSetupStore.Open())
				{
					Execute(connection, "INSERT INTO MoveOutReadingRule (RuleOrder, RuleDefinition, CalculateDaysType, DaysFromMoveOutDate) "
						+ "VALUES (@RuleOrder, @RuleDefinition, @CalculateDaysType, @DaysFromMoveOutDate)");
					MoveOutReadingRuleKey = MoveOutSetupStore.LastInsertKey(connection, null);
				}
				m_Stored = Fields();
			}
			catch (Exception e)
			{
				res += new Result(this, MoveOutSetupStore.FAILEDStore, ResultSeverity.Error,
					"Unable to add the move out reading rule.", e);
			}
			return res;
		}

		/// <summary>Writes every field of the rule of MoveOutReadingRuleKey.</summary>
		public Result Update()
		{
			Result res = Result.Success;
			try
			{
				using (SqliteConnection connection = MoveOutSetupStore.Open())
				{
					if (MoveOutReadingRuleKey <= 1 || Execute(connection, "UPDATE MoveOutReadingRule SET RuleOrder = @RuleOrder, "
						+ "RuleDefinition = @RuleDefinition, CalculateDaysType = @CalculateDaysType, "
						+ "DaysFromMoveOutDate = @DaysFromMoveOutDate WHERE MoveOutReadingRuleKey = @MoveOutReadingRuleKey") == 0)
					{
						res += new Result(this, MoveOutSetupStore.NOTFOUNDRecord, ResultSeverity.Error,
							"The move out reading rule " + MoveOutReadingRuleKey + " is not stored.");
					}
				}
				if (res.IsSuccess)
				{
					m_Stored = Fields();
				}
			}
			catch (Exception e)
			{
				res += new Result(this, MoveOutSetupStore.FAILEDStore, ResultSeverity.Error,
					"Unable to update the move out reading rule.", e);
			}
			return res;
		}

		/// <summary>Deletes the rule of MoveOutReadingRuleKey; nothing happens for a key of 1 or less.</summary>
		public Result Delete()
		{
			Result res = Result.Success;
			if (MoveOutReadingRuleKey <= 1)
			{
				return res;
			}
			try
			{
				using (SqliteConnection connection = MoveOutSetupStore.Open())
				{
					Execute(connection, "DELETE FROM MoveOutReadingRule WHERE MoveOutReadingRuleKey = @MoveOutReadingRuleKey");
				}
			}
			catch (Exception e)
			{
				res += new Result(this, MoveOutSetupStore.FAILEDStore, ResultSeverity.Error,
					"Unable to delete the move out reading rule.", e);
			}
			return res;
		}

		/// <summary>Resets every field and the change tracking.</summary>
		public Result Clear()
		{
			MoveOutReadingRuleKey = 0;
			RuleOrder = 0;
			RuleDefinition = FindMeterReadingRule.None;
			CalculateDaysType = CalculateDaysType_CB.None;
			DaysFromMoveOutDate = 0;
			m_Stored = Fields();
			return Result.Success;
		}

		/// <summary>
		/// True when the named property's current value differs from its value at the last load, add,
		/// update or clear. Assigning the same value again does not make it dirty.
		/// </summary>
		public bool IsDirty(string propertyName)
		{
			object stored;
			return m_Stored.TryGetValue(propertyName, out stored) && !Equals(stored, Fields()[propertyName]);
		}
	}
}
