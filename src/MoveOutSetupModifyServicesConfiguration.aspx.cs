/*
 * Code-behind of the modify-services configuration page. It declares the page's controls: a group
 * area holding a maximum-interval edit box with its label, a grid whose columns use the same gc
 * names as the move-out help table, and a navigation bar with save, spacer and close buttons.
 * Page_Load does no work of its own.
 */
using Welririx.Billing.Business;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.WebServices.Extensions;
using Welririx.UI.CRUD;
using Welririx.UI.Events;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using System;
using System.Web.UI.HtmlControls;

namespace Welririx.Billing
{
    public class MoveOutSetupModifyServicesConfiguration : Welririx.UI.Web.Controls.Page
    {
        #region " HTML Controls "

        protected HtmlHead Head1;
        protected HtmlForm form1;

        protected GroupArea gaModifyServices;
        protected EditBox ebModifyMaximumInterval;
        protected Label lblModifyMaximumInterval;

        protected Grid gdModifyServices;
        protected GridColumn gcMoveOutHelpID;
        protected GridColumn gcMoveOutHelpKey;
        protected GridColumn gcHelpLinkText;
        protected GridColumn gcKnowledgeBaseKey;
        protected GridColumn gcKnowledgeBaseDescription;
        protected GridColumn gcDisplayOrder;

        protected NavigationBar NavigationBar1;
        protected Button btnSave;
        protected Button btnSpacer;
        protected Button btnClose;

        #endregion

        /// <summary>
        /// Empty handler: all loading and event handling happen outside this class.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
