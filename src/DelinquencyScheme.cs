using Welririx.Core;

namespace Welririx.Billing
{
	/// <summary>
	/// A delinquency scheme with its group and setup. Key 1 is the "no scheme" record.
	/// </summary>
	public class DelinquencyScheme
	{
		private string m_Code = "";
		private readonly DelinquencyGroup m_Group = new DelinquencyGroup();

		public int SchemeKey { get; set; }

		/// <summary>The scheme code; never null.</summary>
		public string Code
		{
			get { return m_Code; }
			set { m_Code = value ?? ""; }
		}

		/// <summary>The scheme's group; never null.</summary>
		public DelinquencyGroup Group
		{
			get { return m_Group; }
		}

		/// <summary>Copies the key, code, group code and setup name of source.</summary>
		public Result CopyFrom(DelinquencyScheme source)
		{
			SchemeKey = source.SchemeKey;
			Code = source.Code;
			Group.Code = source.Group.Code;
			Group.DelinquencySetup.DelinquencySetupName = source.Group.DelinquencySetup.DelinquencySetupName;
			return Result.Success;
		}

		/// <summary>Resets the key and every name to empty; Group and DelinquencySetup stay.</summary>
		public Result Clear()
		{
			SchemeKey = 0;
			Code = "";
			Group.Code = "";
			Group.DelinquencySetup.DelinquencySetupName = "";
			return Result.Success;
		}
	}

	/// <summary>
	/// The delinquency group of a scheme.
	/// </summary>
	public class DelinquencyGroup
	{
		private string m_Code = "";
		private readonly DelinquencySetup m_DelinquencySetup = new DelinquencySetup();

		/// <summary>The group code; never null.</summary>
		public string Code
		{
			get { return m_Code; }
			set { m_Code = value ?? ""; }
		}

		/// <summary>The group's delinquency setup; never null.</summary>
		public DelinquencySetup DelinquencySetup
		{
			get { return m_DelinquencySetup; }
		}
	}

	/// <summary>
	/// The delinquency setup a group belongs to.
	/// </summary>
	public class DelinquencySetup
	{
		private string m_DelinquencySetupName = "";

		/// <summary>The setup name; never null.</summary>
		public string DelinquencySetupName
		{
			get { return m_DelinquencySetupName; }
			set { m_DelinquencySetupName = value ?? ""; }
		}
	}
}
