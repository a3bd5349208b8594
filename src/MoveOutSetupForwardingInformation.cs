using System;
using System.Web;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
	/// <summary>
	///		Page for the Forwarding Information help links.
	///	</summary>
	public class MoveOutSetupForwardingInformation : Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;

		protected GroupArea gaForwardingInformationHeading;
		protected Label lblMoveOutDatePromptExample;
		protected EditBox ebPromptQuestion;

		/// <summary>
		/// Follows the same "gd" plus line-name pattern, here for the MOVEOUTFORWARD
		/// line.
		/// </summary>
		protected Grid gdMOVEOUTFORWARD;
		/// <summary>
		/// Column IDs use the working-table names plus the line name, as for the contact heading
		/// grid.
		/// </summary>
		protected GridColumn gcMoveOutHelpIDMOVEOUTFORWARD;
		protected GridColumn gcMoveOutHelpKeyMOVEOUTFORWARD;
		protected GridColumn gcHelpLinkTextMOVEOUTFORWARD;
		protected GridColumn gcKnowledgeBaseKeyMOVEOUTFORWARD;
		protected GridColumn gcKnowledgeBaseDescriptionMOVEOUTFORWARD;
		protected GridColumn gcDisplayOrderMOVEOUTFORWARD;

		protected NavigationBar NavigationBar1;
		protected Button BtnSave;
		protected Button Button1;
		protected Button BtnClose;

		protected void Page_Load(object sender, System.EventArgs e)
		{
		}

	}}
