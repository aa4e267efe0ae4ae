/*
 * Produces a pixelated preview of the image stored in an item's Tag. Quality 0 returns that image
 * itself. Quality n shrinks it to a square of width >> n pixels with bicubic filtering, then
 * enlarges it back to the original size with nearest-neighbour scaling so the blocks stay sharp. A
 * fixed 150 ms delay runs first on the loading thread.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Threading;

namespace ComponentOwl.BetterThumbnailBrowser.Samples.CSharp
{
	sealed class CustomQualityImageLoadingProvider : ImageLoadingProvider
	{
		private const Int32 LoadingDelay = 150; // ms

		private readonly Int32 quality;
		

		public CustomQualityImageLoadingProvider( BetterThumbnailBrowser thumbnailBrowser, Int32 quality ) : base( thumbnailBrowser )
		{
			this.quality = quality;
		}

		protected override void LoadItemAsync( BetterThumbnailBrowserItem item, Size targetImageSize, out Image image, out Size maximumImageSize, out ILoadingProviderData data )
		{
			Thread.Sleep( LoadingDelay );

			Image originalImage;
			// Tag is read under the item's lock because this method runs off the UI thread.
			lock( item.SyncRoot )
			{
				originalImage = (Image) item.Tag;
			}

			if( this.quality == 0 )
			{
				image = originalImage;
			}
			else
			{
				// Example: width 256 with quality 3 gives 32. The width must be at least
				// 2^quality, or the result is 0 and the Bitmap constructor throws.
				Int32 minimumSize = originalImage.Width >> quality;
				Bitmap lowImage = new Bitmap( minimumSize, minimumSize );
				Graphics graphicsLow = Graphics.FromImage( lowImage );
				graphicsLow.InterpolationMode = InterpolationMode.HighQualityBicubic;

				ImageAttributes attributes = new ImageAttributes();
				// TileFlipXY keeps the bicubic filter from blending outside-edge pixels into the
				// borders of the shrunk image.
				attributes.SetWrapMode( WrapMode.TileFlipXY );

				graphicsLow.DrawImage( originalImage, new Rectangle( 0, 0, minimumSize, minimumSize ), 0, 0, originalImage.Width, originalImage.Height, GraphicsUnit.Pixel, attributes );

				attributes.Dispose();
				graphicsLow.Dispose();

				Bitmap result = new Bitmap( originalImage.Width, originalImage.Height );
				graphicsLow = Graphics.FromImage( result );
				graphicsLow.InterpolationMode = InterpolationMode.NearestNeighbor;
				graphicsLow.DrawImage( lowImage, new Rectangle( 0, 0, originalImage.Width, originalImage.Height ), 0, 0, minimumSize, minimumSize, GraphicsUnit.Pixel, attributes );
				graphicsLow.Dispose();
				lowImage.Dispose();

				image = result;
			}

			maximumImageSize = originalImage.Size;
			data = null;
		}
	}
}
