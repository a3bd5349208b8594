/*
 * Declares two enumerations, one of move-out setup configuration entries and one of setup modes.
 */
using Welririx.Internal.Core;

namespace Welririx.Billing
{
	/// <summary>
	/// Summary description for MoveOutSetupEnums.
	/// </summary>
	public enum MoveOutSetupConfiguration
	{
		FORWARDINGCONTACTINFORMATION,
		CONFIRMCONTACTINFORMATION,
		FORWARDINGINFORMATION,
		ACCOUNTPREFERENCES,
		MOVEOUTINSTRUCTIONS,
		NEWACCOUNTSERVICES
	}

	public enum MoveOutSetupMode
	{
		/// <summary>
		/// As value zero, NONE is the default of an unset MoveOutSetupMode.
		/// </summary>
		NONE,
		DELETE,
		ADD,
		UPDATE
	}
}
