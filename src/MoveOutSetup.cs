/*
 * Maps one move-out setup row to typed properties and writes it back. Fields() builds a flat
 * name/value array that supplies the column lists and parameters for insert and update, and also
 * the snapshot kept in m_Stored. Read fills the object from a SELECTSetup row, which joins in the
 * scheme names. Add, Update and UpdateMoveOutSetup each open their own connection. Update and
 * UpdateMoveOutSetup share Write, and UpdateMoveOutSetup also runs MoveOutHelp.Apply inside the
 * same transaction. GetDisplaySequence turns the six page section orders into a sorted table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Mono.Data.Sqlite;
using Welririx.Core;

namespace Welririx.Billing
{
	/// <summary>
	/// The move-out setup record (moniker Welririx.Billing.MoveOutSetup). The delinquency scheme is
	/// stored by its key; its code, group and setup names are read from the scheme record.
	/// </summary>
	public class MoveOutSetup : IMoveOutSetup
	{
		#region Constants

		/// <summary>Every stored column of the setup, with the scheme names of its scheme.</summary>
		internal const string SELECTSetup = "SELECT s.*, d.Code AS SchemeCode, d.GroupCode, d.DelinquencySetupName "
			+ "FROM MoveOutSetup s LEFT JOIN DelinquencyScheme d ON d.SchemeKey = s.SchemeKey";

		#endregion

		#region Fields

		/// <summary>
		/// String fields start as "" and their setters turn null into "", so Fields() never holds a
		/// null string and a freshly built object compares equal to its own snapshot.
		/// </summary>
		private string m_LogType = "";
		private string m_MoveOutDatePrompt = "";
		private string m_StayInAreaPrompt = "";
		private string m_MoveToAddressPrompt = "";
		private string m_CreateAccountPrompt = "";
		private string m_MoveInDatePrompt = "";
		private string m_CopyContactsPrompt = "";
		private string m_ConfirmationMessage = "";
		/// <summary>
		/// The sub-objects are created once and never replaced. Read and CopyFrom fill them by
		/// content, so references already taken from the getters stay current.
		/// </summary>
		private readonly MoveOutLogType m_ModifyLogType = new MoveOutLogType();
		private readonly MoveOutLogType m_CancelLogType = new MoveOutLogType();
		private readonly MoveOutMessage m_ModifyConfirmationMessage = new MoveOutMessage();
		private readonly MoveOutMessage m_CancelConfirmationMessage = new MoveOutMessage();
		private readonly MoveOutRequestResolution m_CancelRequestResolution = new MoveOutRequestResolution();
		private readonly DelinquencyScheme m_DelinquencyScheme = new DelinquencyScheme();

		/// <summary>The stored field values as of the last load, add or update (for IsDirty).</summary>
		private object[] m_Stored;

		#endregion

		/// <summary>
		/// The constructor takes a snapshot of the defaults, so a new object reports IsDirty false
		/// until a stored field changes.
		/// </summary>
		public MoveOutSetup()
		{
			m_Stored = Fields();
		}

		#region Properties

		/// <summary>
		/// The key and both audit dates are not part of Fields(). Changing them alone never makes
		/// IsDirty true, and Write supplies them as separate parameters.
		/// </summary>
		public int MoveOutSetupKey { get; set; }
		public DateTime AddedDateTime { get; set; }
		public DateTime LastModifiedDateTime { get; set; }

		public string LogType { get { return m_LogType; } set { m_LogType = value ?? ""; } }
		public int MaxTenantIntervalDays { get; set; }
		public string MoveOutDatePrompt { get { return m_MoveOutDatePrompt; } set { m_MoveOutDatePrompt = value ?? ""; } }
		public string StayInAreaPrompt { get { return m_StayInAreaPrompt; } set { m_StayInAreaPrompt = value ?? ""; } }
		public bool StayInAreaDefault { get; set; }
		public string MoveToAddressPrompt { get { return m_MoveToAddressPrompt; } set { m_MoveToAddressPrompt = value ?? ""; } }
		public string CreateAccountPrompt { get { return m_CreateAccountPrompt; } set { m_CreateAccountPrompt = value ?? ""; } }
		public bool CreateAccountDefault { get; set; }
		public string MoveInDatePrompt { get { return m_MoveInDatePrompt; } set { m_MoveInDatePrompt = value ?? ""; } }
		public string CopyContactsPrompt { get { return m_CopyContactsPrompt; } set { m_CopyContactsPrompt = value ?? ""; } }
		public bool CopyContactsDefault { get; set; }

		/// <summary>
		/// Only the first six orders feed GetDisplaySequence. The modify and cancel orders are
		/// stored but do not appear in that table. Add replaces any of the ten that are still 0.
		/// </summary>
		public int FowardingContactSectionOrder { get; set; }
		public int ConfirmContactSectionOrder { get; set; }
		public int ForwardingInformationSectionOrder { get; set; }
		public int AccountPreferencesSectionOrder { get; set; }
		public int MoveOutInstructionsSectionOrder { get; set; }
		public int NewAccountServicesSectionOrder { get; set; }
		public int ModifyMoveOutContactSectionOrder { get; set; }
		public int ModifyServicesSectionOrder { get; set; }
		public int CancelConfirmContactSectionOrder { get; set; }
		public int CancelServicesSectionOrder { get; set; }

		public string ConfirmationMessage { get { return m_ConfirmationMessage; } set { m_ConfirmationMessage = value ?? ""; } }
		public bool ShowMoveInAddressAlerts { get; set; }
		public int MaximumDaysPastToAllowModify { get; set; }
		public int MaximumDaysPastToAllowCancel { get; set; }
		public MoveOutLogType ModifyLogType { get { return m_ModifyLogType; } }
		public MoveOutLogType CancelLogType { get { return m_CancelLogType; } }
		public MoveOutMessage ModifyConfirmationMessage { get { return m_ModifyConfirmationMessage; } }
		public MoveOutMessage CancelConfirmationMessage { get { return m_CancelConfirmationMessage; } }
		public MoveOutRequestResolution CancelRequestResolution { get { return m_CancelRequestResolution; } }
		public DelinquencyScheme DelinquencyScheme { get { return m_DelinquencyScheme; } }

		#endregion

		#region Store

		/// <summary>
		/// The stored business fields as column name / value pairs, in the form they are written
		/// (bools as 0/1, the scheme as its key, at least 1). Drives insert, update and IsDirty.
		/// </summary>
		private object[] Fields()
		{
			// Even positions hold column names and odd positions hold values, and Columns and
			// Parameters depend on that alternation. A new stored field needs a pair here, a
			// matching table column, a line in Read and a line in CopyFrom. With SchemeKey
			// clamped, a new object's scheme key 0 is written as 1, the "no scheme" record.
			return new object[]
			{
				"LogType", LogType,
				"MaxTenantIntervalDays", MaxTenantIntervalDays,
				"MoveOutDatePrompt", MoveOutDatePrompt,
				"StayInAreaPrompt", StayInAreaPrompt,
				"StayInAreaDefault", StayInAreaDefault ? 1 : 0,
				"MoveToAddressPrompt", MoveToAddressPrompt,
				"CreateAccountPrompt", CreateAccountPrompt,
				"CreateAccountDefault", CreateAccountDefault ? 1 : 0,
				"MoveInDatePrompt", MoveInDatePrompt,
				"CopyContactsPrompt", CopyContactsPrompt,
				"CopyContactsDefault", CopyContactsDefault ? 1 : 0,
				"FowardingContactSectionOrder", FowardingContactSectionOrder,
				"ConfirmContactSectionOrder", ConfirmContactSectionOrder,
				"ForwardingInformationSectionOrder", ForwardingInformationSectionOrder,
				"AccountPreferencesSectionOrder", AccountPreferencesSectionOrder,
				"MoveOutInstructionsSectionOrder", MoveOutInstructionsSectionOrder,
				"NewAccountServicesSectionOrder", NewAccountServicesSectionOrder,
				"ModifyMoveOutContactSectionOrder", ModifyMoveOutContactSectionOrder,
				"ModifyServicesSectionOrder", ModifyServicesSectionOrder,
				"CancelConfirmContactSectionOrder", CancelConfirmContactSectionOrder,
				"CancelServicesSectionOrder", CancelServicesSectionOrder,
				"ConfirmationMessage", ConfirmationMessage,
				"ShowMoveInAddressAlerts", ShowMoveInAddressAlerts ? 1 : 0,
				"MaximumDaysPastToAllowModify", MaximumDaysPastToAllowModify,
				"MaximumDaysPastToAllowCancel", MaximumDaysPastToAllowCancel,
				"ModifyLogType", ModifyLogType.Code,
				"CancelLogType", CancelLogType.Code,
				"ModifyConfirmationMessage", ModifyConfirmationMessage.Text,
				"CancelConfirmationMessage", CancelConfirmationMessage.Text,
				"CancelRequestResolution", CancelRequestResolution.Code,
				"SchemeKey", Math.Max(1, DelinquencyScheme.SchemeKey)
			};
		}

		/// <summary>Column names of Fields() in order.</summary>
		private static string[] Columns(object[] fields)
		{
			// Keeps the even positions. For example, {"LogType", "X", "MaxTenantIntervalDays", 5}
			// gives {"LogType", "MaxTenantIntervalDays"}. Cast<string> throws if a pair slips out
			// of alignment and a value lands on an even position.
			return fields.Where((value, i) => i % 2 == 0).Cast<string>().ToArray();
		}

		/// <summary>Fields() as command parameters: "@Column", value, ...</summary>
		private static object[] Parameters(object[] fields)
		{
			// Prefixes each name and leaves each value as it is, so the same example becomes
			// {"@LogType", "X", "@MaxTenantIntervalDays", 5}: the name/value form
			// MoveOutSetupStore.Command takes.
			return fields.Select((value, i) => i % 2 == 0 ? "@" + value : value).ToArray();
		}

		/// <summary>Sets every field from a row of SELECTSetup.</summary>
		internal void Read(IDataRecord record)
		{
			// The names must match SELECTSetup. The setup columns come from s.*, and SchemeCode,
			// GroupCode and DelinquencySetupName come from the join. Because the join is LEFT, a
			// setup whose SchemeKey has no scheme row is still read.
			MoveOutSetupKey = Converter.CastToInt(record["MoveOutSetupKey"]);
			AddedDateTime = ToDateTime(record["AddedDateTime"]);
			LastModifiedDateTime = ToDateTime(record["LastModifiedDateTime"]);
			LogType = Converter.CastToString(record["LogType"]);
			MaxTenantIntervalDays = Converter.CastToInt(record["MaxTenantIntervalDays"]);
			MoveOutDatePrompt = Converter.CastToString(record["MoveOutDatePrompt"]);
			StayInAreaPrompt = Converter.CastToString(record["StayInAreaPrompt"]);
			// Flags are stored as integers, so any nonzero value reads as true, while Fields()
			// always writes 1 or 0.
			StayInAreaDefault = Converter.CastToInt(record["StayInAreaDefault"]) != 0;
			MoveToAddressPrompt = Converter.CastToString(record["MoveToAddressPrompt"]);
			CreateAccountPrompt = Converter.CastToString(record["CreateAccountPrompt"]);
			CreateAccountDefault = Converter.CastToInt(record["CreateAccountDefault"]) != 0;
			MoveInDatePrompt = Converter.CastToString(record["MoveInDatePrompt"]);
			CopyContactsPrompt = Converter.CastToString(record["CopyContactsPrompt"]);
			CopyContactsDefault = Converter.CastToInt(record["CopyContactsDefault"]) != 0;
			FowardingContactSectionOrder = Converter.CastToInt(record["FowardingContactSectionOrder"]);
			ConfirmContactSectionOrder = Converter.CastToInt(record["ConfirmContactSectionOrder"]);
			ForwardingInformationSectionOrder = Converter.CastToInt(record["ForwardingInformationSectionOrder"]);
			AccountPreferencesSectionOrder = Converter.CastToInt(record["AccountPreferencesSectionOrder"]);
			MoveOutInstructionsSectionOrder = Converter.CastToInt(record["MoveOutInstructionsSectionOrder"]);
			NewAccountServicesSectionOrder = Converter.CastToInt(record["NewAccountServicesSectionOrder"]);
			ModifyMoveOutContactSectionOrder = Converter.CastToInt(record["ModifyMoveOutContactSectionOrder"]);
			ModifyServicesSectionOrder = Converter.CastToInt(record["ModifyServicesSectionOrder"]);
			CancelConfirmContactSectionOrder = Converter.CastToInt(record["CancelConfirmContactSectionOrder"]);
			CancelServicesSectionOrder = Converter.CastToInt(record["CancelServicesSectionOrder"]);
			ConfirmationMessage = Converter.CastToString(record["ConfirmationMessage"]);
			ShowMoveInAddressAlerts = Converter.CastToInt(record["ShowMoveInAddressAlerts"]) != 0;
			MaximumDaysPastToAllowModify = Converter.CastToInt(record["MaximumDaysPastToAllowModify"]);
			MaximumDaysPastToAllowCancel = Converter.CastToInt(record["MaximumDaysPastToAllowCancel"]);
			ModifyLogType.Code = Converter.CastToString(record["ModifyLogType"]);
			CancelLogType.Code = Converter.CastToString(record["CancelLogType"]);
			ModifyConfirmationMessage.Text = Converter.CastToString(record["ModifyConfirmationMessage"]);
			CancelConfirmationMessage.Text = Converter.CastToString(record["CancelConfirmationMessage"]);
			CancelRequestResolution.Code = Converter.CastToString(record["CancelRequestResolution"]);
			// The key is read raw. Fields() clamps it to at least 1, and m_Stored is taken through
			// Fields() too, so a stored 0 still compares equal after loading.
			DelinquencyScheme.SchemeKey = Converter.CastToInt(record["SchemeKey"]);
			DelinquencyScheme.Code = Converter.CastToString(record["SchemeCode"]);
			DelinquencyScheme.Group.Code = Converter.CastToString(record["GroupCode"]);
			DelinquencyScheme.Group.DelinquencySetup.DelinquencySetupName = Converter.CastToString(record["DelinquencySetupName"]);
			// The snapshot is taken after every field is set, so a freshly loaded object is not
			// dirty.
			m_Stored = Fields();
		}

		private static DateTime ToDateTime(object value)
		{
			// The provider may return a date as a DateTime or as text. Text goes through
			// DateTime.Parse, which throws on malformed text. Anything else, such as DBNull,
			// becomes MinValue, the same value Add treats as "not set".
			return value is DateTime ? (DateTime)value : (value is string ? DateTime.Parse((string)value) : DateTime.MinValue);
		}

		/// <summary>Writes the record of MoveOutSetupKey with a new LastModifiedDateTime.</summary>
		private Result Write(SqliteConnection connection, SqliteTransaction transaction)
		{
			Result res = Result.Success;
			object[] fields = Fields();
			// The time is taken once, so the stored value and LastModifiedDateTime end up equal.
			DateTime modified = ServerApplication.GetDateNow();
			// Builds "LogType = @LogType, MaxTenantIntervalDays = @MaxTenantIntervalDays, ..."
			// from Fields(). The date and key parameters are added separately below because they
			// are not in Fields().
			string sql = "UPDATE MoveOutSetup SET "
				+ string.Join(", ", Columns(fields).Select(c => c + " = @" + c))
				+ ", LastModifiedDateTime = @LastModifiedDateTime WHERE MoveOutSetupKey = @MoveOutSetupKey";
			using (SqliteCommand command = MoveOutSetupStore.Command(connection, transaction, sql, Parameters(fields)))
			{
				command.Parameters.Add(new SqliteParameter("@LastModifiedDateTime", modified));
				command.Parameters.Add(new SqliteParameter("@MoveOutSetupKey", MoveOutSetupKey));
				// Zero affected rows means no row has this key. That becomes a NOTFOUNDRecord
				// error rather than an exception, which also keeps UpdateMoveOutSetup from
				// committing.
				if (command.ExecuteNonQuery() == 0)
				{
					res += new Result(this, MoveOutSetupStore.NOTFOUNDRecord, ResultSeverity.Error,
						"The move out setup " + MoveOutSetupKey + " is not stored.");
				}
			}
			// On failure LastModifiedDateTime keeps its old value.
			if (res.IsSuccess)
			{
				LastModifiedDateTime = modified;
			}
			return res;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Loads the record of MoveOutSetupKey with its scheme. Result.NoDataFound (a success) when
		/// there is none; the fields are then left as they were.
		/// </summary>
		public Result LoadByKey()
		{
			Result res = Result.Success;
			List<object> found = new List<object>();
			// The lambda reads each row into this object and returns it. found exists only to
			// count the rows, so with no match Read never runs and the fields stay as they were.
			res += MoveOutSetupStore.Load(found, record => { Read(record); return this; }, this, "Unable to load the move out setup.",
				SELECTSetup + " WHERE s.MoveOutSetupKey = @MoveOutSetupKey", "@MoveOutSetupKey", MoveOutSetupKey);
			// NoDataFound is added only after a successful query. A load error is returned as it
			// is.
			if (res.IsSuccess && found.Count == 0)
			{
				res += Result.NoDataFound;
			}
			return res;
		}

		/// <summary>
		/// Inserts the record and stores the new key on the object. Section orders still 0 get the
		/// defaults 1..6 (sections), 1..2 (modify) and 1..2 (cancel).
		/// </summary>
		public Result Add()
		{
			Result res = Result.Success;
			// With a new object whose orders are all 0, the sections get 1 to 6, modify gets 1 and
			// 2, and cancel gets 1 and 2. Nonzero values are kept even when they repeat another
			// section's order. The defaults are set before Fields() is taken, so they are stored
			// and included in the snapshot.
			if (FowardingContactSectionOrder == 0) FowardingContactSectionOrder = 1;
			if (ConfirmContactSectionOrder == 0) ConfirmContactSectionOrder = 2;
			if (ForwardingInformationSectionOrder == 0) ForwardingInformationSectionOrder = 3;
			if (AccountPreferencesSectionOrder == 0) AccountPreferencesSectionOrder = 4;
			if (MoveOutInstructionsSectionOrder == 0) MoveOutInstructionsSectionOrder = 5;
			if (NewAccountServicesSectionOrder == 0) NewAccountServicesSectionOrder = 6;
			if (ModifyMoveOutContactSectionOrder == 0) ModifyMoveOutContactSectionOrder = 1;
			if (ModifyServicesSectionOrder == 0) ModifyServicesSectionOrder = 2;
			if (CancelConfirmContactSectionOrder == 0) CancelConfirmContactSectionOrder = 1;
			if (CancelServicesSectionOrder == 0) CancelServicesSectionOrder = 2;
			// MinValue marks an unset date. A date already set by the caller is kept and written.
			if (AddedDateTime == DateTime.MinValue)
			{
				AddedDateTime = ServerApplication.GetDateNow();
			}
			try
			{
				object[] fields = Fields();
				string[] columns = Columns(fields);
				// Gives "INSERT INTO MoveOutSetup (AddedDateTime, LastModifiedDateTime, LogType,
				// ...) VALUES (@AddedDateTime, @AddedDateTime, @LogType, ...)". Both dates use the
				// one @AddedDateTime parameter, so a new record starts with equal dates.
				string sql = "INSERT INTO MoveOutSetup (AddedDateTime, LastModifiedDateTime, " + string.Join(", ", columns)
					+ ") VALUES (@AddedDateTime, @AddedDateTime, @" + string.Join(", @", columns) + ")";
				using (SqliteConnection connection = MoveOutSetupStore.Open())
				{
					using (SqliteCommand command = MoveOutSetupStore.Command(connection, null, sql, Parameters(fields)))
					{
						command.Parameters.Add(new SqliteParameter("@AddedDateTime", AddedDateTime));
						command.ExecuteNonQuery();
					}
					// SQLite tracks the last inserted row id per connection, so the key must be
					// read on the connection that ran the insert, before it closes.
					MoveOutSetupKey = MoveOutSetupStore.LastInsertKey(connection, null);
				}
				LastModifiedDateTime = AddedDateTime;
				// The array used for the insert becomes the snapshot. If anything throws, the key
				// and snapshot stay unchanged, but the defaulted section orders and AddedDateTime
				// remain on the object.
				m_Stored = fields;
			}
			catch (Exception e)
			{
				res += new Result(this, MoveOutSetupStore.FAILEDStore, ResultSeverity.Error,
					"Unable to add the move out setup.", e);
			}
			return res;
		}

		/// <summary>Writes the record of MoveOutSetupKey and refreshes LastModifiedDateTime.</summary>
		public Result Update()
		{
			Result res = Result.Success;
			try
			{
				using (SqliteConnection connection = MoveOutSetupStore.Open())
				{
					// Runs with no transaction, so the single UPDATE stands on its own.
					res += Write(connection, null);
				}
				if (res.IsSuccess)
				{
					// The snapshot moves only on success, so a failed update still reports the
					// object dirty.
					m_Stored = Fields();
				}
			}
			catch (Exception e)
			{
				res += new Result(this, MoveOutSetupStore.FAILEDStore, ResultSeverity.Error,
					"Unable to update the move out setup.", e);
			}
			return res;
		}

		/// <summary>
		/// Writes the record (as Update) and applies the help rows by their gcMoveOutHelpMode, in one
		/// transaction.
		/// </summary>
		public Result UpdateMoveOutSetup(DataTable moveOutHelp)
		{
			Result res = Result.Success;
			try
			{
				// Write and Apply share this connection and transaction. If either fails or
				// throws, Commit is never reached and disposing the transaction rolls back both
				// the setup row and the help rows.
				using (SqliteConnection connection = MoveOutSetupStore.Open())
				using (SqliteTransaction transaction = connection.BeginTransaction())
				{
					res += Write(connection, transaction);
					// A null table skips the help rows and updates only the setup record.
					if (res.IsSuccess && moveOutHelp != null)
					{
						res += MoveOutHelp.Apply(connection, transaction, moveOutHelp);
					}
					if (res.IsSuccess)
					{
						transaction.Commit();
						// The snapshot is taken only after the commit succeeds.
						m_Stored = Fields();
					}
				}
			}
			catch (Exception e)
			{
				res += new Result(this, MoveOutSetupStore.FAILEDStore, ResultSeverity.Error,
					"Unable to update the move out setup.", e);
			}
			return res;
		}

		/// <summary>True when a stored field changed since the last load, add or update.</summary>
		public bool IsDirty()
		{
			// SequenceEqual compares element by element with Equals, so boxed ints and strings
			// compare by value. For example, LogType changed from "" back to "" stays clean.
			return !Fields().SequenceEqual(m_Stored);
		}

		/// <summary>
		/// Copies the key and every business field; the sub-objects by content. The audit dates and
		/// the change tracking are not copied.
		/// </summary>
		public Result CopyFrom(IMoveOutSetup source)
		{
			Result res = Result.Success;
			// The key is copied, but AddedDateTime and LastModifiedDateTime are not. m_Stored is
			// left as it is, so after copying into a loaded object, IsDirty reports whether the
			// source differs from what was loaded.
			MoveOutSetupKey = source.MoveOutSetupKey;
			LogType = source.LogType;
			MaxTenantIntervalDays = source.MaxTenantIntervalDays;
			MoveOutDatePrompt = source.MoveOutDatePrompt;
			StayInAreaPrompt = source.StayInAreaPrompt;
			StayInAreaDefault = source.StayInAreaDefault;
			MoveToAddressPrompt = source.MoveToAddressPrompt;
			CreateAccountPrompt = source.CreateAccountPrompt;
			CreateAccountDefault = source.CreateAccountDefault;
			MoveInDatePrompt = source.MoveInDatePrompt;
			CopyContactsPrompt = source.CopyContactsPrompt;
			CopyContactsDefault = source.CopyContactsDefault;
			FowardingContactSectionOrder = source.FowardingContactSectionOrder;
			ConfirmContactSectionOrder = source.ConfirmContactSectionOrder;
			ForwardingInformationSectionOrder = source.ForwardingInformationSectionOrder;
			AccountPreferencesSectionOrder = source.AccountPreferencesSectionOrder;
			MoveOutInstructionsSectionOrder = source.MoveOutInstructionsSectionOrder;
			NewAccountServicesSectionOrder = source.NewAccountServicesSectionOrder;
			ModifyMoveOutContactSectionOrder = source.ModifyMoveOutContactSectionOrder;
			ModifyServicesSectionOrder = source.ModifyServicesSectionOrder;
			CancelConfirmContactSectionOrder = source.CancelConfirmContactSectionOrder;
			CancelServicesSectionOrder = source.CancelServicesSectionOrder;
			ConfirmationMessage = source.ConfirmationMessage;
			ShowMoveInAddressAlerts = source.ShowMoveInAddressAlerts;
			MaximumDaysPastToAllowModify = source.MaximumDaysPastToAllowModify;
			MaximumDaysPastToAllowCancel = source.MaximumDaysPastToAllowCancel;
			// Results of the sub-object copies are merged into res, so any failure among them
			// shows in the returned result while the remaining copies still run.
			res += ModifyLogType.CopyFrom(source.ModifyLogType);
			res += CancelLogType.CopyFrom(source.CancelLogType);
			res += ModifyConfirmationMessage.CopyFrom(source.ModifyConfirmationMessage);
			res += CancelConfirmationMessage.CopyFrom(source.CancelConfirmationMessage);
			res += CancelRequestResolution.CopyFrom(source.CancelRequestResolution);
			res += DelinquencyScheme.CopyFrom(source.DelinquencyScheme);
			return res;
		}

		/// <summary>
		/// Creates the display sequence table (gcSectionOrder, gcConfigure, gcSectionId,
		/// gcSectionDetails): one row per MoveOutSetupConfiguration section, sorted by its order.
		/// </summary>
		public Result GetDisplaySequence(ref DataTable displaySequence)
		{
			Result res = Result.Success;
			// Each entry holds the section's order, its MoveOutSetupConfiguration value and its
			// label. The modify and cancel orders are not listed.
			object[][] sections =
			{
				new object[] { FowardingContactSectionOrder, MoveOutSetupConfiguration.FORWARDINGCONTACTINFORMATION, "Forwarding Contact Information" },
				new object[] { ConfirmContactSectionOrder, MoveOutSetupConfiguration.CONFIRMCONTACTINFORMATION, "Confirm Contact Information" },
				new object[] { ForwardingInformationSectionOrder, MoveOutSetupConfiguration.FORWARDINGINFORMATION, "Forwarding Information" },
				new object[] { AccountPreferencesSectionOrder, MoveOutSetupConfiguration.ACCOUNTPREFERENCES, "Account Preferences" },
				new object[] { MoveOutInstructionsSectionOrder, MoveOutSetupConfiguration.MOVEOUTINSTRUCTIONS, "Move Out Instructions" },
				new object[] { NewAccountServicesSectionOrder, MoveOutSetupConfiguration.NEWACCOUNTSERVICES, "New Account Services" }
			};
			// A new table always replaces whatever reference the caller passed in, so its contents
			// are never reused.
			displaySequence = new DataTable();
			displaySequence.Columns.Add("gcSectionOrder", typeof(int));
			displaySequence.Columns.Add("gcConfigure", typeof(string));
			displaySequence.Columns.Add("gcSectionId", typeof(string));
			displaySequence.Columns.Add("gcSectionDetails", typeof(string));
			// OrderBy is a stable sort, so equal orders keep the array order. For example, orders
			// 3, 1, 2, 4, 5, 6 put Confirm Contact Information first, then Forwarding Information,
			// then Forwarding Contact Information.
			foreach (object[] section in sections.OrderBy(s => (int)s[0]))
			{
				// gcConfigure is always "Configure", and gcSectionId is the name of the enum
				// value.
				displaySequence.Rows.Add(section[0], "Configure", section[1].ToString(), section[2]);
			}
			return res;
		}

		#endregion
	}
}
