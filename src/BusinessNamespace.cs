namespace Welririx.Billing.Business
{
	/// <summary>
	/// Keeps the namespace Welririx.Billing.Business in existence: two files import it. Nothing of it
	/// is used; NullDefault is the framework's (Welririx.NullDefault).
	/// </summary>
	internal class NamespaceMarker
	{
	}
}
