using System.Drawing;

namespace ComponentOwl.BetterThumbnailBrowser.Samples.CSharp
{
	/// <summary>
	/// Loading provider of the overview sample, handing each item its full-size image.
	/// </summary>
	internal sealed class OverviewSampleImageLoadingProvider : ImageLoadingProvider
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the overview loading provider.
		/// </summary>
		/// <param name="thumbnailBrowser">The thumbnail browser to load.</param>
		public OverviewSampleImageLoadingProvider(BetterThumbnailBrowser thumbnailBrowser)
			: base(thumbnailBrowser)
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Reads the item's full-size image on the loading thread.
		/// </summary>
		/// <param name="item">The item to load.</param>
		/// <param name="targetImageSize">The thumbnail size.</param>
		/// <param name="image">The full-size image.</param>
		/// <param name="maximumImageSize">The size of the full-size image.</param>
		/// <param name="data">No further data.</param>
		protected override void LoadItemAsync(BetterThumbnailBrowserItem item, Size targetImageSize, out Image image, out Size maximumImageSize, out ILoadingProviderData data)
		{
			lock (item.SyncRoot) {
				image = ((OverviewSampleThumbnailBrowserItem)item).ImageFull;
			}

			maximumImageSize = image.Size;
			data = null;
		}

		#endregion
	}
}
