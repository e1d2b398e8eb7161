using System;
using System.Windows.Forms;
using ListViewPlusLib;

namespace ListViewPlusExample
{
	/// <summary>
	/// A form that hosts a ListViewPlus.
	/// </summary>
	public class frmExample : Form
	{
		#region Fields
		private ListViewPlus listViewPlus1 = new ListViewPlus();
		#endregion Fields

		#region Constructor
		/// <summary>
		/// The constructer of frmExample
		/// </summary>
		public frmExample()
		{
			Text = "ListViewPlus Example";
			Width = 560;
			listViewPlus1.Name = "listViewPlus1";
			listViewPlus1.Dock = DockStyle.Fill;
			Controls.Add(listViewPlus1);

			// An empty key runs the list view in the trial mode.
			listViewPlus1.Init(string.Empty);
			listViewPlus1.AllowColumnReorder = true;

			// The columns and rows load once the list view is shown, and are saved on closing.
			Load += (s, e) => listViewPlus1.LoadData();
			FormClosing += (s, e) => listViewPlus1.SaveData();
		}
		#endregion Constructor

		#region Main
		/// <summary>
		/// The entry point of the example.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new frmExample());
		}
		#endregion Main
	}
}
