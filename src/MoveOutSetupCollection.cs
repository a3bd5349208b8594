using System;
using System.Collections.Generic;
using Welririx.Core;

namespace Welririx.Billing
{
	/// <summary>
	/// All move-out setup records, in key order (moniker Welririx.Billing.MoveOutSetupCollection).
	/// </summary>
	public class MoveOutSetupCollection : IMoveOutSetupCollection
	{
		private readonly List<MoveOutSetup> m_Items = new List<MoveOutSetup>();

		public int Count
		{
			get { return m_Items.Count; }
		}

		public IMoveOutSetup this[int index]
		{
			get { return m_Items[index]; }
		}

		/// <summary>Loads every setup record with its scheme.</summary>
		public Result Load()
		{
			return MoveOutSetupStore.Load(m_Items, record => { MoveOutSetup setup = new MoveOutSetup(); setup.Read(record); return setup; },
				this, "Unable to load the move out setups.", MoveOutSetup.SELECTSetup + " ORDER BY s.MoveOutSetupKey");
		}
	}
}
