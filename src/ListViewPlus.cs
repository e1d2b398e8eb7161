using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable CS1587

namespace ListViewPlusLib
{
	public class ListViewPlus : System.Windows.Forms.ListView
	{
		#region Fields
		#region Context Menu Field
		private ContextMenu _mnuContextMenu;
		#endregion Context Menu Field

		#region! API
		private const int LVM_FIRST = 0x1000;
		internal const int LVM_GETHEADER = LVM_FIRST + 31;
		private const int LVM_SETCOLUMNWIDTH = LVM_FIRST + 30;

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		internal static extern IntPtr SendMessage(
			IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

		private bool _OnItemsArea = false;
		/// <summary>
		/// WM_CONTEXTMENU is 0x7B.
		/// </summary>
		private const int WM_CONTEXTMENU = 123;
		#endregion! API
		#endregion Fields

		#region HeaderProc
		private class HeaderProc : NativeWindow
		{
			private bool mouseDown;
			private ListViewPlus listView;

			[DllImport("user32", CharSet = CharSet.Auto)]
			static extern int SetCursor(IntPtr hCursor);

			private const int WM_SETCURSOR = 0x20;

			public HeaderProc(ListViewPlus listView)
			{
				this.listView = listView;
			}

			protected override void WndProc(ref Message m)
			{
				// After a drag, the pipes move from _pipesMovedFrom on; the arrow cursor stays on a
				// hidden column's pipe.
				if (m.Msg == WM_SETCURSOR)
				{
					if (listView._pipesMovedFrom != -1)
					{
						listView.UpdateColumnPipeLefts(listView._pipesMovedFrom);
						listView._pipesMovedFrom = -1;
					}
					if (IsSpottedOnAnyHiddenColumnPipe(listView.PointToClient(Control.MousePosition).X))
						return;
				}
				base.WndProc(ref m);
			}

			/// <summary>
			/// Checks whether x lies on the pipe of a hidden column and, if so, shows the arrow cursor.
			/// </summary>
			/// <param name="x"></param>
			/// <returns></returns>
			private bool IsSpottedOnAnyHiddenColumnPipe(int x)
			{
				// Hidden indices are collection indices; the pipe table is keyed by display index.
				foreach (var i in listView._hiddenColumnIndices.Select((int j) => listView.Columns[j].DisplayIndex))
				{
					// The hit zone starts at the pipe and is 15 pixels wide: a pipe at 130 matches
					// x from 130 to 144.
					if (x > listView._columnPipeLefts[i] - 1 && x < listView._columnPipeLefts[i] + 15)
					{
						SetCursor(Cursors.Arrow.Handle);
						return true;
					}
				}
				return false;
			}
		}
		#endregion HeaderProc
				
		#region Fields

		public System.Collections.Generic.Dictionary<string, int>  _columns = new System.Collections.Generic.Dictionary<string, int> ();

		//hidecol
		private List<int> _hiddenColumnIndices = new List<int>();
		private Dictionary<int, int> _hiddenColumnWidths = new Dictionary<int, int>();
		private Dictionary<int, int> _columnPipeLefts = new Dictionary<int, int>();

		//hidecol
		private IntPtr _headerHandle;//header handle
		private HeaderProc _headerProc;

		private int _sortColumn = -1;

		private int _pipesMovedFrom = -1;
		private int _col_order = -1;

		bool g_bLicense = false;

		private System.ComponentModel.IContainer components;

		#endregion Fields

		#region Properties

		/// <summary>
		/// Sort or unsort the list view
		/// </summary>
		[Browsable(true),ReadOnly(false)]
		[Description("Sort / Unsort the list view.")]
		[Category("ListViewPlus")]
		[DisplayName("Sortable")]
		public bool Sortable { get; set; } = true;

		/// <summary>
		/// The path to save the data.
		/// </summary>
		[Browsable(true), ReadOnly(false)]
		[Description("The path to save the data.")]
		[Category("ListViewPlus")]
		[DisplayName("DataPath")]
		public string DataPath { get; set; } = Application.StartupPath;

		#endregion Properties

		#region Custom Event Handler

		public delegate void ColumnContextMenuHandler(
			object sender, ColumnHeader columnHeader);
		/// <summary>
		/// Custom Event Handler
		/// </summary>
		public event ColumnContextMenuHandler ColumnContextMenuClicked;

		#endregion Custom Event Handler


		#region Constructor
		/// <summary>
		/// The constructer of ListViewPlus
		/// </summary>
		public ListViewPlus()
		{
			InitializeComponent();
		}
		#endregion Constructor

		/// <summary>
		/// Initialize the license.
		/// </summary>
		public void CheckLicense()
		{
			if (g_bLicense == false)
			{
				Console.WriteLine("The ListViewPlus runs in a trial mode.");
				frmLicense fl = new frmLicense();
				fl.Show();
				fl.Focus();
			}
			else
			{
				Console.WriteLine("The registration of ListViewPlus is OK.");
			}
		}
		/// <summary>
		/// Initialize the ListViewPlus
		/// </summary>
		/// <param name="sKey"></param>
		public int Init(string sKey)
		{
			// Init subscribes ColumnClick and VisibleChanged each time it runs.
			if (sKey == "YOUR_LICENSE_KEY")
			{
				g_bLicense = true;
			}
			CheckLicense();

			#region Sort Event
			ColumnClick += new
			  ColumnClickEventHandler(list_ColumnClick);
			#endregion Sort Event
			View = View.Details;
			FullRowSelect = true;
			ShowItemToolTips = true;

			#region HeaderHandle
			VisibleChanged += (s, e) =>
			{
				// The header is subclassed once, on first visibility, when the list view's handle
				// exists; the designer is skipped.
				if (Visible && _headerHandle == IntPtr.Zero)
				{
					if (DesignMode)
						return;

					IntPtr headerHandle = SendMessage(Handle, LVM_GETHEADER,
						IntPtr.Zero, IntPtr.Zero);
					_headerProc = new HeaderProc(this);
					_headerHandle = headerHandle;
					_headerProc.AssignHandle(headerHandle);
				}
			};
			#endregion HeaderHandle

			_columnPipeLefts[0] = 0;

			return 0;
		}

		#region Load & Save_ListView Contents

		/// <summary>
		/// Load list view contents.
		/// </summary>
		public void LoadData(string filename = null)
		{
			// Columns must load first: LoadItems sizes each row from Columns.Count and maps
			// element names through _columns.
			LoadColumns(filename);
			LoadItems(filename);
		}

		/// <summary>
		/// Save list view contents.
		/// </summary>
		public void SaveData(string filename = null)
		{
			SaveColumns(filename);
			SaveItems(filename);
		}


		/// <summary>
		/// Add column to the list view 
		/// </summary>
		/// <param name="name"></param>
		/// <param name="key"></param>
		/// <param name="tag"></param>
		public void AddColumn(string name, string key, object tag)
		{
			// The value is the column's collection index, assigned as the count before the add.
			_columns.Add(key, _columns.Count);
			var listViewColumn = Columns.Add(name);
			listViewColumn.Tag = tag;
		}

		/// <summary>
		/// load list view columns
		/// </summary>
		/// <param name="filename"></param>
		public void LoadColumns(string filename = null)
		{
			string filepath;
			if (filename == null)
				filepath = DataPath + "\\" + Name + "_cols.xml";
			else
				filepath = filename;

			if (!File.Exists(filepath))
				return;

			var childs = XElement.Load(filepath).Elements();
			var sortColumnIndex = -1;
			var col_num = 0;

			#region Column <Column>
			foreach (var child in childs)
			{
				// Columns are added in saved display order, so collection index equals the saved
				// Order.
				var columns = child.Elements().OrderBy(ex => (int)ex.Attribute("Order"));
				#region Columns <Columns>
				foreach (var column in columns)
				{
					// An unresolved Type leaves the tag null, except the name "Icon", which is
					// kept as a string so OnColumnReordered can recognise icon columns.
					object type = Type.GetType(column.Attribute("Type").Value);
					if (type == null)
					{
						if (column.Attribute("Type").Value == "Icon")
							type = "Icon";
					}
					// Name and Key are required; a repeated Key throws from AddColumn because
					// _columns.Add rejects duplicates.
					AddColumn(column.Attribute("Name").Value,
						column.Attribute("Key").Value,
						type);

					if (column.Attribute("Width") != null)
						int.Parse(column.Attribute("Width").Value);

					if (column.Attribute("Key") != null)
						Columns[col_num].Name = column.Attribute("Key").Value;
					#region width
					if (column.Attribute("Width") != null)
					{
						Columns[col_num].Width = int.Parse(
						column.Attribute("Width").Value);
					}
					#endregion width
					#region Display<Column Display="true"/>

					// Display is required. Hiding here records the width just loaded as the width
					// to restore.
					if (column.Attribute("Display").Value == "hide")
						HideColumn(col_num);
					else
						ShowColumn(col_num);
					#endregion Display

					#region Sort<Column Sort="ascending"/>
					if (column.Attribute("Sort") != null)
					{
						sortColumnIndex = col_num;

						// Any Sort value other than Ascending or Descending leaves Sorting at
						// None. If several columns carry Sort, the last one wins.
						Sorting = SortOrder.None;
						_sortColumn = sortColumnIndex;

						if (column.Attribute("Sort").Value == "Ascending")
						{
							Sorting = SortOrder.Ascending;
						}
						else if (column.Attribute("Sort").Value == "Descending")
						{
							Sorting = SortOrder.Descending;
						}

					}
					#endregion Sort

					col_num++;
				}
				#endregion Columns
			}
			#endregion Columns

			if (sortColumnIndex > -1)
			{
				_col_order = sortColumnIndex;
				SortColumn(sortColumnIndex);
			}
		}

		#region Load ListView Data
		/// <summary>
		/// Load list view data from XML
		/// </summary>
		public void LoadItems(string filename = null)
		{
			try
			{
			string filepath;
			if (filename == null)
				filepath = DataPath + "\\" + Name + "_data.xml";
			else
				filepath = filename;

			if (!File.Exists(filepath))
				return;

			var childs = XElement.Load(filepath).Elements().Elements();
			var strs = new string[Columns.Count];
			foreach (var child in childs)
			{
				var items = child.Elements();
				// Each row starts with one subitem per column, so the index lookups below stay in
				// range.
				var item = new ListViewItem(strs);
				foreach (var subitem in items)
				{
						// Every element name must be a key added by AddColumn; otherwise the
						// lookup throws and the catch below stops loading, keeping the rows
						// already added.
						item.SubItems[_columns[subitem.Name.ToString()]].Text =
							subitem.Element("Text").Value;
						// Tags come back as strings whatever type was saved.
						item.SubItems[_columns[subitem.Name.ToString()]].Tag =
							subitem.Element("Tag").Value;
						item.SubItems[_columns[subitem.Name.ToString()]].Name =
							subitem.Name.ToString();
				}
				item.ImageIndex = 0;
				Items.Add(item);
			}
			}
			catch (Exception ex)
			{
				Console.WriteLine("{0} Exception caught.", ex);
			}
		}
		#endregion Load ListView Data

		#region Save ListView Data
		/// <summary>
		/// save list view data as XML
		/// </summary>
		/// <param name="filename"></param>
		public void SaveItems(string filename = null)
		{
			string filepath;
			if (filename == null)
				filepath = DataPath + "\\" + Name + "_data.xml";
			else
				filepath = filename;

			var root = new XElement("ListView");
			var items = new XElement("Items");
			foreach (ListViewItem item in this.Items)
			{
				var item_sub = new XElement("Item");

				var subitemIndex = 0;
				foreach (ListViewItem.ListViewSubItem subitem in item.SubItems)
				{
					// Subitem n is written under the n-th key of _columns, so element names follow
					// the AddColumn order.
					var key = _columns.ElementAt(subitemIndex);
					var node_item = new XElement(key.Key,
								new XElement("Text", subitem.Text),
								new XElement("Tag", subitem.Tag));
					item_sub.Add(node_item);
					subitemIndex++;
				}
				items.Add(item_sub);
			}
			root.Add(items);

			root.Save(filepath);
		}
		#endregion Save ListView Data

		/// <summary>
		/// save list view columns
		/// </summary>
		/// <param name="filename"></param>
		public void SaveColumns(string filename = null)
		{
			string filepath;
			if (filename == null)
				filepath = DataPath + "\\" + Name + "_cols.xml";
			else
				filepath = filename;

			// Only an existing columns file is rewritten, because Key, Type and Name are copied
			// from it.
			if (File.Exists(filepath) == false)
			{
				return;
			}
			var loadedXElement = XElement.Load(filepath);

			var root = new XElement("ListView");
			var cols = new XElement("Columns");

			IEnumerable<ColumnHeader> columnsInDisplayOrder =
				Columns.Cast<ColumnHeader>()
					.OrderBy(col => col.DisplayIndex);


			#region Column
			foreach (var Column in columnsInDisplayOrder)
			{
				Console.WriteLine(Column.Text + " - " + Column.DisplayIndex);

				#region Columns
				var column_new = new XElement("Column");
				// First throws if the file has no column whose Key equals this column's Name.
				var oldColumn =
					loadedXElement
						.Elements("Columns")
						.Elements("Column")
						.First(child =>
							child.Attribute("Key").Value == Column.Name);

				column_new.Add(new XAttribute("Key",
					oldColumn.Attribute("Key").Value));

				column_new.Add(new XAttribute("Type",
					oldColumn.Attribute("Type").Value));
				column_new.Add(new XAttribute("Name",
					oldColumn.Attribute("Name").Value));

				column_new.Add(new XAttribute("Order", Column.DisplayIndex));
				// A hidden column has width 0, so the width it is restored to is written instead.
				if (_hiddenColumnIndices.Contains(Column.Index))
				{
					column_new.Add(new XAttribute("Width",
						_hiddenColumnWidths[Column.Index]));
					column_new.Add(new XAttribute("Display", "hide"));

				}
				else
				{
					column_new.Add(new XAttribute("Width", Column.Width));
					column_new.Add(new XAttribute("Display", "true"));
				}

				if (_sortColumn == Column.Index)
				{
					// Sorting.ToString() produces "Ascending" or "Descending", the values
					// LoadColumns compares against.
					column_new.Add(new XAttribute("Sort", Sorting.ToString()));
				}
				cols.Add(column_new);
				#endregion Columns
			}
			#endregion Column

			root.Add(cols);

			root.Save(filepath);
		}

		/// <summary>
		/// Event when a header menu is clicked
		/// </summary>
		/// <param name="colname"></param>
		/// <param name="check"></param>
		public void MenuClicked(string colname, bool check)
		{
			var x = 0;
			foreach (var obj in Columns)
			{
				if (((ColumnHeader)obj).Text == colname)
				{
					// check true hides the column, false shows it; all columns with that header
					// text are affected.
					if (check == false)
						ShowColumn(x);
					else
						HideColumn(x);
				}
				x++;
			}
			// Persists only when the columns file already exists; see SaveColumns.
			SaveColumns();
		}

		/// <summary>
		/// Event when a header menu is clicked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void MenuClicked(object sender, EventArgs e)
		{
			var mi = (MenuItem)sender;

			var colname = mi.Text;
			var x = 0;
			foreach (var obj in Columns)
			{
				if (((ColumnHeader)obj).Text == colname)
				{
					// Checked marks a visible column, so clicking a checked item hides it. Every
					// column whose header text matches is toggled.
					if (mi.Checked == false)
						ShowColumn(x);
					else
						HideColumn(x);
				}
				x++;
			}
			SaveColumns();
		}


		/// <summary>
		/// Build the column context menu.
		/// </summary>
		/// <param name="filename"></param>
		public ContextMenu LoadColumnsMenu(string filename = null)
		{
			string filepath;
			if (filename == null)
				filepath = DataPath + "\\" + Name + "_cols.xml";
			else
				filepath = filename;

			// No columns file means no menu.
			if (!File.Exists(filepath))
				return null;


			var childs = XElement.Load(filepath).Elements();

			if (_mnuContextMenu != null)
			{
				_mnuContextMenu = null;
			}
			_mnuContextMenu = new ContextMenu();

			IEnumerable<ColumnHeader> columnsInDisplayOrder =
				Columns.Cast<ColumnHeader>()
							.OrderBy(col => col.DisplayIndex);

			#region Column
			foreach (var Column in columnsInDisplayOrder)
			{
				MenuItem columnMenuItem =
					new MenuItem();

				columnMenuItem.Click += new EventHandler(MenuClicked);
				columnMenuItem.Text = Column.Text;
				// The check mark means visible, which MenuClicked relies on.
				if (_hiddenColumnIndices.Contains(Column.Index) == false)
				{
					columnMenuItem.Checked = true;
				}
				_mnuContextMenu.MenuItems.Add(columnMenuItem);
			}
			#endregion Column

			return _mnuContextMenu;
		}
		#endregion Load & Save_ListView Contents

		#region!Header Customization
		#region Event Handler
		/// <summary>
		/// Sort the list view by a column.
		/// </summary>
		/// <param name="columnindex"></param>
		public void SortColumn(int columnindex)
		{
			// Icon columns and unresolved types carry no Type, so colType is null for them.
			var colType = Columns[columnindex].Tag as Type;

			ListViewItemSorter = new
				  ListViewItemComparer(columnindex, Sorting, colType);

			// Any order other than Ascending shows the descending icon.
			if (this.Sorting == SortOrder.Ascending)
			{
				this.SetSortIcon(columnindex, SortOrder.Ascending);
			}
			else
			{
				this.SetSortIcon(columnindex, SortOrder.Descending);
			}
		}

		public void SortList()
		{
			if (Sortable == false)
				return;
			// Nothing is sorted until a column was clicked or a saved sort was loaded.
			if (_col_order < 0)
				return;
			SortColumn(_col_order);
		}

		private void list_ColumnClick(object sender,
			ColumnClickEventArgs e)
		{
			if (Sortable == false)
				return;
			_col_order = e.Column;

			// Reverse the current sort direction for this column.
			if (e.Column != _sortColumn)
			{
				_sortColumn = e.Column;
				Sorting = SortOrder.Ascending;
			}
			else
			{
				if (Sorting == SortOrder.Ascending)
					Sorting = SortOrder.Descending;
				else
					Sorting = SortOrder.Ascending;
			}

			// Perform the sort with these new sort options.
			SortColumn(e.Column);
		}
		#endregion Event Handler
		#endregion!Header Customization

		#region Functions
		#region hidecol
		/// <summary>
		/// Hide column.
		/// </summary>
		/// <param name="col"></param>
		public void HideColumn(ColumnHeader col)
		{
			// Same ordering as HideColumn(int): width is saved and zeroed before the index joins
			// the hidden list.
			if (!_hiddenColumnIndices.Contains(col.Index))
			{
				_hiddenColumnWidths[col.Index] = col.Width;
				col.Width = 0;
				_hiddenColumnIndices.Add(col.Index);
			}
		}
		

		/// <summary>
		/// Hide column.
		/// </summary>
		/// <param name="columnIndex"></param>
		public void HideColumn(int columnIndex)
		{
			if ((columnIndex < 0) || (columnIndex >= Columns.Count))
				return;

			// WndProc swallows LVM_SETCOLUMNWIDTH for indices already in the hidden list, so the
			// old width is stored and zeroed before the index is added.
			if (!_hiddenColumnIndices.Contains(columnIndex))
			{
				_hiddenColumnWidths[columnIndex] = Columns[columnIndex].Width;
				Columns[columnIndex].Width = 0;
				_hiddenColumnIndices.Add(columnIndex);
			}
		}

		/// <summary>
		/// ShowColumn if its length was 0
		/// </summary>
		/// <param name="col"></param>
		public void ShowColumn(ColumnHeader col)
		{
			// Removed first for the same reason as in ShowColumn(int).
			_hiddenColumnIndices.Remove(col.Index);
			if (_hiddenColumnWidths.ContainsKey(col.Index))
			{
				col.Width = _hiddenColumnWidths[col.Index];
			}
			_hiddenColumnWidths.Remove(col.Index);
		}

		/// <summary>
		/// ShowColumn if its length was 0
		/// </summary>
		/// <param name="columnIndex"></param>
		public void ShowColumn(int columnIndex)
		{
			if ((columnIndex < 0) || (columnIndex >= Columns.Count))
				return;

			// The index leaves the hidden list before the width is restored, otherwise WndProc
			// would swallow the restoring width message.
			_hiddenColumnIndices.Remove(columnIndex);
			if (_hiddenColumnWidths.ContainsKey(columnIndex))
			{
				Columns[columnIndex].Width = _hiddenColumnWidths[columnIndex];
			}

			_hiddenColumnWidths.Remove(columnIndex);
		}

		/// <summary>
		/// Mark the mouse as being over the items area.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			_OnItemsArea = true;
		}

