<%@ Page Language="C#" %>
<script runat="server">
	// Start page: opens Manage Move Out Setup through the framework and shows its page.
	protected void Page_Load(object sender, EventArgs e)
	{
		Welririx.UI.Web.AppletSession session = Welririx.UI.Web.AppletSession.Current;
		Welririx.Core.Result res = session.Start("Welririx.Billing.ManageMoveOutSetupApplet");
		if (res.IsSuccess)
		{
			Response.Redirect(session.TopPageUrl);
		}
		foreach (string message in res.Messages)
		{
			Response.Write(Server.HtmlEncode(message) + "<br />");
		}
	}
</script>
