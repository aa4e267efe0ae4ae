using System.ComponentModel;

namespace ComponentOwl.BetterThumbnailBrowser.Samples.CSharp
{
	/// <summary>
	/// Thumbnail browser of the overview sample, showing its column headers on top in Thumbnails view.
	/// </summary>
	[ToolboxItem(false)]
	internal sealed class OverviewSampleThumbnailBrowser : BetterThumbnailBrowser
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the overview thumbnail browser.
		/// </summary>
		public OverviewSampleThumbnailBrowser()
		{
			// The overview's columns carry captions and icons, which the control hides in Thumbnails
			// view by default.
			ColumnsDisplayMode = BetterListViewColumnHeaderDisplayMode.Top;
		}

		#endregion
	}
}
