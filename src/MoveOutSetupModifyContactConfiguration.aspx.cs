/*
 * Declares the server controls of the modify-contact move-out help page: a group area with a
 * checkbox, an editable grid with its columns, a navigation bar, and save, spacer and close
 * buttons; Page_Load does nothing.
 */
using System;

using Welririx.Core;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing
{
	public class MoveOutSetupModifyContactConfiguration : Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected GroupArea gaModifyContact;
		protected CheckBox cbSowModifyContact;
		protected Welririx.UI.Web.Controls.Grid gdModifyContact;
		/// <summary>
		/// These column IDs match the column names of the move-out help table that the
		/// cancel-services applet builds.
		/// </summary>
		protected Welririx.UI.Web.Controls.GridColumn gcMoveOutHelpID;
		protected Welririx.UI.Web.Controls.GridColumn gcMoveOutHelpKey;
		protected Welririx.UI.Web.Controls.GridColumn gcHelpLinkText;
		protected Welririx.UI.Web.Controls.GridColumn gcKnowledgeBaseKey;
		protected Welririx.UI.Web.Controls.GridColumn gcKnowledgeBaseDescription;
		protected Welririx.UI.Web.Controls.GridColumn gcDisplayOrder;
		protected NavigationBar NavigationBar1;
		protected Welririx.UI.Web.Controls.Button btnSave;
		protected Welririx.UI.Web.Controls.Button btnSpacer;
		protected Welririx.UI.Web.Controls.Button btnClose;

		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}