		/// <summary>
		/// Mark the mouse as having left the items area.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			_OnItemsArea = false;
		}

		private bool EnumChild(IntPtr childHwnd, object lParam)
		{
			_headerHandle = childHwnd;
			return true;
		}

		private void sortableListView_ColumnContextMenuClicked(object sender, ColumnHeader columnHeader)
		{
			var menu = LoadColumnsMenu();
			if (menu != null)
				menu.Show(this, PointToClient(Control.MousePosition));
		}

		/// <summary>
		/// WndProc for WM_CONTEXTMENU
		/// </summary>
		/// <param name="m"></param>
		protected override void WndProc(ref Message m)
		{
			// For a hidden column, a width sent from anywhere becomes the width to restore and is
			// not applied, so the column stays at 0. Widths of 0 or less are not stored, so the
			// saved restore width survives.
			if (m.Msg == LVM_SETCOLUMNWIDTH)
			{
				if (_hiddenColumnIndices.Contains(m.WParam.ToInt32()))
				{
					if (m.LParam.ToInt32() > 0)
					{
						_hiddenColumnWidths[m.WParam.ToInt32()] = m.LParam.ToInt32();
					}
					return;
				}
			}


			// Header clicks only: _OnItemsArea is true while the mouse is over the items area.
			if (m.Msg == WM_CONTEXTMENU &&	//WM_CONTEXTMENU
				!_OnItemsArea)
			{
				Point pt = this.PointToClient(
					Control.MousePosition);

				//Header Clicked
				int x = 0;
				// Columns are walked in display order, summing widths; a hidden column adds
				// nothing, so it can never be the hit.
				foreach (ColumnHeader c in Columns.Cast<ColumnHeader>().OrderBy(col => col.DisplayIndex))
				{
					x += c.Width;
					if (pt.X < x)
					{
						if (ColumnContextMenuClicked != null)
						{
							ColumnContextMenuClicked(this, c);
						}
						sortableListView_ColumnContextMenuClicked(this, c);
						break;
					}
				}
			}
			base.WndProc(ref m);
		}

