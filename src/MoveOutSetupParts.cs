using Welririx.Core;

namespace Welririx.Billing
{
	/// <summary>
	/// The log type used for a modified or cancelled move out (MoveOutSetup.ModifyLogType,
	/// MoveOutSetup.CancelLogType).
	/// </summary>
	public class MoveOutLogType
	{
		private string m_Code = "";

		/// <summary>The log type code; never null.</summary>
		public string Code
		{
			get { return m_Code; }
			set { m_Code = value ?? ""; }
		}

		/// <summary>Copies the contents of source.</summary>
		public Result CopyFrom(MoveOutLogType source)
		{
			Code = source.Code;
			return Result.Success;
		}
	}

	/// <summary>
	/// A confirmation message (MoveOutSetup.ModifyConfirmationMessage,
	/// MoveOutSetup.CancelConfirmationMessage).
	/// </summary>
	public class MoveOutMessage
	{
		private string m_Text = "";

		/// <summary>The message text (HTML); never null.</summary>
		public string Text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}

		/// <summary>Copies the contents of source.</summary>
		public Result CopyFrom(MoveOutMessage source)
		{
			Text = source.Text;
			return Result.Success;
		}
	}

	/// <summary>
	/// The resolution given to the reading request of a cancelled move out
	/// (MoveOutSetup.CancelRequestResolution).
	/// </summary>
	public class MoveOutRequestResolution
	{
		private string m_Code = "";

		/// <summary>The resolution code; never null.</summary>
		public string Code
		{
			get { return m_Code; }
			set { m_Code = value ?? ""; }
		}

		/// <summary>Copies the contents of source.</summary>
		public Result CopyFrom(MoveOutRequestResolution source)
		{
			Code = source.Code;
			return Result.Success;
		}
	}
}
