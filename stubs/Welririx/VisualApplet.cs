// Stand-in for the vendor framework's Welririx.UI.Web applets: the applet base classes, their
// component list, view context and the session's stack of open applets. Plain replacement written
// for this module; see README.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using Welririx.Core;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web.Events
{
	public delegate Result EventDelegate(params object[] args);
}

namespace Welririx.UI.Web
{
	/// <summary>The business components an applet registered, by ID.</summary>
	public class ComponentList
	{
		private readonly Dictionary<string, object> m_Components = new Dictionary<string, object>();

		public void Add(object component, string id) { m_Components[id] = component; }

		public object GetByID(string id)
		{
			object component;
			return m_Components.TryGetValue(id, out component) ? component : null;
		}
	}

	/// <summary>The applet's view: the control that raised the current event and the values of its controls.</summary>
	public class ViewContext
	{
		private readonly Hashtable m_ControlValues = new Hashtable();

		public string SourceID { get; internal set; }
		public Hashtable ControlValues { get { return m_ControlValues; } }
	}

	public abstract class VisualApplet
	{
		private readonly ComponentList m_CompList = new ComponentList();
		private readonly ViewContext m_VContext = new ViewContext();
		private readonly Dictionary<string, object> m_State = new Dictionary<string, object>();

		// What the page shows between requests: texts, items and enabled flags, by "ID.Name".
		internal readonly Dictionary<string, object> ControlState = new Dictionary<string, object>();
		internal readonly List<string> Messages = new List<string>();
		// Tab page ID and the user control FillTab loaded into it, in load order.
		internal readonly List<KeyValuePair<string, string>> Tabs = new List<KeyValuePair<string, string>>();
		internal string SelectedTab;
		internal string ViewUrl;
		internal string Title;
		internal bool Loaded;
		internal AppletSession Session;
		internal VisualApplet Parent;
		internal EventDelegate Callback;
		internal Page CurrentPage;

		protected internal virtual string PageUrl { get { return null; } }
		protected string PagePath { get { return "~"; } }
		protected ComponentList CompList { get { return m_CompList; } }
		protected object CurrentUser { get { return null; } }
		protected ViewContext VContext { get { return m_VContext; } }
		protected Page Page { get { return CurrentPage; } }
		internal ViewContext Context { get { return m_VContext; } }
		internal ComponentList Components { get { return m_CompList; } }

		protected internal virtual Result SetDefaultValues() { return Result.Success; }
		protected internal virtual void CleanUpStateSettings() { m_State.Clear(); }
		protected internal virtual Result InitialLoad() { return Result.Success; }
		public virtual Result InitView() { return Result.Success; }

		/// <summary>Applies the order the user gave the grid in args[0]: its rows are put in that order
		/// and the grid's sort column numbers them from 1.</summary>
		public virtual Result GridRearrangeClosed(params object[] args)
		{
			GridState grid = args != null && args.Length > 0 ? args[0] as GridState : null;
			if (grid != null)
			{
				grid.ApplyPendingOrder();
			}
			return Result.Success;
		}

		protected object NewComponent(string moniker) { return ServerApplication.NewComponent(moniker, CurrentUser); }
		protected object NewComponent(string moniker, object user) { return ServerApplication.NewComponent(moniker, user); }

		protected void SaveStateValue(string key, object value) { m_State[key] = value; }
		protected object GetStateValue(string key)
		{
			object value;
			return m_State.TryGetValue(key, out value) ? value : null;
		}
		protected void ClearStateValue(string key) { m_State.Remove(key); }

		protected object GetControlValue(string decoratedId) { return m_VContext.ControlValues[decoratedId]; }

		/// <summary>The value of the control whose ID contains the fragment (an exact ID first).</summary>
		protected object GetControlValueContaining(string partialId)
		{
			string key = FindKey(partialId);
			return key == null ? null : m_VContext.ControlValues[key];
		}

		protected Result SetControlValue(string id, object value)
		{
			m_VContext.ControlValues[id] = value;
			return Result.Success;
		}

		/// <summary>Sets a control's value; "grid!column" sets that column of the grid's row being edited.</summary>
		protected Result SetControlValueContaining(string partialId, object value)
		{
			string[] parts = partialId.Split('!');
			string key = FindKey(parts[0]);
			if (key == null)
			{
				return new Result(this, 0, ResultSeverity.Error, "No control matches '" + partialId + "'.");
			}
			GridState grid = m_VContext.ControlValues[key] as GridState;
			if (grid != null && parts.Length > 1)
			{
				return grid.SetCellValue("_EDITOR_RECORD_", grid.Columns[parts[1]], value);
			}
			m_VContext.ControlValues[key] = value;
			return Result.Success;
		}

		private string FindKey(string partialId)
		{
			if (m_VContext.ControlValues.ContainsKey(partialId)) return partialId;
			return m_VContext.ControlValues.Keys.Cast<string>().OrderBy(k => k, StringComparer.Ordinal)
				.FirstOrDefault(k => k.Contains(partialId));
		}

		/// <summary>A control of this applet's page, searched through the whole page; null while
		/// another page is serving the request.</summary>
		protected System.Web.UI.Control FindControl(string id)
		{
			return CurrentPage == null ? null : Page.FindIn(CurrentPage, id);
		}

		protected string GetDecoratedName(string id) { return id; }

		protected Result CallChildApplet(string moniker, EventDelegate onClose, params object[] args)
		{
			return Session.Open(this, moniker, onClose, args);
		}

