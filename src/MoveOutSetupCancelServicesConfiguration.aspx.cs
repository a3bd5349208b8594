/*
 * Page for the cancel-services help-link grid shown with a navigation bar and save and close
 * buttons. Its grid has the same column set as the cancel-contact page. The class only declares
 * these controls; its constructor and load handler are empty.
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

using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;


namespace Welririx.Billing
{
    /// <summary>
    /// This page is used to configure a Move Out Cancel Help link
    /// that is presented to the client via a client portal.
    /// </summary>
    public partial class MoveOutSetupCancelServicesConfiguration : Welririx.UI.Web.Controls.Page
    {
        #region Controls
        /// <summary>
        /// The server-side head element is declared so that code can reach the page header.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Welririx.UI.Web.Controls.GroupArea gaCancelServices;
        /// <summary>
        /// The column IDs repeat those of the cancel-contact grid, but the grid ID is
        /// gdCancelServices, so the cancel-contact applet's lookups by gdCancelContact do not find
        /// this grid.
        /// </summary>
        protected Welririx.UI.Web.Controls.Grid gdCancelServices;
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

        #region Constructors

        /// <summary>
        /// Required by the designer
        /// </summary>
        public MoveOutSetupCancelServicesConfiguration()
        {
           
        }

        #endregion
        /// <summary>
        /// Nothing is done on load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
