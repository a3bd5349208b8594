using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.CRM;

namespace Welririx.Billing
{
	/// <summary>
	/// A help link shown on one move-out line (moniker Welririx.Billing.MoveOutHelp).
	/// </summary>
	public interface IMoveOutHelp
	{
		int MoveOutHelpKey { get; }
		string HelpLinkText { get; }
		KnowledgeBase KnowledgeBase { get; }
		MoveOutHelpLines MoveOutLine { get; }
		int DisplayOrder { get; }

		/// <summary>Applies the help rows of the table by their gcMoveOutHelpMode.</summary>
		Result ManageMoveOutHelp(DataTable moveOutHelp);
	}

	/// <summary>
	/// Help links (moniker Welririx.Billing.MoveOutHelpCollection); enumerates IMoveOutHelp.
	/// </summary>
	public interface IMoveOutHelpCollection : IEnumerable
	{
		/// <summary>Loads every help link, ordered by line, then display order.</summary>
		Result Load();

		/// <summary>Loads the help links of exactly this line, ordered by display order.</summary>
		Result LoadMoveOutHelp(MoveOutHelpLines moveOutLine);
	}
}
