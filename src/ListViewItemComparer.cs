using System;
using System.Collections;
using System.Windows.Forms;

namespace ListViewPlusLib
{
	/// <summary>
	/// Compares list view items by the subitem of one column, by the column's type.
	/// </summary>
	public class ListViewItemComparer : IComparer
	{
		#region Fields
		private int _column;
		private SortOrder _order;
		private Type _type;
		#endregion Fields

		#region Constructor
		/// <summary>
		/// The constructer of ListViewItemComparer
		/// </summary>
		/// <param name="column"></param>
		/// <param name="order"></param>
		/// <param name="type"></param>
		public ListViewItemComparer(int column, SortOrder order, Type type)
		{
			_column = column;
			_order = order;
			_type = type;
		}
		#endregion Constructor

		#region Compare
		/// <summary>
		/// Compare two list view items.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public int Compare(object x, object y)
		{
			string textX = ((ListViewItem)x).SubItems[_column].Text;
			string textY = ((ListViewItem)y).SubItems[_column].Text;

			// Cells compare as values when both parse as the column's type, otherwise as text.
			int result;
			try
			{
				result = ((IComparable)Convert.ChangeType(textX, _type))
					.CompareTo(Convert.ChangeType(textY, _type));
			}
			catch (Exception)
			{
				result = String.Compare(textX, textY);
			}

			return _order == SortOrder.Ascending ? result : -result;
		}
		#endregion Compare
	}
}
