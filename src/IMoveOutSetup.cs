using System;
using System.Data;
using Welririx.Core;

namespace Welririx.Billing
{
	/// <summary>
	/// The move-out setup record (moniker Welririx.Billing.MoveOutSetup).
	/// </summary>
	public interface IMoveOutSetup
	{
		int MoveOutSetupKey { get; set; }
		DateTime AddedDateTime { get; set; }
		DateTime LastModifiedDateTime { get; set; }

		string LogType { get; set; }
		int MaxTenantIntervalDays { get; set; }
		string MoveOutDatePrompt { get; set; }
		string StayInAreaPrompt { get; set; }
		bool StayInAreaDefault { get; set; }
		string MoveToAddressPrompt { get; set; }
		string CreateAccountPrompt { get; set; }
		bool CreateAccountDefault { get; set; }
		string MoveInDatePrompt { get; set; }
		string CopyContactsPrompt { get; set; }
		bool CopyContactsDefault { get; set; }

		int FowardingContactSectionOrder { get; set; }
		int ConfirmContactSectionOrder { get; set; }
		int ForwardingInformationSectionOrder { get; set; }
		int AccountPreferencesSectionOrder { get; set; }
		int MoveOutInstructionsSectionOrder { get; set; }
		int NewAccountServicesSectionOrder { get; set; }
		int ModifyMoveOutContactSectionOrder { get; set; }
		int ModifyServicesSectionOrder { get; set; }
		int CancelConfirmContactSectionOrder { get; set; }
		int CancelServicesSectionOrder { get; set; }

		string ConfirmationMessage { get; set; }
		bool ShowMoveInAddressAlerts { get; set; }
		int MaximumDaysPastToAllowModify { get; set; }
		int MaximumDaysPastToAllowCancel { get; set; }
		MoveOutLogType ModifyLogType { get; }
		MoveOutLogType CancelLogType { get; }
		MoveOutMessage ModifyConfirmationMessage { get; }
		MoveOutMessage CancelConfirmationMessage { get; }
		MoveOutRequestResolution CancelRequestResolution { get; }
		DelinquencyScheme DelinquencyScheme { get; }

		/// <summary>Loads the record of MoveOutSetupKey; Result.NoDataFound when there is none.</summary>
		Result LoadByKey();

		/// <summary>Inserts the record and stores the new key on the object.</summary>
		Result Add();

		/// <summary>Writes the record of MoveOutSetupKey.</summary>
		Result Update();

		/// <summary>True when a stored field changed since the last load, add or update.</summary>
		bool IsDirty();

		/// <summary>Copies the key and every business field (sub-objects by content).</summary>
		Result CopyFrom(IMoveOutSetup source);

		/// <summary>Updates the record and applies the help rows by their gcMoveOutHelpMode.</summary>
		Result UpdateMoveOutSetup(DataTable moveOutHelp);

		/// <summary>Creates the display sequence table: one row per MoveOutSetupConfiguration section.</summary>
		Result GetDisplaySequence(ref DataTable displaySequence);
	}

	/// <summary>
	/// All move-out setup records (moniker Welririx.Billing.MoveOutSetupCollection).
	/// </summary>
	public interface IMoveOutSetupCollection
	{
		Result Load();
		int Count { get; }
		IMoveOutSetup this[int index] { get; }
	}
}
