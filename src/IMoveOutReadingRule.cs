using System.Collections;
using Welririx.Core;

namespace Welririx.Billing
{
	/// <summary>
	/// A move-out meter reading rule (moniker Welririx.Billing.MoveOutReadingRule). Keys of 1 or less
	/// mean a new rule.
	/// </summary>
	public interface IMoveOutReadingRule
	{
		int MoveOutReadingRuleKey { get; set; }
		int RuleOrder { get; set; }
		FindMeterReadingRule RuleDefinition { get; set; }
		CalculateDaysType_CB CalculateDaysType { get; set; }
		int DaysFromMoveOutDate { get; set; }

		/// <summary>Loads the rule of the key; a key of 1 or less gives the defaults.</summary>
		Result LoadByKey();
		Result Add();
		Result Update();
		Result Delete();

		/// <summary>Resets every field and the change tracking.</summary>
		Result Clear();

		/// <summary>True when the named property's value differs from the loaded value.</summary>
		bool IsDirty(string propertyName);
	}

	/// <summary>
	/// The stored reading rules (moniker Welririx.Billing.MoveOutReadingRuleCollection); enumerates
	/// IMoveOutReadingRule.
	/// </summary>
	public interface IMoveOutReadingRuleCollection : IEnumerable
	{
		/// <summary>Names the column Load sorts by, e.g. "RuleOrder".</summary>
		void SetOrderBy(string orderBy);
		Result Load();
		int Count { get; }
	}
}