		protected bool ValidatePageControls()
		{
			return CurrentPage == null || CurrentPage.ValidateControls(this);
		}

		protected Result OpenMessageBox(string message, CmdShowMessageBox.MessageBoxType type)
		{
			Messages.Add(message);
			return Result.Success;
		}

		protected Result FillTab(string tabControlId, string tabPageId, string userControlUrl)
		{
			if (!Tabs.Any(t => t.Key == tabPageId))
			{
				Tabs.Add(new KeyValuePair<string, string>(tabPageId, userControlUrl));
			}
			SelectedTab = tabPageId;
			if (CurrentPage != null)
			{
				CurrentPage.LoadTab(tabPageId, userControlUrl);
			}
			return Result.Success;
		}

		protected Result SetViewPage(string pageUrl)
		{
			ViewUrl = pageUrl;
			return Result.Success;
		}

		protected Result SetViewTabTitle(string title)
		{
			Title = title;
			return Result.Success;
		}

		internal void Show(Result res)
		{
			if (res != null) Messages.AddRange(res.Messages);
		}
	}

	public abstract class ChildVisualApplet : VisualApplet
	{
		protected Result OpenModalWindow(string pageUrl, int width, int height, string title)
		{
			ViewUrl = pageUrl;
			Title = title;
			return Result.Success;
		}

		protected Result CloseModalView() { return Session.Close(this, null); }
		protected Result CloseModalView(bool raiseCallback, params object[] args) { return Session.Close(this, args); }
		protected Result CloseWindow() { return Session.Close(this, null); }
	}

	/// <summary>The applets open in one browser session; the top one is shown.</summary>
	public class AppletSession
	{
		private readonly List<VisualApplet> m_Applets = new List<VisualApplet>();

		public static AppletSession Current
		{
			get
			{
				AppletSession session = HttpContext.Current.Session["Welririx.Applets"] as AppletSession;
				if (session == null)
				{
					session = new AppletSession();
					HttpContext.Current.Session["Welririx.Applets"] = session;
				}
				return session;
			}
		}

		public VisualApplet Top { get { return m_Applets.Count == 0 ? null : m_Applets[m_Applets.Count - 1]; } }

		/// <summary>The page that shows the top applet.</summary>
		public string TopPageUrl { get { return Top == null ? null : Top.ViewUrl; } }

		/// <summary>Opens the root applet: SetDefaultValues, then InitView.</summary>
		public Result Start(string moniker)
		{
			m_Applets.Clear();
			return Open(null, moniker, null, null);
		}

		internal Result Open(VisualApplet parent, string moniker, EventDelegate onClose, object[] args)
		{
			VisualApplet applet = ServerApplication.NewComponent(moniker, null) as VisualApplet;
			if (applet == null)
			{
				return new Result(this, 0, ResultSeverity.Error, "Unknown applet " + moniker + ".");
			}
			applet.Session = this;
			applet.Parent = parent;
			applet.Callback = onClose;
			m_Applets.Add(applet);
			Result res = applet.SetDefaultValues();
			if (res.IsSuccess)
			{
				res += InvokeInitView(applet, args ?? new object[0]);
			}
			if (!res.IsSuccess || applet.ViewUrl == null)
			{
				m_Applets.Remove(applet);
			}
			return res;
		}

		private static Result InvokeInitView(VisualApplet applet, object[] args)
		{
			foreach (MethodInfo m in applet.GetType().GetMethods().Where(m => m.Name == "InitView"))
			{
				ParameterInfo[] p = m.GetParameters();
				if (p.Length == args.Length && p.Select((q, i) => args[i] == null || q.ParameterType.IsInstanceOfType(args[i])).All(ok => ok))
				{
					return (Result)m.Invoke(applet, args);
				}
			}
			return new Result(applet, 0, ResultSeverity.Error, "No InitView of " + applet.GetType().Name + " takes these arguments.");
		}

		/// <summary>Closes the applet and those above it, then calls its parent's callback with args.</summary>
		internal Result Close(VisualApplet applet, object[] args)
		{
			int index = m_Applets.IndexOf(applet);
			if (index < 0) return Result.Success;
			m_Applets.RemoveRange(index, m_Applets.Count - index);
			applet.CleanUpStateSettings();
			if (applet.Callback != null && applet.Parent != null)
			{
				applet.Parent.Show(applet.Callback(args ?? new object[0]));
			}
			return Result.Success;
		}

		/// <summary>Runs the first show of the applet's page.</summary>
		internal Result Load(VisualApplet applet)
		{
			applet.Loaded = true;
			Result res = applet.InitialLoad();
			applet.Show(res);
			return res;
		}

		/// <summary>Calls the applet's method of that name; a params object[] method gets args.</summary>
		internal Result Raise(VisualApplet applet, string action, string sourceId, params object[] args)
		{
			MethodInfo method = applet.GetType().GetMethod(action, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy, null, Type.EmptyTypes, null)
				?? applet.GetType().GetMethod(action, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(object[]) }, null);
			if (method == null)
			{
				Result missing = new Result(applet, 0, ResultSeverity.Error, applet.GetType().Name + " has no action " + action + ".");
				applet.Show(missing);
				return missing;
			}
			applet.Context.SourceID = sourceId;
			Result res = (Result)method.Invoke(applet, method.GetParameters().Length == 0 ? null : new object[] { args ?? new object[0] });
			applet.Show(res);
			return res;
		}
	}
}
