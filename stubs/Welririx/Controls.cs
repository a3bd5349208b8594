// Stand-in for the vendor framework's Welririx.UI.Web.Controls: plain HTML controls whose values
// live in the applet's control values, so they survive postbacks and child dialogs. A control with
// a DataField ("<CompList id>.<property path>") shows that property and writes it back on postback.
// Plain replacement written for this module; see README.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;

namespace Welririx.UI.Web.Controls
{
	/// <summary>A control the user edits: its value is the applet's control value under its ID.</summary>
	public abstract class FormControl : WebControl
	{
		private object m_Value;

		public string DataField { get; set; }
		public string ChangeAction { get; set; }
		public string Caption { get; set; }

		internal VisualApplet Applet { get { Page page = base.Page as Page; return page == null ? null : page.Applet; } }

		internal object Value
		{
			get { return Applet != null && Applet.Context.ControlValues.ContainsKey(ID) ? Applet.Context.ControlValues[ID] : m_Value; }
			set { if (Applet != null) Applet.Context.ControlValues[ID] = value; else m_Value = value; }
		}

		public override bool Enabled
		{
			get { return (bool)(Get("Enabled") ?? base.Enabled); }
			set { if (!Set("Enabled", value)) base.Enabled = value; }
		}

		internal object Get(string name)
		{
			object value = null;
			if (Applet != null) Applet.ControlState.TryGetValue(ID + "." + name, out value);
			return value;
		}

		internal bool Set(string name, object value)
		{
			if (Applet == null) return false;
			Applet.ControlState[ID + "." + name] = value;
			return true;
		}

		/// <summary>Takes the posted value, if the control was posted, and writes it to its DataField.</summary>
		internal virtual bool ReadPosted(NameValueCollection form)
		{
			if (form[ID] == null) return false;
			Value = form[ID];
			WriteBound();
			return true;
		}

		internal void WriteBound()
		{
			PropertyInfo property;
			object owner = Bound(out property);
			if (owner == null) return;
			object value = Value;
			string text = Converter.CastToString(value).Trim();
			int number;
			Type type = property.PropertyType;
			if (type == typeof(int) && !int.TryParse(text.Length == 0 ? "0" : text, out number))
			{
				Set("Invalid", true);
				return;
			}
			Set("Invalid", null);
			if (type == typeof(bool)) value = value is bool ? value : text == "Y" || text == "on";
			else if (type == typeof(int)) value = Converter.CastToInt(text);
			else if (type.IsEnum) value = Enum.Parse(type, text);
			else value = Converter.CastToString(value);
			property.SetValue(owner, value, null);
		}

		/// <summary>Shows the DataField's value, unless the last posted text could not be stored.</summary>
		internal void ShowBound()
		{
			PropertyInfo property;
			object owner = Bound(out property);
			if (owner == null || Get("Invalid") != null) return;
			object value = property.GetValue(owner, null);
			Value = value is bool && !(this is CheckBox) ? ((bool)value ? "Y" : "N") : value is bool ? value : Converter.CastToString(value);
		}

		private object Bound(out PropertyInfo property)
		{
			property = null;
			if (string.IsNullOrEmpty(DataField) || Applet == null) return null;
			string[] path = DataField.Split('.');
			object owner = Applet.Components.GetByID(path[0]);
			for (int i = 1; owner != null && i < path.Length; i++)
			{
				property = owner.GetType().GetProperty(path[i]);
				if (i < path.Length - 1) owner = property.GetValue(owner, null);
			}
			return property == null ? null : owner;
		}

		protected void RenderCaption(HtmlTextWriter writer)
		{
			if (Caption != null) writer.Write("<label for=\"" + ID + "\">" + HttpUtility.HtmlEncode(Caption) + "</label> ");
		}

		protected string Disabled { get { return Enabled ? "" : " disabled"; } }

		protected static string Encode(object value) { return HttpUtility.HtmlAttributeEncode(Converter.CastToString(value)); }
	}

