/*
 * Hosts the parameter, settings, signal and documentation views as pages of one tab control behind
 * a shared instance. The constructor embeds each view's singleton and subscribes to device state
 * changes. The state-change handler shows or hides views and sets the subtitle from the device
 * file's label, and SelectForm switches pages.
 */
using System;
using System.Windows.Forms;

using TordeTix.Forms.Functions;
using TordeTix.IO;

namespace TordeTix.Forms
{
	public partial class DeviceDataTabForm : BaseForm
	{
		private static DeviceDataTabForm instance;
		public static DeviceDataTabForm Instance
		{
			get
			{
				// Created on first access, so all callers share one panel and one StateChanged
				// subscription.
				return instance ?? (instance = new DeviceDataTabForm());
			}
		}
		
		public DeviceDataTabForm()
		{
			InitializeComponent();
			
			AddForm(tabPageParameter, ParameterDataTreeViewForm.Instance);
			AddForm(tabPageFunctions, FunctionDataTreeViewForm.Instance);
			AddForm(tabPageSignals, SignalForm.Instance);
			AddForm(tabPageDoc, DocDataTreeViewForm.Instance);

			DeviceManager.StateChanged += DeviceManager_StateChanged;
		}

		/// <summary>
		/// Hides the view's own title bar so only this form's bar shows.
		/// </summary>
		private void AddForm(TabPage tab, BaseForm form)
		{
			form.TitleVisible = false;
			form.Dock = DockStyle.Fill;
			tab.Controls.Add(form);
		}

		public void SelectForm(BaseForm form)
		{
			// Assumes each page's first control is the view AddForm placed there; an unmatched
			// form leaves the selection unchanged.
			foreach (var tabPage in tabControl1.TabPages)
			{
				var tb = ((TabPage)tabPage);
				if (form.Equals(tb.Controls[0]))
				{
					tabControl1.SelectedTab = tb;
					return;
				}
			}
		}

		#region DeviceManager_StateChanged
		void DeviceManager_StateChanged(object sender, TransitionEventArgs e)
		{
			switch (e.Transition.To)
			{
				case DeviceManagerStateStart st:
					break;
				// A file alone hides settings and signals; connecting shows all four. Other states
				// leave views and subtitle as they were.
				case DeviceManagerStateFile st:
					var df = DeviceFile;
					Subtitle = df?.Device.Label;
					ParameterDataTreeViewForm.Instance.Visible = true;
					FunctionDataTreeViewForm.Instance.Visible = false;
					SignalForm.Instance.Visible = false;
					DocDataTreeViewForm.Instance.Visible = true;
					break;
				case DeviceManagerStateSearching search:
					break;
				case DeviceManagerStateConnected connected:
					ParameterDataTreeViewForm.Instance.Visible = true;
					FunctionDataTreeViewForm.Instance.Visible = true;
					SignalForm.Instance.Visible = true;
					DocDataTreeViewForm.Instance.Visible = true;
					df = DeviceFile;
					Subtitle = df?.Device.Label;
					break;
				case DeviceManagerStateTransmit transmit:
					break;
				default:
					break;
			}
		}
		#endregion
	}
}
