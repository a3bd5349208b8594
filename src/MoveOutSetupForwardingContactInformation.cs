/*
 * Declares the controls of the forwarding-contact help-link page: a group area with one grid of
 * six columns, a navigation bar and three buttons. Page_Load is empty, so the grid is filled and
 * read only by the applet that opens a page of this name.
 */
using System;
using System.Web;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
	/// <summary>
	///		Page for the Forwarding Contact Information help links.
	///	</summary>
	public class MoveOutSetupForwardingContactInformation : Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;

		protected GroupArea gaForwardingContactHeading;
		/// <summary>
		/// The "gd" prefix and the ForwardingContactHeading suffix match the names the applet
		/// builds when it looks up this grid and its columns.
		/// </summary>
		protected Grid gdForwardingContactHeading;
		protected GridColumn gcMoveOutHelpIDForwardingContactHeading;
		protected GridColumn gcMoveOutHelpKeyForwardingContactHeading;
		protected GridColumn gcHelpLinkTextForwardingContactHeading;
		protected GridColumn gcKnowledgeBaseKeyForwardingContactHeading;
		protected GridColumn gcKnowledgeBaseDescriptionForwardingContactHeading;
		protected GridColumn gcDisplayOrderForwardingContactHeading;

		protected NavigationBar NavigationBar1;
		protected Button BtnSave;
		protected Button Button1;
		protected Button BtnClose;

		protected void Page_Load(object sender, System.EventArgs e)
		{
		}

	}}
