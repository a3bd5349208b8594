// Stand-in for the vendor framework's page base (Welririx.UI.Web.Controls.Page): serves the top
// applet of the session. First show: InitialLoad and the first tab's action. Postback: posted values
// into the applet's control values and bound components, then the applet method the event names.
// Plain replacement written for this module; see README.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Welririx.Core;

namespace Welririx.UI.Web.Controls
{
	public abstract class PageCommand { }

	public class CmdSetValidationMsg : PageCommand
	{
		public CmdSetValidationMsg(string controlId, string message) { ControlId = controlId; Message = message; }
		public string ControlId { get; private set; }
		public string Message { get; private set; }
	}

	public class CmdShowMessageBox : PageCommand
	{
		public enum MessageBoxType { Ok, STATUS }
	}

	public class Page : System.Web.UI.Page
	{
		private AppletSession m_Session;

		internal VisualApplet Applet { get; private set; }

		public Result AddCommand(PageCommand command)
		{
			CmdSetValidationMsg validation = command as CmdSetValidationMsg;
			if (validation != null && Applet != null)
			{
				Applet.Messages.Add(validation.ControlId + ": " + validation.Message);
			}
			return Result.Success;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			m_Session = AppletSession.Current;
			VisualApplet applet = m_Session.Top;
			if (applet == null || !IsPageOf(applet))
			{
				Response.Redirect(applet == null ? "~/Default.aspx" : applet.ViewUrl, true);
				return;
			}
			Applet = applet;
			applet.CurrentPage = this;
			foreach (KeyValuePair<string, string> tab in applet.Tabs.ToList())
			{
				LoadTab(tab.Key, tab.Value);
			}
			if (!applet.Loaded)
			{
				TabPage first = All<TabPage>(this).FirstOrDefault();
				if (m_Session.Load(applet).IsSuccess && first != null && first.Action != null)
				{
					m_Session.Raise(applet, first.Action, first.ID);
				}
			}
			else if (Request.HttpMethod == "POST")
			{
				Postback(applet);
			}
			if (m_Session.Top != applet)
			{
				applet.CurrentPage = null;
				Response.Redirect(m_Session.Top.ViewUrl, true);
			}
		}

		protected override void OnUnload(EventArgs e)
		{
			if (Applet != null) Applet.CurrentPage = null;
			base.OnUnload(e);
		}

		private bool IsPageOf(VisualApplet applet)
		{
			return applet.ViewUrl != null && string.Equals(ResolveUrl(applet.ViewUrl), Request.Path, StringComparison.OrdinalIgnoreCase);
		}

		private void Postback(VisualApplet applet)
		{
			List<FormControl> changed = new List<FormControl>();
			foreach (FormControl control in All<FormControl>(this))
			{
				object before = control.Value;
				if (control.ReadPosted(Request.Form) && control.ChangeAction != null && !Equals(Converter.CastToString(before), Converter.CastToString(control.Value)))
				{
					changed.Add(control);
				}
			}
			foreach (FormControl control in changed)
			{
				m_Session.Raise(applet, control.ChangeAction, control.ID);
			}
			string act = Request.Form["__ACT"];
			if (string.IsNullOrEmpty(act)) return;
			string[] parts = act.Split('|');
			Control source = FindIn(this, parts[1]);
			if (source is Grid)
			{
				((Grid)source).Raise(m_Session, applet, parts, Request.Form);
			}
			else if (source is TabPage)
			{
				m_Session.Raise(applet, ((TabPage)source).Action, source.ID);
			}
			else if (source is Button)
			{
				m_Session.Raise(applet, ((Button)source).Action, source.ID);
			}
		}

		/// <summary>Loads the user control into the tab page once.</summary>
		internal void LoadTab(string tabPageId, string userControlUrl)
		{
			Control tabPage = FindIn(this, tabPageId);
			if (tabPage != null && tabPage.Controls.OfType<UserControl>().Count() == 0)
			{
				tabPage.Controls.Add(LoadControl(userControlUrl));
			}
		}

		/// <summary>Checks required and numeric edit boxes; their messages show on the page.</summary>
		internal bool ValidateControls(VisualApplet applet)
		{
			bool valid = true;
			foreach (EditBox box in All<EditBox>(this).Where(b => b.Visible))
			{
				string text = box.Text.Trim();
				int number;
				if ((box.Required && text.Length == 0) || (box.Numeric && text.Length > 0 && !int.TryParse(text, out number)))
				{
					applet.Messages.Add((box.Caption ?? box.ID) + (text.Length == 0 ? " is required." : " must be a whole number."));
					valid = false;
				}
			}
			return valid;
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (Applet == null) return;
			foreach (FormControl control in All<FormControl>(this))
			{
				control.ShowBound();
			}
			HtmlForm form = All<HtmlForm>(this).FirstOrDefault();
			if (form != null && Applet.Messages.Count > 0)
			{
				form.Controls.AddAt(0, new LiteralControl("<div class=\"messages\">"
					+ string.Join("", Applet.Messages.Select(m => "<p>" + System.Web.HttpUtility.HtmlEncode(m) + "</p>")) + "</div>"));
				Applet.Messages.Clear();
			}
		}

		internal static Control FindIn(Control root, string id)
		{
			foreach (Control child in root.Controls)
			{
				if (child.ID == id) return child;
				Control found = FindIn(child, id);
				if (found != null) return found;
			}
			return null;
		}

		internal static IEnumerable<T> All<T>(Control root) where T : Control
		{
			foreach (Control child in root.Controls)
			{
				if (child is T) yield return (T)child;
				foreach (T inner in All<T>(child)) yield return inner;
			}
		}
	}
}
