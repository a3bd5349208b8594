/*
 * Declares the move-out instructions page's controls: a form, a services drop-down, the
 * gdMoveOutHeading grid, a navigation bar and buttons; loading the page does nothing more. The
 * grid's column fields follow the gc<Name><line> naming that the applet's binding code builds,
 * here with the suffix MoveOutHeading.
 */
using System;
using System.Web.UI.HtmlControls;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing
{
    public class MoveOutSetupMoveOutInstructions : Welririx.UI.Web.Controls.Page
    {
        protected HtmlForm form2;
        protected GroupArea gaMoveOutInstructionsHeading;
        protected DropDownBox cboServices;
        protected Grid gdMoveOutHeading;
        protected GridColumn gcMoveOutHelpIDMoveOutHeading;
        protected GridColumn gcMoveOutHelpKeyMoveOutHeading;
        protected GridColumn gcHelpLinkTextMoveOutHeading;
        protected GridColumn gcKnowledgeBaseKeyMoveOutHeading;
        protected GridColumn gcKnowledgeBaseDescriptionMoveOutHeading;
        protected GridColumn gcDisplayOrderMoveOutHeading;
        protected NavigationBar NavigationBar1;
        protected Button BtnSave;
        protected Button Button1;
        protected Button BtnClose;

        public MoveOutSetupMoveOutInstructions()
        {
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
