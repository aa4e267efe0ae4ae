using System.ComponentModel;
using ComponentOwl.Samples;

namespace ComponentOwl.BetterThumbnailBrowser.Samples.CSharp
{
	/// <summary>
	/// Sample hosting the overview content in the samples window.
	/// </summary>
	[SampleControl("Overview", "Introduction", "Simple demonstration of the main features of the control.")]
	[ToolboxItem(false)]
	internal sealed class OverviewSampleControl : SampleControl
	{
		#region Variables

		/// <summary>
		/// The overview content.
		/// </summary>
		private readonly OverviewSampleContentControl content;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the overview sample.
		/// </summary>
		public OverviewSampleControl()
		{
			this.content = new OverviewSampleContentControl();

			SetControls(this.content);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Starts loading when the sample is shown.
		/// </summary>
		public override void OnDisplayed()
		{
			base.OnDisplayed();
			this.content.NotifyDisplayed();
		}

		/// <summary>
		/// Stops loading when the sample is left.
		/// </summary>
		public override void OnHidden()
		{
			base.OnHidden();
			this.content.ThumbnailBrowser.StopLoading();
		}

		#endregion
	}
}
