namespace Welririx.Billing
{
	/// <summary>
	/// The help-link lines. The member names are used as grid and column id suffixes and in the
	/// gcMoveOutLine column, so they are kept exactly as the applets spell them. The store keeps the
	/// numbers, so existing values must not change.
	/// </summary>
	public enum MoveOutHelpLines
	{
		MODOUTDATEPROMPT = 0,
		SAYETINAREAPROMPT = 1,
		MOVETOADDRESSPROMPT = 2,
		CREATEACCOUNTPROMPT = 3,
		MOVEINDATEPROMPT = 4,
		COPYCONTACTSPROMPT = 5,
		AccountPreferencesHeading = 6,
		DirectDebitPrompt = 7,
		PROVIDEDSERVICES = 8,
		OPTIONALSERVICES = 9,
		ConfirmContactHeading = 10,
		SeasonalAddressHeading = 11,
		ForwardingContactHeading = 12,
		MOVEOUTFORWARD = 13,
		MoveOutHeading = 14,
		CANCELCONTACT = 15,
		BILLINGCANCELSERVICES = 16,
		MODIFY_CONTACT = 17,
		/// <summary>The Modify Services line: an ordinary line, not "every line".</summary>
		All = 18
	}

	/// <summary>
	/// How a move-out meter reading is found. The manage page and the reading rule page spell the
	/// same three kinds differently, so each pair shares one value. None (0) is a new rule's kind.
	/// Stored as the number, since ToString of an aliased value may give either name.
	/// </summary>
	public enum FindMeterReadingRule
	{
		None = 0,
		FINDMOSTRECENT = 1,
		DaysPrior = FINDMOSTRECENT,
		FINDOLDEST = 2,
		DaysAfter = FINDOLDEST,
		CREATEEXCEPTION = 3,
		CreateException = CREATEEXCEPTION
	}

	/// <summary>
	/// How the days from the move-out date are counted. Both spellings of each kind share one value;
	/// None (0) is unset. Stored as the number.
	/// </summary>
	public enum CalculateDaysType_CB
	{
		None = 0,
		BUSINESS = 1,
		Business = BUSINESS,
		CALENDAR = 2,
		Calendar = CALENDAR
	}

	/// <summary>
	/// Service categories listed on the new account services and move out instructions pages.
	/// </summary>
	public enum MoveServiceCategory
	{
		None = 0,
		PREPAIDDOLLARSALD = 1,
		ELECTRIC = 2,
		GAS = 3,
		WATER = 4,
		SEWER = 5,
		REFUSE = 6
	}
}
