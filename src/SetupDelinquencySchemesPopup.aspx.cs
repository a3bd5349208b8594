using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing
{
	/// <summary>
	/// The page of SetupDelinquencySchemesPopupApplet: the current scheme, the list of schemes with a
	/// select link on each code, and a Close button. The fields are bound by name to the markup.
	/// </summary>
	public partial class SetupDelinquencySchemesPopup : Welririx.UI.Web.Controls.Page
	{
		#region Controls
		protected System.Web.UI.HtmlControls.HtmlHead Head1;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Welririx.UI.Web.Controls.Label lblCurrentScheme;
		protected Welririx.UI.Web.Controls.Grid gdDelinquencySchemes;
		protected Welririx.UI.Web.Controls.GridColumn gcSchemeKey;
		protected Welririx.UI.Web.Controls.GridColumn gcSchemeCode;
		protected Welririx.UI.Web.Controls.GridColumn gcGroupCode;
		protected Welririx.UI.Web.Controls.GridColumn gcDelinquencySetupName;
		protected Welririx.UI.Web.Controls.Button btnClose;
		#endregion

		protected void Page_Load(object sender, EventArgs e)
		{

		}
	}
}
