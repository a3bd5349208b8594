/*
 * Code-behind for the modal page that shows two editable help-link grids, one under each heading,
 * with the columns, navigation bar and buttons the markup binds to. The page class does no work of
 * its own: the applet in the other file opens this page, fills the grids and handles their events.
 * It finds each grid by "gd" plus a line value and reads columns by a base name plus the same line
 * value, so control IDs here must keep that pattern.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Welririx.Core;
using Welririx.Utility;

using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
	public class MoveOutSetupConfirmContactInformation : Welririx.UI.Web.Controls.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		/// <summary>
		/// Each heading gets a group area and a grid, and the grid IDs end with the heading name
		/// the applet appends.
		/// </summary>
		protected Welririx.UI.Web.Controls.GroupArea gaConfirmContactHeading;
		protected Welririx.UI.Web.Controls.Label lblHelpLinks;
		protected Welririx.UI.Web.Controls.Grid gdConfirmContactHeading;
		/// <summary>
		/// The column IDs are the applet's base column names with the heading name appended, such
		/// as gcDisplayOrder plus ConfirmContactHeading; renaming one breaks the applet's cell
		/// lookups for that grid.
		/// </summary>
		protected Welririx.UI.Web.Controls.GridColumn gcMoveOutHelpIDConfirmContactHeading;
		protected Welririx.UI.Web.Controls.GridColumn gcMoveOutHelpKeyConfirmContactHeading;
		protected Welririx.UI.Web.Controls.GridColumn gcHelpLinkTextConfirmContactHeading;
		protected Welririx.UI.Web.Controls.GridColumn gcKnowledgeBaseKeyConfirmContactHeading;
		protected Welririx.UI.Web.Controls.GridColumn gcKnowledgeBaseDescriptionConfirmContactHeading;
		protected Welririx.UI.Web.Controls.GridColumn gcDisplayOrderConfirmContactHeading;
		protected Welririx.UI.Web.Controls.GroupArea gaSeasonalAddressHeading;
		protected Welririx.UI.Web.Controls.Grid gdSeasonalAddressHeading;
		protected Welririx.UI.Web.Controls.GridColumn gcMoveOutHelpIDSeasonalAddressHeading;
		protected Welririx.UI.Web.Controls.GridColumn gcMoveOutHelpKeySeasonalAddressHeading;
		protected Welririx.UI.Web.Controls.GridColumn gcHelpLinkTextSeasonalAddressHeading;
		protected Welririx.UI.Web.Controls.GridColumn gcKnowledgeBaseKeySeasonalAddressHeading;
		protected Welririx.UI.Web.Controls.GridColumn gcKnowledgeBaseDescriptionSeasonalAddressHeading;
		protected Welririx.UI.Web.Controls.GridColumn gcDisplayOrderSeasonalAddressHeading;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Welririx.UI.Web.Controls.Button BtnSave;
		protected Welririx.UI.Web.Controls.Button Button1;
		protected Welririx.UI.Web.Controls.Button BtnClose;

		/// <summary>
		/// Empty on purpose; the grids are filled by the applet's InitialLoad, not on page load.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}
