// Stand-in for the thumbnail browser control library, which can't be had: its loading
// providers, written from the samples' calls.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ComponentOwl.BetterThumbnailBrowser
{
	/// <summary>
	/// One loading pass over the items: the background step and the UI step of each item.
	/// </summary>
	public abstract class LoadingProvider
	{
		protected LoadingProvider( BetterThumbnailBrowser thumbnailBrowser )
		{
			ThumbnailBrowser = thumbnailBrowser;
		}

		/// <summary>
		/// Gets or sets the order of the items in a pass; null for index order.
		/// </summary>
		public IComparer<BetterThumbnailBrowserItem> ItemComparer { get; set; }

		/// <summary>
		/// Gets or sets whether a scroll or resize of the view restarts loading, so that the items are
		/// ordered again.
		/// </summary>
		public Boolean RestartOnScroll { get; set; }

		protected BetterThumbnailBrowser ThumbnailBrowser { get; private set; }

		/// <summary>
		/// Runs on the loading thread; what it returns goes to LoadSync.
		/// </summary>
		internal abstract Object LoadAsync( BetterThumbnailBrowserItem item, Size targetImageSize );

		/// <summary>
		/// Runs on the UI thread.
		/// </summary>
		internal abstract void LoadSync( BetterThumbnailBrowserItem item, Object result );
	}

	/// <summary>
	/// Loads an image for each item; by default from the file of an item that Path made.
	/// </summary>
	public class ImageLoadingProvider : LoadingProvider
	{
		public ImageLoadingProvider( BetterThumbnailBrowser thumbnailBrowser ) : base( thumbnailBrowser )
		{
		}

		/// <summary>
		/// Reads the item's image file and gives it scaled to fit targetImageSize, with its full size.
		/// </summary>
		protected virtual void LoadItemAsync( BetterThumbnailBrowserItem item, Size targetImageSize, out Image image, out Size maximumImageSize, out ILoadingProviderData data )
		{
			using( Image fileImage = Image.FromFile( item.FilePath ) )
			{
				Single scale = Math.Min( (Single) targetImageSize.Width / fileImage.Width, (Single) targetImageSize.Height / fileImage.Height );
				image = new Bitmap( fileImage, Math.Max( 1, (Int32) (fileImage.Width * scale) ), Math.Max( 1, (Int32) (fileImage.Height * scale) ) );
				maximumImageSize = fileImage.Size;
			}

			data = null;
		}

		protected virtual void LoadItemSync( BetterThumbnailBrowserItem item, Image image, Size maximumImageSize, ILoadingProviderData data )
		{
			item.Image = image;
		}

		internal override Object LoadAsync( BetterThumbnailBrowserItem item, Size targetImageSize )
		{
			Image image;
			Size maximumImageSize;
			ILoadingProviderData data;
			LoadItemAsync( item, targetImageSize, out image, out maximumImageSize, out data );
			return Tuple.Create( image, maximumImageSize, data );
		}

		internal override void LoadSync( BetterThumbnailBrowserItem item, Object result )
		{
			Tuple<Image, Size, ILoadingProviderData> loaded = (Tuple<Image, Size, ILoadingProviderData>) result;
			LoadItemSync( item, loaded.Item1, loaded.Item2, loaded.Item3 );
		}
	}

	/// <summary>
	/// Loads whatever its subclass makes of an item, handed on as ILoadingProviderData.
	/// </summary>
	public abstract class CustomLoadingProvider : LoadingProvider
	{
		protected CustomLoadingProvider( BetterThumbnailBrowser thumbnailBrowser ) : base( thumbnailBrowser )
		{
		}

		protected abstract void LoadItemAsync( BetterThumbnailBrowserItem item, Size targetImageSize, out ILoadingProviderData data );

		protected abstract void LoadItemSync( BetterThumbnailBrowserItem item, ILoadingProviderData data );

		internal override Object LoadAsync( BetterThumbnailBrowserItem item, Size targetImageSize )
		{
			ILoadingProviderData data;
			LoadItemAsync( item, targetImageSize, out data );
			return data;
		}

		internal override void LoadSync( BetterThumbnailBrowserItem item, Object result )
		{
			LoadItemSync( item, (ILoadingProviderData) result );
		}
	}

	/// <summary>
	/// What a provider's background step hands on to its UI step.
	/// </summary>
	public interface ILoadingProviderData
	{
	}

	public enum LoadingRestartOptions
	{
		/// <summary>
		/// Load every item again.
		/// </summary>
		None,

		/// <summary>
		/// Keep what is loaded and go on with the rest.
		/// </summary>
		SkipItemsLoaded
	}

	/// <summary>
	/// Data of LoadingFinished: the exception that ended loading and its item's index, or null and -1.
	/// </summary>
	public sealed class LoadingFinishedEventArgs : EventArgs
	{
		public LoadingFinishedEventArgs( Exception exception, Int32 itemIndex )
		{
			Exception = exception;
			ItemIndex = itemIndex;
		}

		public Exception Exception { get; private set; }

		public Int32 ItemIndex { get; private set; }
	}
}
