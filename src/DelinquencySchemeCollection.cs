using System;
using System.Collections.Generic;
using System.Data;
using Welririx.Core;

namespace Welririx.Billing
{
	/// <summary>
	/// Delinquency schemes found by code (moniker Welririx.Billing.DelinquencySchemeCollection).
	/// </summary>
	public class DelinquencySchemeCollection : IDelinquencySchemeCollection
	{
		private readonly List<DelinquencyScheme> m_Items = new List<DelinquencyScheme>();

		public int Count
		{
			get { return m_Items.Count; }
		}

		public DelinquencyScheme this[int index]
		{
			get { return m_Items[index]; }
		}

		/// <summary>
		/// Loads the schemes whose code equals schemeCode, in key order. The "no scheme" record (key 1)
		/// is never among them.
		/// </summary>
		public Result LoadDelinquencySchemes(string schemeCode)
		{
			return Load("WHERE Code = @Code AND SchemeKey > 1", "@Code", schemeCode ?? "");
		}

		/// <summary>
		/// Loads every stored scheme but the "no scheme" record (key 1), in key order.
		/// </summary>
		public Result Load()
		{
			return Load("WHERE SchemeKey > 1");
		}

		/// <summary>Loads the schemes the condition selects ("@Name", value, ... parameters), in key order.</summary>
		private Result Load(string condition, params object[] parameters)
		{
			return MoveOutSetupStore.Load(m_Items, Read, this, "Unable to load the delinquency schemes.",
				"SELECT SchemeKey, Code, GroupCode, DelinquencySetupName FROM DelinquencyScheme " + condition + " ORDER BY SchemeKey", parameters);
		}

		private static DelinquencyScheme Read(IDataRecord record)
		{
			DelinquencyScheme scheme = new DelinquencyScheme();
			scheme.SchemeKey = Converter.CastToInt(record["SchemeKey"]);
			scheme.Code = Converter.CastToString(record["Code"]);
			scheme.Group.Code = Converter.CastToString(record["GroupCode"]);
			scheme.Group.DelinquencySetup.DelinquencySetupName = Converter.CastToString(record["DelinquencySetupName"]);
			return scheme;
		}
	}
}
