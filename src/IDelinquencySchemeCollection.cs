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
		int Count { get; }
		DelinquencyScheme this[int index] { get; }
	}
}
