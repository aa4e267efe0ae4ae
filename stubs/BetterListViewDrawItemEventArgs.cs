// Stand-in for the thumbnail browser control library, which can't be had: the data of its
// events and layout, written from the samples' calls.
using System;
using System.Drawing;

namespace ComponentOwl.BetterThumbnailBrowser
{
	public delegate void ThumbnailSizeChangedEventHandler( Object sender, ThumbnailSizeChangedEventArgs eventArgs );

	public sealed class ThumbnailSizeChangedEventArgs : EventArgs
	{
	}

	/// <summary>
	/// Data of DrawItem, raised after an item is drawn.
	/// </summary>
	public sealed class BetterListViewDrawItemEventArgs : EventArgs
	{
		public BetterListViewDrawItemEventArgs( Graphics graphics, BetterThumbnailBrowserItem item, BetterListViewItemBounds itemBounds )
		{
			Graphics = graphics;
			Item = item;
			ItemBounds = itemBounds;
		}

		public Graphics Graphics { get; private set; }

		public BetterThumbnailBrowserItem Item { get; private set; }

		public BetterListViewItemBounds ItemBounds { get; private set; }
	}

	public sealed class BetterListViewItemBounds
	{
		public BetterListViewItemBounds( params BetterListViewSubItemBounds[] subItemBounds )
		{
			SubItemBounds = subItemBounds;
		}

		public BetterListViewSubItemBounds[] SubItemBounds { get; private set; }
	}

	public sealed class BetterListViewSubItemBounds
	{
		public BetterListViewSubItemBounds( Rectangle boundsImageFrame )
		{
			BoundsImageFrame = boundsImageFrame;
		}

		/// <summary>
		/// Gets the frame that the item's image is drawn in.
		/// </summary>
		public Rectangle BoundsImageFrame { get; private set; }
	}

	/// <summary>
	/// Layout settings of the Thumbnails view.
	/// </summary>
	public sealed class BetterListViewLayoutItems
	{
		/// <summary>
		/// Gets or sets the border drawn around each image frame.
		/// </summary>
		public ImageBorderType ImageBorderType { get; set; }
	}
}
