/*
 * Page that hosts the cancel-contact help-link grid edited through
 * MoveOutSetupCancelContactConfigurationApplet, which opens it as a 590 by 225 modal window. All
 * of that applet's work happens there, and this page's load handler is empty.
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
    /// <summary>
    /// This page is used to configure contact information shown
    /// on the client in the case a move out cancel was requested.
    /// </summary>
    public partial class MoveOutSetupCancelContactConfiguration : Welririx.UI.Web.Controls.Page
    {
        #region Controls
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Welririx.UI.Web.Controls.GroupArea gaCancelContact;
        protected Welririx.UI.Web.Controls.CheckBox cbSowCancelContact;
        /// <summary>
        /// The grid ID must stay gdCancelContact, because the applet finds both the grid control
        /// and its posted state by that exact name.
        /// </summary>
        protected Welririx.UI.Web.Controls.Grid gdCancelContact;
        /// <summary>
        /// These column IDs are the same names as the DataTable columns the applet creates and
        /// fills, so the grid binds and edits by them. gcMoveOutHelpID holds the table's generated
        /// primary key, which the applet uses to find rows.
        /// </summary>
        protected Welririx.UI.Web.Controls.GridColumn gcMoveOutHelpID;
        protected Welririx.UI.Web.Controls.GridColumn gcMoveOutHelpKey;
        protected Welririx.UI.Web.Controls.GridColumn gcHelpLinkText;
        protected Welririx.UI.Web.Controls.GridColumn gcKnowledgeBaseKey;
        protected Welririx.UI.Web.Controls.GridColumn gcKnowledgeBaseDescription;
        protected Welririx.UI.Web.Controls.GridColumn gcDisplayOrder;
        protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
        protected Welririx.UI.Web.Controls.Button btnSave;
        protected Welririx.UI.Web.Controls.Button btnSpacer;
        protected Welririx.UI.Web.Controls.Button btnClose;
        #endregion

        #region Protected Methods
        /// <summary>
        /// Nothing is done on load; data loading and edits are handled by the applet.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
        #endregion
    }
}
