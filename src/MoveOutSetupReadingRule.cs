/*
 * Code-behind for the move-out reading rule page. It declares the page's controls: a navigation
 * bar, save, spacer and close buttons, and a group area with three radio buttons (days prior, days
 * afterward, account exception) plus edit boxes and drop-down boxes for the prior and afterward
 * day values. Page_Load is empty, so the page itself adds no behavior to these controls.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing
{
	/// <summary>
	/// Page that holds the controls of the move out reading rule.
	/// </summary>
	public class MoveOutSetupReadingRule : Welririx.UI.Web.Controls.Page
	{
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected Welririx.UI.Web.Controls.NavigationBar NvMoveOutReadingRule;
		protected Welririx.UI.Web.Controls.Button btnSave;
		protected Welririx.UI.Web.Controls.Button btnSpacer;
		protected Welririx.UI.Web.Controls.Button btnClose;
		protected Welririx.UI.Web.Controls.GroupArea gaMoveOutReadingRule;
		/// <summary>
		/// Each of the two day options pairs with an edit box, a drop-down box and a label.
		/// </summary>
		protected Welririx.UI.Web.Controls.RadioButton rbMoveOutSetupRuleDaysPrior;
		protected Welririx.UI.Web.Controls.RadioButton rbMoveOutSetupRuleDaysAfterward;
		protected Welririx.UI.Web.Controls.RadioButton rbCreateAccountException;
		protected Welririx.UI.Web.Controls.EditBox ebMostReadingDaysPrior;
		protected Welririx.UI.Web.Controls.EditBox ebMostReadingDaysAfterward;
		protected Welririx.UI.Web.Controls.DropDownBox ddbReadingDaysPrior;
		protected Welririx.UI.Web.Controls.DropDownBox ddbReadingDaysAfterward;
		protected Welririx.UI.Web.Controls.Label lblDaysPrior;
		protected Welririx.UI.Web.Controls.Label lblDaysAfterward;

		#endregion
	}
}
