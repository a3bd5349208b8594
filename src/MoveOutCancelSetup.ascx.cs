/*
 * Code-behind for the cancel move-out setup user control. It declares the option edit boxes, the
 * section sequence grid with its columns and the confirmation-message area, and adds no logic of
 * its own because its load handler is empty.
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
public partial class MoveOutCancelSetup : System.Web.UI.UserControl
	{
		/// <summary>
		/// ASP.NET fills each of these fields from the markup control with the same ID, so a field
		/// name must match that ID or the field stays null.
		/// </summary>
		protected Welririx.UI.Web.Controls.GroupArea gaCancelMoveOutOptions;
		protected Welririx.UI.Web.Controls.EditBox ebCancelLogType;
		protected Welririx.UI.Web.Controls.EditBox ebCancelReadingRequest;
		protected Welririx.UI.Web.Controls.EditBox ebCancelMaximumDays;
		protected Welririx.UI.Web.Controls.GroupArea gaCancelMoveOutSections;
		/// <summary>
		/// The grid's columns have their own fields, so code can reach each column directly.
		/// </summary>
		protected Welririx.UI.Web.Controls.Grid gdDisplayCancelSequence;
		protected Welririx.UI.Web.Controls.GridColumn gcCancelSectionOrder;
		protected Welririx.UI.Web.Controls.GridColumn gcCancelSectionID;
		protected Welririx.UI.Web.Controls.GridColumn gcCancelConfigure;
		protected Welririx.UI.Web.Controls.GridColumn gcCancelSectionDetails;
		protected Welririx.UI.Web.Controls.GroupArea gaCancelConfirmationMessage;
		protected Welririx.UI.Web.Controls.HTMLComments htmlCancelConfirmationMessage;

		/// <summary>
		/// Nothing is done on load.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
		
		}
	}
}
