using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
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
			Result res = Result.Success;
			m_Items.Clear();
			try
			{
				using (SqliteConnection connection = MoveOutSetupStore.Open())
				using (SqliteCommand command = MoveOutSetupStore.Command(connection, null,
					MoveOutSetup.SELECTSetup + " ORDER BY s.MoveOutSetupKey"))
				using (SqliteDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						MoveOutSetup setup = new MoveOutSetup();
						setup.Read(reader);
						m_Items.Add(setup);
					}
				}
			}
			catch (Exception e)
			{
				res += new Result(this, MoveOutSetupStore.FAILEDStore, ResultSeverity.Error,
					"Unable to load the move out setups.", e);
			}
			return res;
		}
	}
}
