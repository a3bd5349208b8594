// Stand-in for the vendor framework's grid (Welririx.UI.Web.Controls.Grid and GridState): rows from
// AddData, editable cells, a new-row line with Add, per-row Update, Delete and Open, up/down to
// reorder, link and lookup cells. The GridState is kept in the applet's control values under the
// grid's ID. Plain replacement written for this module; see README.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;

namespace Welririx.UI.Web.Controls
{
	public class GridState
	{
		private const string EditorRecord = "_EDITOR_RECORD_";
		internal const string NewRow = "_new_";

		public class GridCell { public object Value { get; set; } }
		public class GridColumnState { public string ID { get; internal set; } public string DataField { get; internal set; } }
		public class GridRow
		{
			private readonly Dictionary<string, GridCell> m_Cells = new Dictionary<string, GridCell>();
			public Dictionary<string, GridCell> Cells { get { return m_Cells; } }
		}

		private readonly Dictionary<string, GridColumnState> m_Columns = new Dictionary<string, GridColumnState>();
		private readonly List<GridRow> m_SelectedRows = new List<GridRow>();
		private readonly List<GridRow> m_AddedRows = new List<GridRow>();
		private readonly List<GridRow> m_UpdatedRows = new List<GridRow>();
		private readonly ArrayList m_DeletedKeys = new ArrayList();

		// The row being edited (a row key or the new-row line) and the values it holds.
		internal string EditorKey;
		internal Dictionary<string, object> EditorValues = new Dictionary<string, object>();
		private List<int> m_PendingOrder;

		public GridState(string id) { ID = id; }

		public string ID { get; private set; }
		public object SelectedKey { get; private set; }
		public List<GridRow> SelectedRows { get { return m_SelectedRows; } }
		public List<GridRow> AddedRows { get { return m_AddedRows; } }
		public List<GridRow> UpdatedRows { get { return m_UpdatedRows; } }
		public ArrayList DeletedKeys { get { return m_DeletedKeys; } }
		public DataView Data { get; private set; }
		public object DataSource { get { return Data; } }
		public string PrimaryColumn { get; internal set; }
		public string SortColumn { get; internal set; }
		public Dictionary<string, GridColumnState> Columns { get { return m_Columns; } }

		/// <summary>Sets a cell of the row being edited ("_EDITOR_RECORD_"); it is posted with that row.</summary>
		public Result SetCellValue(string recordKey, GridColumnState column, object value)
		{
			if (recordKey != EditorRecord || column == null)
			{
				return new Result(this, 0, ResultSeverity.Error, "Only a column of the row being edited can be set.");
			}
			EditorKey = EditorKey ?? NewRow;
			EditorValues[column.DataField] = value;
			return Result.Success;
		}

		/// <summary>Binds the rows through the table's default view, so its RowFilter applies.</summary>
		public Result AddData(DataTable data)
		{
			Data = data.DefaultView;
			// The grid shows its rows in the order of a numeric sort column (the display order),
			// whatever order the table holds them in.
			if (SortColumn != null && data.Columns.Contains(SortColumn) && data.Columns[SortColumn].DataType != typeof(string) && string.IsNullOrEmpty(Data.Sort)) Data.Sort = SortColumn;
			return Result.Success;
		}

		internal void ClearEvent()
		{
			m_AddedRows.Clear();
			m_UpdatedRows.Clear();
			m_DeletedKeys.Clear();
		}

		internal void ClearEditor()
		{
			EditorKey = null;
			EditorValues = new Dictionary<string, object>();
		}

		internal string KeyOf(int index)
		{
			return PrimaryColumn == null ? index.ToString() : Converter.CastToString(Data[index][PrimaryColumn]);
		}

		private int IndexOf(string key)
		{
			for (int i = 0; Data != null && i < Data.Count; i++)
			{
				if (KeyOf(i) == key) return i;
			}
			return -1;
		}

		internal object KeyValue(string key)
		{
			int index = IndexOf(key);
			return PrimaryColumn == null || index < 0 ? (object)index : Data[index][PrimaryColumn];
		}

