/*
 * Tests ListViewPlus inside a shown form. Each test gets a fresh temp folder and form, builds a
 * list view with NewList, and often seeds the column and row XML files through Loaded before
 * calling LoadData. Protected handlers are reached by reflection through Call. Results are read
 * back as cell texts, header text-and-width pairs, or Display attributes from the saved columns
 * file. Dispose closes any licence windows still open, then disposes the form and deletes the
 * folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using ListViewPlusLib;
using Xunit;

// All controls share one UI thread.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ListViewPlusLib.Tests
{
	public class ListViewPlusTests : IDisposable
	{
		#region Fixture
		/// <summary>
		/// A new random folder for each test instance keeps one test's saved files from reaching
		/// another; Dispose deletes it recursively.
		/// </summary>
		private readonly string _dir = Directory.CreateDirectory(
			Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
		private readonly Form _form = new Form();

		public ListViewPlusTests()
		{
			_form.Show();
		}

		public void Dispose()
		{
			// ToList copies the open licence forms first, because closing one changes
			// Application.OpenForms while it is being enumerated.
			foreach (var form in Application.OpenForms.OfType<frmLicense>().ToList())
				form.Close();
			_form.Dispose();
			Directory.Delete(_dir, true);
		}

		/// <summary>
		/// A list view shown in the form, as a host sets it up.
		/// </summary>
		private ListViewPlus NewList(string dataPath = null)
		{
			// DataPath defaults to the test folder; passing another path lets a test start without
			// the seeded files.
			var lv = new ListViewPlus { Name = "lv", DataPath = dataPath ?? _dir, Dock = DockStyle.Fill };
			// Clearing keeps one list view per form, so a reload within a test replaces the
			// earlier control instead of stacking a second one beside it.
			_form.Controls.Clear();
			_form.Controls.Add(lv);
			// Init is called after the control is in the form, in the same order the example host
			// uses.
			lv.Init(string.Empty);
			return lv;
		}

		private string ColumnsFile => _dir + "\\lv_cols.xml";

		/// <summary>
		/// Writes the columns file (Name sorted, Note hidden, listed out of Order) and three rows,
		/// then loads them.
		/// </summary>
		private ListViewPlus Loaded()
		{
			// The Order values place Name at 0, Note at 1 and Size at 2, so the columns load as
			// Name, Note, Size even though Size is listed second; Display='hide' gives Note a
			// width of 0.
			File.WriteAllText(ColumnsFile,
				"<ListView><Columns>" +
				"<Column Key='Name' Type='System.String' Name='Name' Order='0' Width='100' Display='true' Sort='Ascending' />" +
				"<Column Key='Size' Type='System.Int32' Name='Size' Order='2' Width='60' Display='true' />" +
				"<Column Key='Note' Type='System.String' Name='Note' Order='1' Width='80' Display='hide' />" +
				"</Columns></ListView>");
			// Each "name|size" pair becomes an Item with one child per column key, and Note is "n"
			// plus the name, so rows a, b, c carry na, nb, nc. The sizes 9, 100, 10 are out of
			// order both as numbers and as text.
			File.WriteAllText(_dir + "\\lv_data.xml",
				"<ListView><Items>" + string.Concat(new[] { "b|9", "a|100", "c|10" }.Select(row =>
					"<Item><Name><Text>" + row.Split('|')[0] + "</Text><Tag /></Name>" +
					"<Size><Text>" + row.Split('|')[1] + "</Text><Tag /></Size>" +
					"<Note><Text>n" + row.Split('|')[0] + "</Text><Tag /></Note></Item>")) +
				"</Items></ListView>");
			var lv = NewList();
			lv.LoadData();
			return lv;
		}

		private static string[] Texts(ListView lv, int column) =>
			lv.Items.Cast<ListViewItem>().Select(item => item.SubItems[column].Text).ToArray();

		/// <summary>
		/// Pairs each header's text with its width, so a hidden column shows up as, for example,
		/// "Note 0".
		/// </summary>
		private static object[] Layout(ListView lv) =>
			lv.Columns.Cast<ColumnHeader>().Select(c => (object)(c.Text + " " + c.Width)).ToArray();

		private string DisplayOf(string key) =>
			XElement.Load(ColumnsFile).Descendants("Column")
				.Single(c => c.Attribute("Key").Value == key).Attribute("Display").Value;

		/// <summary>
		/// Invokes a non-public instance method by name, so the tests can drive handlers such as
		/// OnColumnClick directly.
		/// </summary>
		private static object Call(Control control, string method, params object[] args) =>
			control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(control, args);
		#endregion Fixture

		#region Licence
		[Fact]
		public void Init_WithWrongKey_OpensLicenceWindow_ContinueTryClosesIt()
		{
			// A wrong key opens a licence window even though this list view is never added to a
			// form; Single checks that exactly one window opened.
			new ListViewPlus().Init("wrong key");

			var licence = Application.OpenForms.OfType<frmLicense>().Single();
			((Button)licence.Controls["cmdContinueTry"]).PerformClick();

			Assert.Empty(Application.OpenForms.OfType<frmLicense>());
		}
		#endregion Licence

		#region Load & Save
		[Fact]
		public void LoadData_LaysOutColumnsInOrder_HidesColumn_SortsRows()
		{
			var lv = Loaded();

			Assert.Equal(new object[] { "Name 100", "Note 0", "Size 60" }, Layout(lv));
			// The rows sort by Name ascending, as the Sort attribute asks, and each Note cell
			// moves with its row.
			Assert.Equal(new[] { "a", "b", "c" }, Texts(lv, 0));
			Assert.Equal(new[] { "na", "nb", "nc" }, Texts(lv, 1));
		}

		[Fact]
		public void SaveData_ThenLoadData_GivesSameLayoutRowsAndSort()
		{
			var lv = Loaded();
			// Clicking Size (index 2) sorts it by Int32 value before saving, so the reload must
			// bring back this sort rather than the seeded Name sort.
			Call(lv, "OnColumnClick", new ColumnClickEventArgs(2));
			lv.SaveData();

			var reloaded = NewList();
			reloaded.LoadData();

			Assert.Equal(new object[] { "Name 100", "Note 0", "Size 60" }, Layout(reloaded));
			// Compared by value, 9 < 10 < 100; compared as text, the order would be 10, 100, 9.
			Assert.Equal(new[] { "9", "10", "100" }, Texts(reloaded, 2));
			Assert.Equal(new[] { "nb", "nc", "na" }, Texts(reloaded, 1));
			Assert.Equal(SortOrder.Ascending, reloaded.Sorting);
		}
		#endregion Load & Save

		#region Sort
		[Fact]
		public void ColumnClick_SortsByValue_SecondClickDescending_NotWhenUnsortable()
		{
			var lv = Loaded();

			Call(lv, "OnColumnClick", new ColumnClickEventArgs(2));
			Assert.Equal(new[] { "9", "10", "100" }, Texts(lv, 2));
			// A second click on the same column flips the sort to descending.
			Call(lv, "OnColumnClick", new ColumnClickEventArgs(2));
			Assert.Equal(new[] { "100", "10", "9" }, Texts(lv, 2));

			// With Sortable off, a click on Name leaves the descending Size order unchanged.
			lv.Sortable = false;
			Call(lv, "OnColumnClick", new ColumnClickEventArgs(0));
			Assert.Equal(new[] { "100", "10", "9" }, Texts(lv, 2));
		}

		[Fact]
		public void Comparer_ParsedCellsByValue_OthersAsText_DescendingReversed()
		{
			Func<string, ListViewItem> item = text => new ListViewItem(text);

			// Both texts parse as DateTime, so they compare as dates rather than as text.
			Assert.True(new ListViewItemComparer(0, SortOrder.Ascending, typeof(DateTime))
				.Compare(item("9 January 2024"), item("10 January 2024")) < 0);
			// Descending negates the result: 9 < 10 by value, so the comparer returns a positive
			// number.
			Assert.True(new ListViewItemComparer(0, SortOrder.Descending, typeof(int))
				.Compare(item("9"), item("10")) > 0);
			// The empty cell fails to parse as int, so the catch falls back to text comparison,
			// and "9" sorts after the empty string.
			Assert.True(new ListViewItemComparer(0, SortOrder.Ascending, typeof(int))
				.Compare(item("9"), item("")) > 0);
			// A null type makes ChangeType throw, so "9" and "10" compare as text and "9" comes
			// after "10".
			Assert.True(new ListViewItemComparer(0, SortOrder.Ascending, null)
				.Compare(item("9"), item("10")) > 0);
		}
		#endregion Sort

		#region Hide & Show
		[Fact]
		public void HideAndShowColumn_RestoresWidth_HiddenResizeCancelled_MenuClickedSaves()
		{
			var lv = Loaded();

			// Hiding sets the width to 0, and ShowColumn restores the width of 60 from the columns
			// file.
			lv.HideColumn(2);
			Assert.Equal(0, lv.Columns[2].Width);
			lv.ShowColumn(2);
			Assert.Equal(60, lv.Columns[2].Width);

			lv.MenuClicked("Size", true);
			Assert.Equal(0, lv.Columns[2].Width);
			Assert.Equal("hide", DisplayOf("Size"));

			var resize = new ColumnWidthChangingEventArgs(2, 50);
			// Resizing a hidden column is cancelled, so dragging its edge cannot reveal it.
			Call(lv, "OnColumnWidthChanging", resize);
			Assert.True(resize.Cancel);
		}

		[Fact]
		public void LoadColumnsMenu_ListsColumnsInDisplayOrder_ClickHidesAndSaves()
		{
			// With no files in the test folder there are no columns, and the menu is null.
			Assert.Null(NewList().LoadColumnsMenu());

			var lv = Loaded();
			// Moving Size to the front changes only the display order. The menu follows this
			// order, and Note, which is hidden, appears unchecked.
			lv.Columns[2].DisplayIndex = 0;
			var menu = lv.LoadColumnsMenu();

			Assert.Equal(new[] { "Size", "Name", "Note" }, menu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
			Assert.Equal(new[] { true, true, false }, menu.MenuItems.Cast<MenuItem>().Select(m => m.Checked));

			// The second entry is now Name, which is column 0; clicking it hides that column and
			// saves the file.
			menu.MenuItems[1].PerformClick();
			Assert.Equal(0, lv.Columns[0].Width);
			Assert.Equal("hide", DisplayOf("Name"));
		}
		#endregion Hide & Show

		#region Header
		[Fact]
		public void ContextMenuOverHeader_RaisesColumnUnderMouseInDisplayOrder_NeverHiddenOne()
		{
			// An empty subfolder gives a data path with no seeded files, so only the three added
			// columns exist.
			var lv = NewList(Directory.CreateDirectory(Path.Combine(_dir, "empty")).FullName);
			lv.AddColumn("A", "A", typeof(string));
			lv.AddColumn("B", "B", typeof(string));
			lv.AddColumn("C", "C", typeof(string));
			// A is 50 pixels wide and B is hidden with width 0, so header x 50 falls on C; y -5
			// lies above the item area, in the header.
			lv.Columns[0].Width = 50;
			lv.HideColumn(1);
			ColumnHeader hit = null;
			lv.ColumnContextMenuClicked += (s, column) => hit = column;

			foreach (var x in new[] { 10, 50 })
			{
				Cursor.Position = lv.PointToScreen(new Point(x, -5));
				// The raw message carries the list view's own handle as wParam, and the handler
				// raises the column that lies under the cursor.
				Call(lv, "WndProc", Message.Create(lv.Handle, 0x7B, lv.Handle, IntPtr.Zero));
				Assert.Equal(x == 10 ? "A" : "C", hit.Text);
			}

			// Once C moves to display position 0, x 10 falls on C, which shows that the lookup
			// follows display order rather than column index.
			lv.Columns[2].DisplayIndex = 0;
			Cursor.Position = lv.PointToScreen(new Point(10, -5));
			Call(lv, "WndProc", Message.Create(lv.Handle, 0x7B, lv.Handle, IntPtr.Zero));
			Assert.Equal("C", hit.Text);
		}

		[Fact]
		public void ColumnReordered_CancelsOnlyDragsOfOrOntoIconColumn()
		{
			var lv = NewList();
			lv.AddColumn("A", "A", typeof(string));
			// This column is added through the overload that takes a string as its third argument
			// instead of a Type.
			lv.AddColumn("Icon", "Icon", "Icon");
			lv.AddColumn("B", "B", typeof(string));
			// The display order becomes B, A, Icon.
			lv.Columns[2].DisplayIndex = 0;

			Func<int, int, int, bool> cancelled = (from, to, column) =>
			{
				var e = new ColumnReorderedEventArgs(from, to, lv.Columns[column]);
				Call(lv, "OnColumnReordered", e);
				return e.Cancel;
			};

			// Dragging A from position 1 to 0 does not touch Icon and goes through. Moving B onto
			// position 2, where Icon sits, is cancelled, and so is moving Icon itself.
			Assert.False(cancelled(1, 0, 0));
			Assert.True(cancelled(0, 2, 2));
			Assert.True(cancelled(2, 0, 1));
		}
		#endregion Header
	}
}
