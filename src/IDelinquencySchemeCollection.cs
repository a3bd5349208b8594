using Welririx.Core;

namespace Welririx.Billing
{
	/// <summary>
	/// Delinquency schemes found by code (moniker Welririx.Billing.DelinquencySchemeCollection).
	/// </summary>
	public interface IDelinquencySchemeCollection
	{
		/// <summary>Loads the schemes whose code equals schemeCode.</summary>
		Result LoadDelinquencySchemes(string schemeCode);
		/// <summary>Loads every stored scheme but the "no scheme" record (key 1).</summary>
		Result Load();
		int Count { get; }
		DelinquencyScheme this[int index] { get; }
	}
}
