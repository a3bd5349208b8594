/*
 * Code-behind for a move-out user control that declares no server controls and adds no behavior.
 * Its only member is a load handler with an empty body, so nothing runs on load.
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
    public partial  class ManageMoveOutInitializeSetup : System.Web.UI.UserControl
	{
		protected void Page_Load(object sender, EventArgs e)
		{
		
		}
	}
}
