// Stand-in for the vendor CRM's knowledge-base article component. It keeps its KnowledgeBase table
// in the module's store (connection string "Welririx") and creates it itself; key 1 is "none".
using System.Configuration;
using System.Data;
using Mono.Data.Sqlite;
using Welririx.Core;

namespace Welririx.CRM
{
	public class KnowledgeBase
	{
		public int KnowledgeBaseKey { get; set; }
		public string Description { get; private set; } = "";

		public Result LoadByKey()
		{
			using (IDbConnection connection = Open())
			using (IDbCommand command = connection.CreateCommand())
			{
				command.CommandText = "SELECT Description FROM KnowledgeBase WHERE KnowledgeBaseKey = @key";
				command.Parameters.Add(new SqliteParameter("@key", KnowledgeBaseKey));
				object description = command.ExecuteScalar();
				Description = Converter.CastToString(description);
				return description == null ? Result.NoDataFound : Result.Success;
			}
		}

		internal static IDbConnection Open()
		{
			SqliteConnection connection = new SqliteConnection(ConfigurationManager.ConnectionStrings["Welririx"].ConnectionString);
			connection.Open();
			using (IDbCommand command = connection.CreateCommand())
			{
				command.CommandText = "CREATE TABLE IF NOT EXISTS KnowledgeBase (KnowledgeBaseKey INTEGER PRIMARY KEY, Description TEXT NOT NULL);"
					+ "INSERT OR IGNORE INTO KnowledgeBase (KnowledgeBaseKey, Description) VALUES (1, '');";
				command.ExecuteNonQuery();
			}
			return connection;
		}
	}
}