	public class EditBox : FormControl
	{
		public bool Required { get; set; }
		public bool Numeric { get; set; }

		public string Text
		{
			get { return Converter.CastToString(Value); }
			set { Value = value; }
		}

		protected override void Render(HtmlTextWriter writer)
		{
			RenderCaption(writer);
			string submit = ChangeAction == null ? "" : " onchange=\"this.form.submit()\"";
			writer.Write("<input type=\"text\" id=\"" + ID + "\" name=\"" + ID + "\" value=\"" + Encode(Value) + "\"" + submit + Disabled + " />");
		}
	}

	/// <summary>A multi-line text (an HTML comment or message).</summary>
	public class HTMLComments : FormControl
	{
		protected override void Render(HtmlTextWriter writer)
		{
			RenderCaption(writer);
			writer.Write("<textarea id=\"" + ID + "\" name=\"" + ID + "\" rows=\"4\" cols=\"60\"" + Disabled + ">" + HttpUtility.HtmlEncode(Converter.CastToString(Value)) + "</textarea>");
		}
	}

	public class CheckBox : FormControl
	{
		public bool Checked
		{
			get { return Value is bool && (bool)Value; }
			set { Value = value; }
		}

		internal override bool ReadPosted(NameValueCollection form)
		{
			if (form[ID + "$cb"] == null) return false;
			Value = form[ID] == "on";
			WriteBound();
			return true;
		}

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<input type=\"hidden\" name=\"" + ID + "$cb\" value=\"1\" /><input type=\"checkbox\" id=\"" + ID + "\" name=\"" + ID + "\"" + (Checked ? " checked" : "") + Disabled + " />");
			if (Caption != null) writer.Write(" <label for=\"" + ID + "\">" + HttpUtility.HtmlEncode(Caption) + "</label>");
		}
	}

	/// <summary>One option of a group; its value is true when the group's posted choice is this button.</summary>
	public class RadioButton : FormControl
	{
		public string GroupName { get; set; }

		public bool Checked
		{
			get { return Value is bool && (bool)Value; }
			set { Value = value; }
		}

		internal override bool ReadPosted(NameValueCollection form)
		{
			Value = form[GroupName] == ID;
			return true;
		}

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<input type=\"radio\" id=\"" + ID + "\" name=\"" + GroupName + "\" value=\"" + ID + "\"" + (Checked ? " checked" : "") + Disabled + " />");
			if (Caption != null) writer.Write(" <label for=\"" + ID + "\">" + HttpUtility.HtmlEncode(Caption) + "</label>");
		}
	}

	public class DropDownItem
	{
		public DropDownItem(string text, string value, string extra) { Text = text; Value = value; }
		public string Text { get; private set; }
		public string Value { get; private set; }
	}

	public class DropDownBox : FormControl
	{
		private readonly List<DropDownItem> m_Items = new List<DropDownItem>();

		/// <summary>Items given in markup as "value=text;value=text".</summary>
		public string Options
		{
			set
			{
				foreach (string option in value.Split(';'))
				{
					string[] pair = option.Split('=');
					m_Items.Add(new DropDownItem(pair[pair.Length - 1], pair[0], ""));
				}
			}
		}

		public List<DropDownItem> Items
		{
			get
			{
				List<DropDownItem> items = Get("Items") as List<DropDownItem>;
				if (items == null)
				{
					items = new List<DropDownItem>(m_Items);
					if (!Set("Items", items)) return m_Items;
				}
				return items;
			}
		}

		public string SelectedValue
		{
			get { return Converter.CastToString(Value); }
			set { Value = value; }
		}

		protected override void Render(HtmlTextWriter writer)
		{
			RenderCaption(writer);
			string submit = ChangeAction == null ? "" : " onchange=\"this.form.submit()\"";
			writer.Write("<select id=\"" + ID + "\" name=\"" + ID + "\"" + submit + Disabled + ">");
			foreach (DropDownItem item in Items)
			{
				writer.Write("<option value=\"" + Encode(item.Value) + "\"" + (item.Value == SelectedValue ? " selected" : "") + ">" + HttpUtility.HtmlEncode(item.Text) + "</option>");
			}
			writer.Write("</select>");
		}
	}

	/// <summary>Text shown as HTML; what the applet sets stays until it sets another.</summary>
	public class Label : WebControl
	{
		private string m_Text;

		public string Text
		{
			get
			{
				Page page = base.Page as Page;
				object text = null;
				if (page != null && page.Applet != null) page.Applet.ControlState.TryGetValue(ID + ".Text", out text);
				return (string)text ?? m_Text;
			}
			set
			{
				Page page = base.Page as Page;
				if (page != null && page.Applet != null) page.Applet.ControlState[ID + ".Text"] = value;
				else m_Text = value;
			}
		}

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<span id=\"" + ID + "\" class=\"label\">" + Text + "</span>");
		}
	}

	/// <summary>A submit button that raises its Action, an applet method (CloseWindow closes a dialog).</summary>
	public class Button : WebControl
	{
		public string Text { get; set; }
		public string Action { get; set; }

		protected override void Render(HtmlTextWriter writer)
		{
			if (Action == null) return;
			writer.Write("<button type=\"submit\" id=\"" + ID + "\" name=\"__ACT\" value=\"btn|" + ID + "\">" + HttpUtility.HtmlEncode(Text ?? ID) + "</button> ");
		}
	}

	/// <summary>The title bar of the applet's view.</summary>
	public class NavigationBar : WebControl
	{
		protected override void Render(HtmlTextWriter writer)
		{
			Page page = base.Page as Page;
			writer.Write("<h1 class=\"navigation\">" + HttpUtility.HtmlEncode(page != null && page.Applet != null ? page.Applet.Title : "") + "</h1>");
		}
	}

	[ParseChildren(false), PersistChildren(true)]
	public class GroupArea : WebControl
	{
		public string Caption { get; set; }

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<fieldset id=\"" + ID + "\"><legend>" + HttpUtility.HtmlEncode(Caption) + "</legend>");
			RenderChildren(writer);
			writer.Write("</fieldset>");
		}
	}

	[ParseChildren(false), PersistChildren(true)]
	public class RadioButtonArray : WebControl
	{
		protected override void Render(HtmlTextWriter writer) { RenderChildren(writer); }
	}

	/// <summary>Tab pages: the headers raise each page's Action; FillTab puts a user control in a page.</summary>
	[ParseChildren(false), PersistChildren(true)]
	public class TabPane : WebControl
	{
		protected override void Render(HtmlTextWriter writer)
		{
			Page page = base.Page as Page;
			List<TabPage> tabs = Controls.OfType<TabPage>().ToList();
			string selected = page != null && page.Applet != null && page.Applet.SelectedTab != null ? page.Applet.SelectedTab : tabs.Select(t => t.ID).FirstOrDefault();
			writer.Write("<div class=\"tabs\" id=\"" + ID + "\">");
			foreach (TabPage tab in tabs)
			{
				writer.Write("<button type=\"submit\" name=\"__ACT\" value=\"tab|" + tab.ID + "\"" + (tab.ID == selected ? " class=\"selected\"" : "") + ">" + HttpUtility.HtmlEncode(tab.Caption) + "</button>");
			}
			foreach (TabPage tab in tabs)
			{
				writer.Write("<div class=\"tabpage\" id=\"" + tab.ID + "\"" + (tab.ID == selected ? "" : " style=\"display:none\"") + ">");
				tab.RenderControl(writer);
				writer.Write("</div>");
			}
			writer.Write("</div>");
		}
	}

	[ParseChildren(false), PersistChildren(true)]
	public class TabPage : WebControl
	{
		public string Caption { get; set; }
		public string Action { get; set; }

		protected override void Render(HtmlTextWriter writer) { RenderChildren(writer); }
	}
}