		/// <summary>The cells of a row: its data, then the editor's values, then what was posted for it.</summary>
		internal Dictionary<string, object> Values(string key, NameValueCollection form)
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			int index = IndexOf(key);
			if (Data != null)
			{
				foreach (DataColumn column in Data.Table.Columns)
				{
					values[column.ColumnName] = index < 0 ? null : Data[index][column.ColumnName];
				}
			}
			foreach (GridColumnState column in m_Columns.Values.Where(c => !values.ContainsKey(c.DataField)))
			{
				values[column.DataField] = null;
			}
			if (EditorKey == key)
			{
				foreach (KeyValuePair<string, object> edited in EditorValues) values[edited.Key] = edited.Value;
			}
			foreach (GridColumnState column in m_Columns.Values)
			{
				string posted = form == null ? null : form[ID + "$" + key + "$" + column.ID];
				if (posted != null) values[column.DataField] = posted;
			}
			return values;
		}

		internal GridRow Row(string key, NameValueCollection form)
		{
			GridRow row = new GridRow();
			foreach (KeyValuePair<string, object> value in Values(key, form))
			{
				row.Cells[value.Key] = new GridCell { Value = value.Value };
			}
			return row;
		}

		internal void Select(string key)
		{
			m_SelectedRows.Clear();
			m_SelectedRows.Add(Row(key, null));
			SelectedKey = KeyValue(key);
		}

		internal void Edit(string key, NameValueCollection form)
		{
			EditorValues = Values(key, form);
			EditorKey = key;
		}

		internal void Move(string key, int step)
		{
			List<int> order = Enumerable.Range(0, Data == null ? 0 : Data.Count).ToList();
			int from = IndexOf(key);
			int to = from + step;
			if (from < 0 || to < 0 || to >= order.Count) return;
			order[from] = to;
			order[to] = from;
			m_PendingOrder = order;
		}

