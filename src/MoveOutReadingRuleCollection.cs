using System;
using System.Collections;
using System.Collections.Generic;
using Welririx.Core;

namespace Welririx.Billing
{
	/// <summary>
	/// The stored reading rules (moniker Welririx.Billing.MoveOutReadingRuleCollection); enumerates
	/// MoveOutReadingRule. The "none" row (key 1) is never loaded.
	/// </summary>
	public class MoveOutReadingRuleCollection : IMoveOutReadingRuleCollection
	{
		private static readonly string[] m_OrderColumns = { "MoveOutReadingRuleKey", "RuleOrder", "RuleDefinition", "CalculateDaysType", "DaysFromMoveOutDate" };

		private readonly List<MoveOutReadingRule> m_Items = new List<MoveOutReadingRule>();
		private string m_OrderBy = "MoveOutReadingRuleKey";

		public int Count
		{
			get { return m_Items.Count; }
		}

		/// <summary>Names the column Load sorts by; a name that is not a rule column is ignored.</summary>
		public void SetOrderBy(string orderBy)
		{
			if (Array.IndexOf(m_OrderColumns, orderBy) >= 0)
			{
				m_OrderBy = orderBy;
			}
		}

		/// <summary>Loads every rule, sorted by the SetOrderBy column (the key by default).</summary>
		public Result Load()
		{
			return MoveOutSetupStore.Load(m_Items, record => { MoveOutReadingRule rule = new MoveOutReadingRule(); rule.Read(record); return rule; },
				this, "Unable to load the move out reading rules.",
				MoveOutReadingRule.SELECTRule + " WHERE MoveOutReadingRuleKey > 1 ORDER BY " + m_OrderBy + ", MoveOutReadingRuleKey");
		}

		public IEnumerator GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}
	}
}
