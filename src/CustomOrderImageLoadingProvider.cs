/*
 * Image loading provider for the custom order sample. The background step only waits 300 ms and
 * yields no image, and the UI-thread step then gives the item a sphere icon, bold text and
 * "Loaded.". The order in which items arrive comes from the comparer that CustomOrderSampleControl
 * assigns.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Threading;

namespace ComponentOwl.BetterThumbnailBrowser.Samples.CSharp
{
	sealed class CustomOrderImageLoadingProvider : ImageLoadingProvider
	{
		private const Int32 LoadingDelay = 300; // ms

		private const String PathIconSphere = "ComponentOwl.BetterThumbnailBrowser.Samples.CSharp.Samples.CustomOrderSample.Resources.icon-sphere.png";

		private readonly Image imageSphere;


		public CustomOrderImageLoadingProvider( BetterThumbnailBrowser thumbnailBrowser ) : base( thumbnailBrowser )
		{
			this.imageSphere = Image.FromStream( Assembly.GetExecutingAssembly().GetManifestResourceStream( PathIconSphere ) );
			// Enabled so loading can restart after scrolling, which lets CustomOrderItemComparer
			// move newly visible items ahead.
			RestartOnScroll = true;
		}

		protected override void LoadItemAsync( BetterThumbnailBrowserItem item, Size targetImageSize, out Image image, out Size maximumImageSize, out ILoadingProviderData data )
		{
			Thread.Sleep( LoadingDelay );
			image = null;
			maximumImageSize = Size.Empty;
			data = null;
		}

		protected override void LoadItemSync( BetterThumbnailBrowserItem item, Image image, Size maximumImageSize, ILoadingProviderData data )
		{
			// The base call and the property changes are wrapped in a single update.
			ThumbnailBrowser.BeginUpdate();
			{
				base.LoadItemSync( item, image, maximumImageSize, data );
				item.Image = this.imageSphere;
				item.IsBold = true;
				item.Text = "Loaded.";
			}
			ThumbnailBrowser.EndUpdate();
		}
	}
}