		internal void ApplyPendingOrder()
		{
			if (m_PendingOrder == null || Data == null) return;
			DataTable table = Data.Table.Clone();
			foreach (int index in m_PendingOrder)
			{
				table.ImportRow(Data[index].Row);
				if (SortColumn != null) table.Rows[table.Rows.Count - 1][SortColumn] = table.Rows.Count;
			}
			table.AcceptChanges();
			Data = table.DefaultView;
			m_PendingOrder = null;
		}
	}

	public class GridColumn : WebControl
	{
		private string m_DataField;

		public string HeaderText { get; set; }
		/// <summary>The data column shown; the column's ID when not given.</summary>
		public string DataField { get { return m_DataField ?? ID; } set { m_DataField = value; } }
		public bool Editable { get; set; }
		public string LookupAction { get; set; }
		public string LinkAction { get; set; }
	}

	[ParseChildren(false), PersistChildren(true)]
	public class Grid : WebControl
	{
		private GridState m_State;

		public string PrimaryColumn { get; set; }
		public string SortColumn { get; set; }
		public bool Editable { get; set; }
		public bool AllowReorder { get; set; }
		public string AddAction { get; set; }
		public string UpdateAction { get; set; }
		public string DeleteAction { get; set; }
		public string OpenAction { get; set; }

		private IEnumerable<GridColumn> Columns { get { return Controls.OfType<GridColumn>(); } }

		internal GridState State
		{
			get
			{
				Page page = base.Page as Page;
				GridState state = page != null && page.Applet != null ? page.Applet.Context.ControlValues[ID] as GridState : m_State;
				if (state == null)
				{
					state = new GridState(ID) { PrimaryColumn = PrimaryColumn, SortColumn = SortColumn };
					foreach (GridColumn column in Columns)
					{
						state.Columns[column.ID] = new GridState.GridColumnState { ID = column.ID, DataField = column.DataField };
					}
					if (page != null && page.Applet != null) page.Applet.Context.ControlValues[ID] = state;
					else m_State = state;
				}
				return state;
			}
		}

		public Result AddData(DataTable data) { return State.AddData(data); }

		/// <summary>Runs a grid event posted as "kind|grid id|row key|column id".</summary>
		internal void Raise(AppletSession session, VisualApplet applet, string[] parts, NameValueCollection form)
		{
			GridState state = State;
			state.ClearEvent();
			string key = parts.Length > 2 ? parts[2] : GridState.NewRow;
			GridColumn column = parts.Length > 3 ? Columns.FirstOrDefault(c => c.ID == parts[3]) : null;
			switch (parts[0])
			{
				case "add":
					state.AddedRows.Add(state.Row(GridState.NewRow, form));
					session.Raise(applet, AddAction, ID);
					state.ClearEditor();
					break;
				case "update":
					state.UpdatedRows.Add(state.Row(key, form));
					session.Raise(applet, UpdateAction, ID);
					state.ClearEditor();
					break;
				case "delete":
					state.DeletedKeys.Add(state.KeyValue(key));
					session.Raise(applet, DeleteAction, ID);
					break;
				case "open":
					state.Select(key);
					session.Raise(applet, OpenAction, ID, state.SelectedKey);
					break;
				case "link":
					state.Select(key);
					session.Raise(applet, column.LinkAction, ID + "!" + column.ID);
					break;
				case "lookup":
					state.Edit(key, form);
					session.Raise(applet, column.LookupAction, ID + "!" + column.ID);
					break;
				case "up":
				case "down":
					state.Move(key, parts[0] == "up" ? -1 : 1);
					applet.Show(applet.GridRearrangeClosed(state));
					break;
			}
		}

		protected override void Render(HtmlTextWriter writer)
		{
			GridState state = State;
			List<GridColumn> shown = Columns.Where(c => c.Visible).ToList();
			writer.Write("<table class=\"grid\" id=\"" + ID + "\"><tr>");
			foreach (GridColumn column in shown) writer.Write("<th>" + HttpUtility.HtmlEncode(column.HeaderText) + "</th>");
			writer.Write("<th></th></tr>");
			for (int i = 0; state.Data != null && i < state.Data.Count; i++)
			{
				RenderRow(writer, state, shown, state.KeyOf(i));
			}
			if (AddAction != null && Editable)
			{
				RenderRow(writer, state, shown, GridState.NewRow);
			}
			writer.Write("</table>");
			if (AddAction != null && !Editable)
			{
				Action(writer, "add", GridState.NewRow, "Add");
			}
		}

		private void RenderRow(HtmlTextWriter writer, GridState state, List<GridColumn> shown, string key)
		{
			Dictionary<string, object> values = state.Values(key, null);
			writer.Write("<tr>");
			foreach (GridColumn column in shown)
			{
				string text = Converter.CastToString(values[column.DataField]);
				writer.Write("<td>");
				if (Editable && column.Editable)
				{
					writer.Write("<input type=\"text\" name=\"" + ID + "$" + key + "$" + column.ID + "\" value=\"" + HttpUtility.HtmlAttributeEncode(text) + "\" />");
				}
				else if (column.LinkAction != null && key != GridState.NewRow)
				{
					writer.Write("<button type=\"submit\" class=\"link\" name=\"__ACT\" value=\"link|" + ID + "|" + key + "|" + column.ID + "\">" + HttpUtility.HtmlEncode(text.Length > 0 ? text : column.HeaderText) + "</button>");
				}
				else
				{
					writer.Write(HttpUtility.HtmlEncode(text));
				}
				if (column.LookupAction != null)
				{
					writer.Write(" <button type=\"submit\" name=\"__ACT\" value=\"lookup|" + ID + "|" + key + "|" + column.ID + "\">&hellip;</button>");
				}
				writer.Write("</td>");
			}
			writer.Write("<td>");
			if (key == GridState.NewRow)
			{
				Action(writer, "add", key, "Add");
			}
			else
			{
				if (Editable && UpdateAction != null) Action(writer, "update", key, "Update");
				if (OpenAction != null) Action(writer, "open", key, "Open");
				if (DeleteAction != null) Action(writer, "delete", key, "Delete");
				if (AllowReorder) { Action(writer, "up", key, "&uarr;"); Action(writer, "down", key, "&darr;"); }
			}
			writer.Write("</td></tr>");
		}

		private void Action(HtmlTextWriter writer, string kind, string key, string text)
		{
			writer.Write("<button type=\"submit\" name=\"__ACT\" value=\"" + kind + "|" + ID + "|" + key + "\">" + text + "</button> ");
		}
	}
}