		/// <summary>
		/// Keep hidden columns from being resized.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnColumnWidthChanging(ColumnWidthChangingEventArgs e)
		{
			// Dragging a hidden column's divider is cancelled so it keeps width 0.
			if (_hiddenColumnIndices.Contains(e.ColumnIndex))
			{
				e.Cancel = true;
				e.NewWidth = 0;
			}
			base.OnColumnWidthChanging(e);
		}

		/// <summary>
		/// Recalculate the pipe positions after a column width changed.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
		{
			base.OnColumnWidthChanged(e);
			// Only edges to the right of the resized column move, hence DisplayIndex + 1.
			UpdateColumnPipeLefts(Columns[e.ColumnIndex].DisplayIndex + 1);
		}

		/// <summary>
		/// Icon columns cannot be reordered.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnColumnReordered(ColumnReorderedEventArgs e)
		{
			// Icon columns can be neither dragged nor displaced by a drag.
			if (e.Header.Tag?.ToString() == "Icon")
				e.Cancel = true;
			if (Columns.OfType<ColumnHeader>().Single(c => c.DisplayIndex == e.NewDisplayIndex).Tag?.ToString() == "Icon")
				e.Cancel = true;

			int minIndex = Math.Min(e.NewDisplayIndex, e.OldDisplayIndex);
			// _pipesMovedFrom keeps the lowest display index touched by any reorder, plus one:
			// moving from 4 to 2 with no prior reorder gives 3.
			_pipesMovedFrom = _pipesMovedFrom == -1 ? minIndex + 1 : Math.Min(minIndex + 1, _pipesMovedFrom);
			base.OnColumnReordered(e);
		}

		/// <summary>
		/// Update the left positions of the column pipes from a display index on.
		/// </summary>
		/// <param name="fromIndex"></param>
		private void UpdateColumnPipeLefts(int fromIndex)
		{
			// _columnPipeLefts[i] is the left edge of the column at display index i, the sum of
			// widths at display indices 0..i-1. Widths 50 and 80 give 0, 50, 130. Entries missing
			// before fromIndex are computed first; Init seeds entry 0.
			while (fromIndex > 0 && !_columnPipeLefts.ContainsKey(fromIndex - 1))
				fromIndex--;
			int left = fromIndex > 0 ? _columnPipeLefts[fromIndex - 1] : 0;
			for (int i = fromIndex; i < Columns.Count; i++)
			{
				left += i > 0
					? Columns.OfType<ColumnHeader>().Single(c => c.DisplayIndex == i - 1).Width
					: 0;
				_columnPipeLefts[i] = left;
			}
		}
		#endregion hidecol
		#endregion Functions

		/// <summary>
		/// Release the components.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region InitializeComponent
		/// <summary>
		/// InitializeComponent Event Handler
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();

		}
		#endregion InitializeComponent
	}
}
