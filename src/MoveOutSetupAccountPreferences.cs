/*
 * A page class whose protected fields hold the page's controls: a form, an edit box, two labels,
 * two group areas, two grids with six columns each, a navigation bar and three buttons. Page_Load
 * is empty, so anything the page does on load comes from the base Welririx.UI.Web.Controls.Page
 * class or from the page markup.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Welririx.Billing
{
	/// <summary>
	/// Summary description for MoveOutSetupAccountPreferences.
	/// </summary>
	public class MoveOutSetupAccountPreferences : Welririx.UI.Web.Controls.Page
	{
		/// <summary>
		/// ASP.NET assigns these fields from controls in the markup whose IDs match the field
		/// names, so renaming only one side leaves the field null at run time.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlForm form2;
		protected Welririx.UI.Web.Controls.GroupArea gaAccountPreferencesHeading;
		protected Welririx.UI.Web.Controls.Label lblDirectDebitPromptExample;
		protected Welririx.UI.Web.Controls.EditBox ebPromptQuestion;
		protected Welririx.UI.Web.Controls.Label lblHelpLinks;
		protected Welririx.UI.Web.Controls.Grid gdAccountPreferencesHeading;
		protected Welririx.UI.Web.Controls.GridColumn gcMoveOutHelpIDAccountPreferencesHeading;
		protected Welririx.UI.Web.Controls.GridColumn gcMoveOutHelpKeyAccountPreferencesHeading;
		protected Welririx.UI.Web.Controls.GridColumn gcHelpLinkTextAccountPreferencesHeading;
		protected Welririx.UI.Web.Controls.GridColumn gcKnowledgeBaseKeyAccountPreferencesHeading;
		protected Welririx.UI.Web.Controls.GridColumn gcKnowledgeBaseDescriptionAccountPreferencesHeading;
		protected Welririx.UI.Web.Controls.GridColumn gcDisplayOrderAccountPreferencesHeading;
		protected Welririx.UI.Web.Controls.GroupArea gaDirectDebitPrompt;
		protected Welririx.UI.Web.Controls.Grid gdDirectDebitPrompt;
		protected Welririx.UI.Web.Controls.GridColumn gcMoveOutHelpIDDirectDebitPrompt;
		protected Welririx.UI.Web.Controls.GridColumn gcMoveOutHelpKeyDirectDebitPrompt;
		protected Welririx.UI.Web.Controls.GridColumn gcHelpLinkTextDirectDebitPrompt;
		protected Welririx.UI.Web.Controls.GridColumn gcKnowledgeBaseKeyDirectDebitPrompt;
		protected Welririx.UI.Web.Controls.GridColumn gcKnowledgeBaseDescriptionDirectDebitPrompt;
		protected Welririx.UI.Web.Controls.GridColumn gcDisplayOrderDirectDebitPrompt;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Welririx.UI.Web.Controls.Button BtnSave;
		protected Welririx.UI.Web.Controls.Button Button1;
		protected Welririx.UI.Web.Controls.Button BtnClose;

		/// <summary>
		/// Nothing runs here, so the page does no loading of its own beyond the base class.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}
