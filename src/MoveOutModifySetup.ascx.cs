/*
 * Code-behind for the modify move-out setup user control. It declares the options, section grid
 * and confirmation-message controls, and it differs from the cancel setup control only in having
 * no reading-request edit box. The load handler is empty, so there is no logic here.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.DataAccess;
using Welririx.Core.Logging;
using Welririx.CRM;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
    public partial class MoveOutModifySetup : System.Web.UI.UserControl
	{
		/// <summary>
		/// ASP.NET assigns these fields from the markup controls with matching IDs, so renaming a
		/// field without changing the markup leaves it null.
		/// </summary>
		protected Welririx.UI.Web.Controls.GroupArea gaModifyMoveOutOptions;
		protected Welririx.UI.Web.Controls.EditBox ebModifyLogType;
		protected Welririx.UI.Web.Controls.EditBox ebModifyMaximumDays;
		protected Welririx.UI.Web.Controls.GroupArea gaModifyMoveOutSections;
		protected Welririx.UI.Web.Controls.Grid gdDisplayModifySequence;
		protected Welririx.UI.Web.Controls.GridColumn gcModifySectionOrder;
		protected Welririx.UI.Web.Controls.GridColumn gcModifySectionID;
		protected Welririx.UI.Web.Controls.GridColumn gcModifyConfigure;
		protected Welririx.UI.Web.Controls.GridColumn gcModifySectionDetails;
		protected Welririx.UI.Web.Controls.GroupArea gaModifyConfirmationMessage;
		protected Welririx.UI.Web.Controls.HTMLComments htmlModifyConfirmationMessage;

		/// <summary>
		/// Nothing is done on load.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
		
		}
	}
}
