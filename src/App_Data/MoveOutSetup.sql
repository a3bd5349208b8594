-- Move Out Setup store (SQLite). Applied when the store is first opened; every statement can run again.
-- Enum values are stored as numbers. Key 1 of DelinquencyScheme and MoveOutReadingRule is the "none" row.

CREATE TABLE IF NOT EXISTS DelinquencyScheme (
	SchemeKey INTEGER PRIMARY KEY,
	Code TEXT NOT NULL DEFAULT '',
	GroupCode TEXT NOT NULL DEFAULT '',
	DelinquencySetupName TEXT NOT NULL DEFAULT ''
);
INSERT OR IGNORE INTO DelinquencyScheme (SchemeKey, Code, GroupCode, DelinquencySetupName) VALUES (1, '', '', '');

CREATE TABLE IF NOT EXISTS MoveOutSetup (
	MoveOutSetupKey INTEGER PRIMARY KEY,
	AddedDateTime DATETIME,
	LastModifiedDateTime DATETIME,
	LogType TEXT NOT NULL DEFAULT '',
	MaxTenantIntervalDays INTEGER NOT NULL DEFAULT 0,
	MoveOutDatePrompt TEXT NOT NULL DEFAULT '',
	StayInAreaPrompt TEXT NOT NULL DEFAULT '',
	StayInAreaDefault INTEGER NOT NULL DEFAULT 0,
	MoveToAddressPrompt TEXT NOT NULL DEFAULT '',
	CreateAccountPrompt TEXT NOT NULL DEFAULT '',
	CreateAccountDefault INTEGER NOT NULL DEFAULT 0,
	MoveInDatePrompt TEXT NOT NULL DEFAULT '',
	CopyContactsPrompt TEXT NOT NULL DEFAULT '',
	CopyContactsDefault INTEGER NOT NULL DEFAULT 0,
	FowardingContactSectionOrder INTEGER NOT NULL DEFAULT 0,
	ConfirmContactSectionOrder INTEGER NOT NULL DEFAULT 0,
	ForwardingInformationSectionOrder INTEGER NOT NULL DEFAULT 0,
	AccountPreferencesSectionOrder INTEGER NOT NULL DEFAULT 0,
	MoveOutInstructionsSectionOrder INTEGER NOT NULL DEFAULT 0,
	NewAccountServicesSectionOrder INTEGER NOT NULL DEFAULT 0,
	ModifyMoveOutContactSectionOrder INTEGER NOT NULL DEFAULT 0,
	ModifyServicesSectionOrder INTEGER NOT NULL DEFAULT 0,
	CancelConfirmContactSectionOrder INTEGER NOT NULL DEFAULT 0,
	CancelServicesSectionOrder INTEGER NOT NULL DEFAULT 0,
	ConfirmationMessage TEXT NOT NULL DEFAULT '',
	ShowMoveInAddressAlerts INTEGER NOT NULL DEFAULT 0,
	MaximumDaysPastToAllowModify INTEGER NOT NULL DEFAULT 0,
	MaximumDaysPastToAllowCancel INTEGER NOT NULL DEFAULT 0,
	ModifyLogType TEXT NOT NULL DEFAULT '',
	CancelLogType TEXT NOT NULL DEFAULT '',
	ModifyConfirmationMessage TEXT NOT NULL DEFAULT '',
	CancelConfirmationMessage TEXT NOT NULL DEFAULT '',
	CancelRequestResolution TEXT NOT NULL DEFAULT '',
	SchemeKey INTEGER NOT NULL DEFAULT 1 REFERENCES DelinquencyScheme (SchemeKey)
);

-- Help links are global: no setup key. MoveOutLine is the MoveOutHelpLines value; KnowledgeBaseKey 1 = no article.
CREATE TABLE IF NOT EXISTS MoveOutHelp (
	MoveOutHelpKey INTEGER PRIMARY KEY,
	MoveOutLine INTEGER NOT NULL,
	HelpLinkText TEXT NOT NULL DEFAULT '',
	KnowledgeBaseKey INTEGER NOT NULL DEFAULT 1,
	DisplayOrder INTEGER NOT NULL DEFAULT 0
);

-- RuleDefinition is the FindMeterReadingRule value, CalculateDaysType the CalculateDaysType_CB value.
CREATE TABLE IF NOT EXISTS MoveOutReadingRule (
	MoveOutReadingRuleKey INTEGER PRIMARY KEY,
	RuleOrder INTEGER NOT NULL DEFAULT 0,
	RuleDefinition INTEGER NOT NULL DEFAULT 0,
	CalculateDaysType INTEGER NOT NULL DEFAULT 0,
	DaysFromMoveOutDate INTEGER NOT NULL DEFAULT 0
);
INSERT OR IGNORE INTO MoveOutReadingRule (MoveOutReadingRuleKey) VALUES (1);
