/*
 * Declares the controls of a page that shows a services drop-down, two grids of help links and a
 * navigation bar with three buttons. Nothing in this class assigns, fills or wires up these
 * fields, and its load handler is empty, so the page has no behavior of its own here.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing
{
    public class MoveOutSetupNewAccountServices : Welririx.UI.Web.Controls.Page
    {
        protected HtmlForm form2;
        protected GroupArea gaNewAccountServices;
        protected DropDownBox cboServices;
        protected Welririx.UI.Web.Controls.Label lblHelpLinks;
        /// <summary>
        /// Each of the six columns declared below is repeated for the optional-services grid, with
        /// the grid's name as suffix.
        /// </summary>
        protected Grid gdPROVIDEDSERVICES;
        protected GridColumn gcMoveOutHelpIDPROVIDEDSERVICES;
        protected GridColumn gcMoveOutHelpKeyPROVIDEDSERVICES;
        protected GridColumn gcHelpLinkTextPROVIDEDSERVICES;
        protected GridColumn gcKnowledgeBaseKeyPROVIDEDSERVICES;
        protected GridColumn gcKnowledgeBaseDescriptionPROVIDEDSERVICES;
        protected GridColumn gcDisplayOrderPROVIDEDSERVICES;
        protected GroupArea gaOptionalServicesHeading;
        /// <summary>
        /// A column added to one grid should be mirrored in the other.
        /// </summary>
        protected Grid gdOPTIONALSERVICES;
        protected GridColumn gcMoveOutHelpIDOPTIONALSERVICES;
        protected GridColumn gcMoveOutHelpKeyOPTIONALSERVICES;
        protected GridColumn gcHelpLinkTextOPTIONALSERVICES;
        protected GridColumn gcKnowledgeBaseKeyOPTIONALSERVICES;
        protected GridColumn gcKnowledgeBaseDescriptionOPTIONALSERVICES;
        protected GridColumn gcDisplayOrderOPTIONALSERVICES;
        protected NavigationBar NavigationBar1;
        protected Welririx.UI.Web.Controls.Button BtnSave;
        protected Welririx.UI.Web.Controls.Button Button1;
        protected Welririx.UI.Web.Controls.Button BtnClose;

        /// <summary>
        /// Left empty, so no data is loaded or bound when the page loads.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
