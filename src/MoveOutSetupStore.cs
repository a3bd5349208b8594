using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;
using Welririx.Core;

namespace Welririx.Billing
{
	/// <summary>
	/// Opens connections to the module's SQLite store (connection string "Welririx") and applies the
	/// schema in App_Data/MoveOutSetup.sql the first time a database is opened.
	/// </summary>
	internal static class MoveOutSetupStore
	{
		/// <summary>Result code of a failed store operation.</summary>
		internal const long FAILEDStore = 1;

		/// <summary>Result code of an update or delete that found no record.</summary>
		internal const long NOTFOUNDRecord = 2;

		private static readonly HashSet<string> m_Prepared = new HashSet<string>();

		/// <summary>
		/// Returns an open connection. The schema is applied once per database: the connection string
		/// with |DataDirectory| expanded.
		/// </summary>
		internal static SqliteConnection Open()
		{
			string connectionString = ConfigurationManager.ConnectionStrings["Welririx"].ConnectionString;
			SqliteConnection connection = new SqliteConnection(connectionString);
			connection.Open();
			string database = connectionString.Replace("|DataDirectory|",
				Convert.ToString(AppDomain.CurrentDomain.GetData("DataDirectory")));
			lock (m_Prepared)
			{
				if (!m_Prepared.Contains(database))
				{
					string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "MoveOutSetup.sql"));
					using (SqliteCommand command = new SqliteCommand(schema, connection))
					{
						command.ExecuteNonQuery();
					}
					m_Prepared.Add(database);
				}
			}
			return connection;
		}

		/// <summary>
		/// Creates a command on the connection (and transaction, when given) with its parameters
		/// given as name/value pairs: "@Name", value, ...
		/// </summary>
		internal static SqliteCommand Command(SqliteConnection connection, SqliteTransaction transaction, string sql, params object[] parameters)
		{
			SqliteCommand command = new SqliteCommand(sql, connection, transaction);
			for (int i = 0; i + 1 < parameters.Length; i += 2)
			{
				command.Parameters.Add(new SqliteParameter((string)parameters[i], parameters[i + 1]));
			}
			return command;
		}

		/// <summary>
		/// Reads the rows of the query into items (cleared first), one item a row made by read. A
		/// failure becomes an error Result of source with the failure text.
		/// </summary>
		internal static Result Load<T>(List<T> items, Func<IDataRecord, T> read, object source, string failure, string sql, params object[] parameters)
		{
			Result res = Result.Success;
			items.Clear();
			try
			{
				using (SqliteConnection connection = Open())
				using (SqliteCommand command = Command(connection, null, sql, parameters))
				using (SqliteDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						items.Add(read(reader));
					}
				}
			}
			catch (Exception e)
			{
				res += new Result(source, FAILEDStore, ResultSeverity.Error, failure, e);
			}
			return res;
		}

		/// <summary>The key of the row the connection inserted last.</summary>
		internal static int LastInsertKey(SqliteConnection connection, SqliteTransaction transaction)
		{
			using (SqliteCommand command = Command(connection, transaction, "SELECT last_insert_rowid()"))
			{
				return Convert.ToInt32(command.ExecuteScalar());
			}
		}
	}
}
