/*
 * Draws the sort arrow in a list view's column header by sending messages to the native header
 * control. It gets the header's handle, then for each column reads that header item's format
 * flags, clears both arrow flags, sets the up or down flag on the chosen column only, and writes
 * the flags back. The private struct and constants match the Win32 header item layout that the
 * imported SendMessage passes by reference.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ListViewPlusLib
{
	/// <summary>
	/// Extension methods of the list view.
	/// </summary>
	public static class ListViewExtensions
	{
		#region! API
		private const int HDM_FIRST = 0x1200;
		private const int HDM_GETITEM = HDM_FIRST + 11;
		private const int HDM_SETITEM = HDM_FIRST + 12;
		private const int HDI_FORMAT = 0x0004;
		private const int HDF_SORTDOWN = 0x0200;
		private const int HDF_SORTUP = 0x0400;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		private struct HDITEM
		{
			public int mask;
			public int cxy;
			public IntPtr pszText;
			public IntPtr hbm;
			public int cchTextMax;
			public int fmt;
			public IntPtr lParam;
			public int iImage;
			public int iOrder;
			public uint type;
			public IntPtr pvFilter;
			public uint state;
		}

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern IntPtr SendMessage(
			IntPtr hwnd, int wMsg, IntPtr wParam, ref HDITEM lParam);
		#endregion! API

		#region Sort Icon
		/// <summary>
		/// Show the sort arrow on a column's header and clear it from the others.
		/// </summary>
		/// <param name="listView"></param>
		/// <param name="columnIndex"></param>
		/// <param name="order"></param>
		public static void SetSortIcon(this ListView listView, int columnIndex, SortOrder order)
		{
			IntPtr header = ListViewPlus.SendMessage(listView.Handle, ListViewPlus.LVM_GETHEADER,
				IntPtr.Zero, IntPtr.Zero);

			for (int i = 0; i < listView.Columns.Count; i++)
			{
				// Only the format field is requested and written back, so the item's text, width
				// and image stay as they are.
				var item = new HDITEM { mask = HDI_FORMAT };
				SendMessage(header, HDM_GETITEM, new IntPtr(i), ref item);

				// Both arrow flags are cleared first, so a previously sorted column loses its
				// arrow; any order other than Ascending, including None, gives the down arrow.
				item.fmt &= ~(HDF_SORTUP | HDF_SORTDOWN);
				if (i == columnIndex)
				{
					item.fmt |= order == SortOrder.Ascending ? HDF_SORTUP : HDF_SORTDOWN;
				}
				SendMessage(header, HDM_SETITEM, new IntPtr(i), ref item);
			}
		}
		#endregion Sort Icon
	}
}
