using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Welririx.Core;

namespace Welririx.Billing
{
	/// <summary>
	/// Help links (moniker Welririx.Billing.MoveOutHelpCollection); enumerates MoveOutHelp.
	/// </summary>
	public class MoveOutHelpCollection : IMoveOutHelpCollection
	{
		private const string m_SELECTHelp = "SELECT MoveOutHelpKey, MoveOutLine, HelpLinkText, KnowledgeBaseKey, DisplayOrder FROM MoveOutHelp";

		private readonly List<MoveOutHelp> m_Items = new List<MoveOutHelp>();

		/// <summary>Loads every help link, ordered by line, then display order.</summary>
		public Result Load()
		{
			return Load(m_SELECTHelp + " ORDER BY MoveOutLine, DisplayOrder, MoveOutHelpKey");
		}

		/// <summary>
		/// Loads the help links of exactly this line, ordered by display order. All is an ordinary
		/// line here, not "every line".
		/// </summary>
		public Result LoadMoveOutHelp(MoveOutHelpLines moveOutLine)
		{
			return Load(m_SELECTHelp + " WHERE MoveOutLine = @MoveOutLine ORDER BY DisplayOrder, MoveOutHelpKey",
				"@MoveOutLine", (int)moveOutLine);
		}

		/// <summary>Loads the rows of the query, then each row's knowledge-base article.</summary>
		private Result Load(string sql, params object[] parameters)
		{
			Result res = MoveOutSetupStore.Load(m_Items, Read, this, "Unable to load the move out help.", sql, parameters);
			// The articles are read after the help rows are closed; the article component opens its
			// own connection.
			try
			{
				foreach (MoveOutHelp help in m_Items)
				{
					Result kb = help.KnowledgeBase.LoadByKey();
					if (!kb.IsSuccess)
					{
						res += kb;
					}
				}
			}
			catch (Exception e)
			{
				res += new Result(this, MoveOutSetupStore.FAILEDStore, ResultSeverity.Error,
					"Unable to load the move out help.", e);
			}
			return res;
		}

		private static MoveOutHelp Read(IDataRecord record)
		{
			MoveOutHelp help = new MoveOutHelp();
			help.MoveOutHelpKey = Converter.CastToInt(record["MoveOutHelpKey"]);
			help.MoveOutLine = (MoveOutHelpLines)Converter.CastToInt(record["MoveOutLine"]);
			help.HelpLinkText = Converter.CastToString(record["HelpLinkText"]);
			help.KnowledgeBase.KnowledgeBaseKey = Converter.CastToInt(record["KnowledgeBaseKey"]);
			help.DisplayOrder = Converter.CastToInt(record["DisplayOrder"]);
			return help;
		}

		public IEnumerator GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}
	}
}
