/*
 * Supplies embedded device views with a title bar, tooltip, workspace panel and property-change
 * notification, and passes through the current device file and driver from the shared device
 * manager on every read.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using TordeTix.IO;
using MiveTra.Interfaces;

namespace TordeTix.Forms
{
	public partial class BaseForm : Form, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged([CallerMemberName] string name = "")
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}

		public BaseForm()
		{
			InitializeComponent();

			TitleVisible = false;
			// A non-top-level form can be added as a child control, which embedding into tab pages
			// as AddForm does requires.
			TopLevel = false;

			labelTitle.Text = "";
			labelSubtitel.Text = "";
		}

		public DeviceManager DeviceManager => DeviceManager.Instance;

		public IDeviceFile DeviceFile => DeviceManager.Instance.DeviceFile;
		public IDeviceDriver DeviceDriver => DeviceManager.Instance.DeviceDriver;

		/// <summary>
		/// Removes every child, including the title bar and workspace panel, not just content added
		/// to the workspace.
		/// </summary>
		public virtual void Clear()
		{
			Controls.Clear();
		}
		
		public string Title
		{
			get => labelTitle.Text;
			set => labelTitle.Text = value;
		}

		public string Subtitle
		{
			get => labelSubtitel.Text;
			set
			{
				if (labelSubtitel.Text != value)
				{
					labelSubtitel.Text = value;
				}
			}
		}

		public bool TitleVisible
		{
			get => tlpTitle.Visible;
			set => tlpTitle.Visible = value;
		}

		public Panel Workspace => panel1;

		public virtual void Localize()
		{
		}

		public void SetToolTip(Control control, string tooltip)
		{
			baseToolTip.SetToolTip(control, tooltip);
		}
	}
}
