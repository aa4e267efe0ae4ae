using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ComponentOwl.Samples
{
	/// <summary>
	/// A sample shown in the samples window, hosting the control it demonstrates.
	/// </summary>
	[ToolboxItem( false )]
	public abstract class SampleControl : UserControl
	{
		/// <summary>
		/// Gets the control that the sample hosts.
		/// </summary>
		public Control Component { get; private set; }

		/// <summary>
		/// Called when the samples window shows the sample.
		/// </summary>
		public virtual void OnDisplayed()
		{
		}

		/// <summary>
		/// Called when the samples window leaves the sample or closes.
		/// </summary>
		public virtual void OnHidden()
		{
		}

		/// <summary>
		/// Hosts control, docked to fill the sample.
		/// </summary>
		protected void SetControls( Control control )
		{
			control.Dock = DockStyle.Fill;
			Controls.Add( control );
			Component = control;
		}
	}
}
