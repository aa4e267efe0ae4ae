// Stand-in for the thumbnail browser control library, which can't be had: a small working
// control written from the samples' calls, with only the members they use.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace ComponentOwl.BetterThumbnailBrowser
{
	/// <summary>
	/// Shows items as thumbnails or as detail rows, with column headers, sorting, zoom and
	/// loading on a background thread.
	/// </summary>
	public class BetterThumbnailBrowser : Control, ISupportInitialize
	{
		/// <summary>
		/// Space around an image frame and between a frame and its text.
		/// </summary>
		private const Int32 CellPadding = 4;

		private const Int32 DetailsImageSize = 16;

		private static readonly HashSet<String> ImageExtensions = new HashSet<String>( StringComparer.OrdinalIgnoreCase ) { ".bmp", ".gif", ".jpg", ".jpeg", ".png" };

		private readonly BetterThumbnailBrowserItemCollection items;

		private readonly BetterListViewColumnHeaderCollection columns = new BetterListViewColumnHeaderCollection();

		private readonly BetterListViewLayoutItems layoutItemsThumbnails = new BetterListViewLayoutItems();

		private readonly List<Size> thumbnailSizesMouseWheel = new List<Size> { new Size( 32, 32 ), new Size( 48, 48 ), new Size( 64, 64 ), new Size( 96, 96 ), new Size( 128, 128 ), new Size( 192, 192 ), new Size( 256, 256 ) };

		private readonly VScrollBar scrollBar = new VScrollBar();

		private readonly ToolTip toolTip = new ToolTip();

		private Int32 updateCount;

		private BetterListViewView view;

		private Size thumbnailSize = new Size( 128, 128 );

		private BetterListViewSortList sortList;

		private String path;

		private BetterThumbnailBrowserItem itemHovered;

		private Boolean isLoading;

		/// <summary>
		/// Changed by every start and stop of loading; a loading thread of an older value ends and
		/// its results are dropped.
		/// </summary>
		private volatile Int32 loadingGeneration;

		private Thread loadingThread;

		private Int32 lastRefresh;


		public BetterThumbnailBrowser()
		{
			this.items = new BetterThumbnailBrowserItemCollection( this );
			LoadingProviders = new LoadingProvider[] { new ImageLoadingProvider( this ) };
			ThumbnailTextLines = 1;
			RefreshDelay = 100;
			BackColor = SystemColors.Window;
			DoubleBuffered = true;
			ResizeRedraw = true;

			this.scrollBar.Dock = DockStyle.Right;
			this.scrollBar.Visible = false;
			this.scrollBar.ValueChanged += delegate { OnViewMoved(); };
			Controls.Add( this.scrollBar );
		}

		public event ThumbnailSizeChangedEventHandler ThumbnailSizeChanged;

		/// <summary>
		/// Raised after each item is drawn.
		/// </summary>
		public event EventHandler<BetterListViewDrawItemEventArgs> DrawItem;

		/// <summary>
		/// Raised on the UI thread when loading has ended: after the last pass, or at an exception of
		/// a background step.
		/// </summary>
		public event EventHandler<LoadingFinishedEventArgs> LoadingFinished;

		public BetterThumbnailBrowserItemCollection Items
		{
			get
			{
				return this.items;
			}
		}

		public BetterListViewColumnHeaderCollection Columns
		{
			get
			{
				return this.columns;
			}
		}

		/// <summary>
		/// Gets or sets whether the headers show in Thumbnails view too; Details view always shows them.
		/// </summary>
		public BetterListViewColumnHeaderDisplayMode ColumnsDisplayMode { get; set; }

		public BetterListViewView View
		{
			get
			{
				return this.view;
			}
			set
			{
				this.view = value;
				RefreshLayout();
			}
		}

		public BetterListViewLayoutItems LayoutItemsThumbnails
		{
			get
			{
				return this.layoutItemsThumbnails;
			}
		}

		public ImageBorderType ThumbnailImageBorderType
		{
			get
			{
				return this.layoutItemsThumbnails.ImageBorderType;
			}
			set
			{
				this.layoutItemsThumbnails.ImageBorderType = value;
			}
		}

		/// <summary>
		/// Gets or sets where BackgroundImage is painted when BackgroundImageLayout is None.
		/// </summary>
		public ContentAlignment BackgroundImageAlignment { get; set; }

		public Size ThumbnailSize
		{
			get
			{
				return this.thumbnailSize;
			}
			set
			{
				if( value == this.thumbnailSize )
				{
					return;
				}

				this.thumbnailSize = value;
				RefreshLayout();

				if( ThumbnailSizeChanged != null )
				{
					ThumbnailSizeChanged( this, new ThumbnailSizeChangedEventArgs() );
				}
			}
		}

		/// <summary>
		/// Gets the ascending thumbnail sizes that zooming steps through.
		/// </summary>
		public List<Size> ThumbnailSizesMouseWheel
		{
			get
			{
				return this.thumbnailSizesMouseWheel;
			}
		}

		/// <summary>
		/// Gets or sets the number of text lines under a thumbnail.
		/// </summary>
		public Int32 ThumbnailTextLines { get; set; }

		public Boolean ShowToolTips { get; set; }

		/// <summary>
		/// Gets or sets the columns that the items are sorted by; setting it sorts them.
		/// </summary>
		public BetterListViewSortList SortList
		{
			get
			{
				return this.sortList;
			}
			set
			{
				this.sortList = value;
				this.items.Sort( CompareItems );
				RefreshLayout();
			}
		}

		/// <summary>
		/// Gets the items whose cells lie at least partly in the view, in index order.
		/// </summary>
		public List<BetterThumbnailBrowserItem> VisibleItems
		{
			get
			{
				Rectangle bounds = ViewBounds;
				return this.items.List.FindAll( item => GetItemBounds( item.Index ).IntersectsWith( bounds ) );
			}
		}

		/// <summary>
		/// Gets or sets a folder; setting it makes an item of each image file in it and starts loading.
		/// </summary>
		public String Path
		{
			get
			{
				return this.path;
			}
			set
			{
				StopLoading();
				this.path = value;

				String[] files = Directory.GetFiles( value );
				Array.Sort( files, StringComparer.OrdinalIgnoreCase );

				BeginUpdate();
				this.items.Clear();
				this.scrollBar.Value = 0;
				foreach( String file in files )
				{
					if( ImageExtensions.Contains( System.IO.Path.GetExtension( file ) ) )
					{
						this.items.Add( new BetterThumbnailBrowserItem( System.IO.Path.GetFileName( file ) ) { FilePath = file } );
					}
				}
				EndUpdate();

				StartLoading();
			}
		}

		/// <summary>
		/// Gets or sets the providers, one loading pass each, in order.
		/// </summary>
		public LoadingProvider[] LoadingProviders { get; set; }

		/// <summary>
		/// Gets or sets how often (ms) the view is repainted at most while loading; 0 repaints after
		/// every item.
		/// </summary>
		public Int32 RefreshDelay { get; set; }

		private Int32 HeaderHeight
		{
			get
			{
				if( this.columns.Count == 0 || (this.view == BetterListViewView.Thumbnails && ColumnsDisplayMode != BetterListViewColumnHeaderDisplayMode.Top) )
				{
					return 0;
				}

				Int32 height = Font.Height;
				foreach( BetterListViewColumnHeader column in this.columns )
				{
					if( column.Image != null )
					{
						height = Math.Max( height, column.Image.Height );
					}
				}

				return height + 2 * CellPadding;
			}
		}

		/// <summary>
		/// Gets the area of the items: below the headers and left of the scroll bar.
		/// </summary>
		private Rectangle ViewBounds
		{
			get
			{
				Int32 headerHeight = HeaderHeight;
				return new Rectangle( 0, headerHeight, Math.Max( 1, ClientSize.Width - this.scrollBar.Width ), Math.Max( 1, ClientSize.Height - headerHeight ) );
			}
		}

		private Size CellSize
		{
			get
			{
				if( this.view == BetterListViewView.Details )
				{
					return new Size( ViewBounds.Width, Math.Max( DetailsImageSize, Font.Height ) + CellPadding );
				}

				return new Size( this.thumbnailSize.Width + 2 * CellPadding, this.thumbnailSize.Height + 3 * CellPadding + ThumbnailTextLines * Font.Height );
			}
		}

		private Int32 ItemsPerRow
		{
			get
			{
				return this.view == BetterListViewView.Details ? 1 : Math.Max( 1, ViewBounds.Width / CellSize.Width );
			}
		}

		private Int32 MaximumScroll
		{
			get
			{
				Int32 rows = (this.items.Count + ItemsPerRow - 1) / ItemsPerRow;
				return Math.Max( 0, rows * CellSize.Height - ViewBounds.Height );
			}
		}

		public void BeginInit()
		{
			BeginUpdate();
		}

		public void EndInit()
		{
			EndUpdate();
		}

		/// <summary>
		/// Holds back layout and painting until EndUpdate.
		/// </summary>
		public void BeginUpdate()
		{
			this.updateCount++;
		}

		public void EndUpdate()
		{
			this.updateCount--;
			RefreshLayout();
		}

		/// <summary>
		/// Sets the next larger size of ThumbnailSizesMouseWheel, if there is one.
		/// </summary>
		public void ZoomIn()
		{
			Size size = this.thumbnailSizesMouseWheel.Find( s => s.Width > this.thumbnailSize.Width );
			if( !size.IsEmpty )
			{
				ThumbnailSize = size;
			}
		}

		/// <summary>
		/// Sets the next smaller size of ThumbnailSizesMouseWheel, if there is one.
		/// </summary>
		public void ZoomOut()
		{
			Size size = this.thumbnailSizesMouseWheel.FindLast( s => s.Width < this.thumbnailSize.Width );
			if( !size.IsEmpty )
			{
				ThumbnailSize = size;
			}
		}

		/// <summary>
		/// Starts loading what is not loaded yet; does nothing while loading.
		/// </summary>
		public void StartLoading()
		{
			if( this.isLoading )
			{
				return;
			}

			this.isLoading = true;
			StartPass();
		}

		/// <summary>
		/// Stops loading; what a background step still brings is dropped.
		/// </summary>
		public void StopLoading()
		{
			this.isLoading = false;
			this.loadingGeneration++;
		}

		public void RestartLoading( LoadingRestartOptions options )
		{
			StopLoading();

			if( options == LoadingRestartOptions.None )
			{
				foreach( BetterThumbnailBrowserItem item in this.items.List )
				{
					item.LoadedPasses = 0;
				}
			}

			StartLoading();
		}

		/// <summary>
		/// Repaints after an item has changed, at most every RefreshDelay ms while loading.
		/// </summary>
		internal void OnItemChanged()
		{
			if( this.updateCount > 0 || (this.isLoading && Environment.TickCount - this.lastRefresh < RefreshDelay) )
			{
				return;
			}

			this.lastRefresh = Environment.TickCount;
			Invalidate();
		}

		/// <summary>
		/// Lays out and repaints, unless an update is under way.
		/// </summary>
		internal void RefreshLayout()
		{
			if( this.updateCount > 0 )
			{
				return;
			}

			Int32 maximumScroll = MaximumScroll;
			this.scrollBar.Visible = maximumScroll > 0;
			this.scrollBar.Maximum = maximumScroll + ViewBounds.Height - 1;
			this.scrollBar.LargeChange = ViewBounds.Height;
			this.scrollBar.SmallChange = CellSize.Height;
			this.scrollBar.Value = Math.Min( this.scrollBar.Value, maximumScroll );
			Invalidate();
		}

		protected override void OnResize( EventArgs e )
		{
			base.OnResize( e );
			RefreshLayout();
			OnViewMoved();
		}

		protected override void OnMouseDown( MouseEventArgs e )
		{
			base.OnMouseDown( e );
			Focus();
		}

		/// <summary>
		/// A click on a header sorts by its column: first in the direction of its SortMethod, then
		/// the other way at each click.
		/// </summary>
		protected override void OnMouseClick( MouseEventArgs e )
		{
			base.OnMouseClick( e );

			if( e.Y >= HeaderHeight )
			{
				return;
			}

			Int32 right = 0;
			for( Int32 index = 0; index < this.columns.Count; ++index )
			{
				right += this.columns[index].Width;
				if( e.X < right )
				{
					Boolean ascending = this.columns[index].SortMethod != BetterListViewSortMethod.Descending;
					if( this.sortList != null && this.sortList.Count == 1 && this.sortList[0].ColumnIndex == index )
					{
						ascending = !this.sortList[0].OrderAscending;
					}

					SortList = new BetterListViewSortList( new[] { new BetterListViewSortInfo( index, ascending ) } );
					return;
				}
			}
		}

		/// <summary>
		/// Ctrl and the wheel zoom; the wheel alone scrolls.
		/// </summary>
		protected override void OnMouseWheel( MouseEventArgs e )
		{
			base.OnMouseWheel( e );

			if( (ModifierKeys & Keys.Control) != 0 )
			{
				if( e.Delta > 0 )
				{
					ZoomIn();
				}
				else
				{
					ZoomOut();
				}
			}
			else
			{
				this.scrollBar.Value = Math.Max( 0, Math.Min( MaximumScroll, this.scrollBar.Value - e.Delta / SystemInformation.MouseWheelScrollDelta * this.scrollBar.SmallChange ) );
			}
		}

		protected override void OnMouseMove( MouseEventArgs e )
		{
			base.OnMouseMove( e );

			if( !ShowToolTips )
			{
				return;
			}

			Rectangle bounds = ViewBounds;
			BetterThumbnailBrowserItem item = bounds.Contains( e.Location ) ? this.items.List.Find( i => GetItemBounds( i.Index ).Contains( e.Location ) ) : null;
			if( item == this.itemHovered )
			{
				return;
			}

			this.itemHovered = item;
			if( item != null )
			{
				this.toolTip.Show( item.Text, this, e.X, e.Y + Cursor.Size.Height );
			}
			else
			{
				this.toolTip.Hide( this );
			}
		}

		protected override void OnMouseLeave( EventArgs e )
		{
			base.OnMouseLeave( e );
			this.itemHovered = null;
			this.toolTip.Hide( this );
		}

		/// <summary>
		/// With BackgroundImageLayout None, paints BackgroundImage at BackgroundImageAlignment.
		/// </summary>
		protected override void OnPaintBackground( PaintEventArgs e )
		{
			if( BackgroundImage == null || BackgroundImageLayout != ImageLayout.None )
			{
				base.OnPaintBackground( e );
				return;
			}

			e.Graphics.Clear( BackColor );

			// ContentAlignment has a bit per place: 0x111 are the left ones, 0x222 the centred ones,
			// 0x444 the right ones, then a nibble per row from top to bottom.
			Int32 alignment = (Int32) BackgroundImageAlignment;
			Rectangle bounds = ViewBounds;
			Size size = BackgroundImage.Size;
			Int32 x = (alignment & 0x222) != 0 ? (bounds.Width - size.Width) / 2 : (alignment & 0x444) != 0 ? bounds.Width - size.Width : 0;
			Int32 y = alignment >= 0x100 ? bounds.Bottom - size.Height : alignment >= 0x10 ? bounds.Top + (bounds.Height - size.Height) / 2 : bounds.Top;
			e.Graphics.DrawImage( BackgroundImage, x, y, size.Width, size.Height );
		}

		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint( e );

			Rectangle bounds = ViewBounds;
			e.Graphics.SetClip( bounds );
			foreach( BetterThumbnailBrowserItem item in this.items.List )
			{
				Rectangle itemBounds = GetItemBounds( item.Index );
				if( itemBounds.IntersectsWith( bounds ) )
				{
					PaintItem( e.Graphics, item, itemBounds );
				}
			}
			e.Graphics.ResetClip();

			Int32 left = 0;
			Int32 headerHeight = HeaderHeight;
			for( Int32 index = 0; headerHeight > 0 && index < this.columns.Count; ++index )
			{
				PaintColumnHeader( e.Graphics, this.columns[index], new Rectangle( left, 0, this.columns[index].Width, headerHeight ) );
				left += this.columns[index].Width;
			}
		}

		private void PaintItem( Graphics graphics, BetterThumbnailBrowserItem item, Rectangle itemBounds )
		{
			Boolean details = this.view == BetterListViewView.Details;
			Rectangle frame = details
				? new Rectangle( itemBounds.Left + CellPadding, itemBounds.Top + CellPadding / 2, DetailsImageSize, DetailsImageSize )
				: new Rectangle( itemBounds.Left + CellPadding, itemBounds.Top + CellPadding, this.thumbnailSize.Width, this.thumbnailSize.Height );

			if( item.Image != null )
			{
				// The image is scaled into the frame keeping its aspect, and centred in it.
				Single scale = Math.Min( (Single) frame.Width / item.Image.Width, (Single) frame.Height / item.Image.Height );
				Size size = new Size( (Int32) (item.Image.Width * scale), (Int32) (item.Image.Height * scale) );
				graphics.DrawImage( item.Image, frame.Left + (frame.Width - size.Width) / 2, frame.Top + (frame.Height - size.Height) / 2, size.Width, size.Height );
			}

			if( !details && this.layoutItemsThumbnails.ImageBorderType != ImageBorderType.None )
			{
				graphics.DrawRectangle( SystemPens.ControlDark, frame );
			}

			using( Font font = new Font( item.Font ?? Font, item.IsBold ? FontStyle.Bold : (item.Font ?? Font).Style ) )
			{
				if( details )
				{
					TextRenderer.DrawText( graphics, item.Text, font, new Rectangle( frame.Right + CellPadding, itemBounds.Top, itemBounds.Width - frame.Right, itemBounds.Height ), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis );
				}
				else
				{
					Rectangle textBounds = new Rectangle( itemBounds.Left, frame.Bottom + CellPadding, itemBounds.Width, ThumbnailTextLines * font.Height );
					TextRenderer.DrawText( graphics, item.Text, font, textBounds, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak );
				}
			}

			if( DrawItem != null )
			{
				DrawItem( this, new BetterListViewDrawItemEventArgs( graphics, item, new BetterListViewItemBounds( new BetterListViewSubItemBounds( frame ) ) ) );
			}
		}

		/// <summary>
		/// Paints a header: its image and text side by side, centred for a centred image.
		/// </summary>
		private void PaintColumnHeader( Graphics graphics, BetterListViewColumnHeader column, Rectangle bounds )
		{
			graphics.FillRectangle( SystemBrushes.Control, bounds );
			graphics.DrawRectangle( SystemPens.ControlDark, bounds.Left, bounds.Top, bounds.Width - 1, bounds.Height - 1 );

			Size textSize = TextRenderer.MeasureText( column.Text, Font );
			Int32 imageWidth = column.Image != null ? column.Image.Width + CellPadding : 0;
			Int32 left = column.AlignHorizontalImage == BetterListViewImageAlignmentHorizontal.Center ? bounds.Left + (bounds.Width - imageWidth - textSize.Width) / 2 : bounds.Left + CellPadding;

			if( column.Image != null )
			{
				graphics.DrawImage( column.Image, left, bounds.Top + (bounds.Height - column.Image.Height) / 2, column.Image.Width, column.Image.Height );
			}

			TextRenderer.DrawText( graphics, column.Text, Font, new Point( left + imageWidth, bounds.Top + (bounds.Height - textSize.Height) / 2 ), ForeColor );
		}

		/// <summary>
		/// Gets the cell of the item at index, in client coordinates at the current scroll position.
		/// </summary>
		private Rectangle GetItemBounds( Int32 index )
		{
			Size cellSize = CellSize;
			Int32 itemsPerRow = ItemsPerRow;
			return new Rectangle( index % itemsPerRow * cellSize.Width, ViewBounds.Top + index / itemsPerRow * cellSize.Height - this.scrollBar.Value, cellSize.Width, cellSize.Height );
		}

		/// <summary>
		/// Orders items by the keys of the SortList columns in turn, then by their index.
		/// </summary>
		private Int32 CompareItems( BetterThumbnailBrowserItem itemA, BetterThumbnailBrowserItem itemB )
		{
			foreach( BetterListViewSortInfo sortInfo in this.sortList )
			{
				Int32 column = sortInfo.ColumnIndex;
				Object keyA = column < itemA.SubItems.Count ? itemA.SubItems[column].Key : null;
				Object keyB = column < itemB.SubItems.Count ? itemB.SubItems[column].Key : null;
				Int32 result = System.Collections.Comparer.Default.Compare( keyA, keyB );

				if( result != 0 )
				{
					return sortInfo.OrderAscending ? result : -result;
				}
			}

			return itemA.Index.CompareTo( itemB.Index );
		}

		/// <summary>
		/// Repaints after a scroll or resize, and restarts loading for a provider that orders by what
		/// is visible.
		/// </summary>
		private void OnViewMoved()
		{
			Invalidate();

			if( this.isLoading && Array.Exists( LoadingProviders, provider => provider.RestartOnScroll ) )
			{
				RestartLoading( LoadingRestartOptions.SkipItemsLoaded );
			}
		}

		/// <summary>
		/// Starts the first pass that an item not skipped hasn't had, or ends loading when there is
		/// none.
		/// </summary>
		private void StartPass()
		{
			Int32 generation = ++this.loadingGeneration;

			for( Int32 pass = 0; pass < LoadingProviders.Length; ++pass )
			{
				Int32 passIndex = pass;
				List<BetterThumbnailBrowserItem> pending = this.items.List.FindAll( item => !item.Skip && item.LoadedPasses == passIndex );
				if( pending.Count == 0 )
				{
					continue;
				}

				LoadingProvider provider = LoadingProviders[pass];
				if( provider.ItemComparer != null )
				{
					pending.Sort( provider.ItemComparer );
				}

				// A new thread waits for the one before it, so that background steps never overlap.
				Thread previous = this.loadingThread;
				Size targetImageSize = this.thumbnailSize;
				this.loadingThread = new Thread( () => Load( previous, generation, passIndex, provider, pending, targetImageSize ) ) { IsBackground = true };
				this.loadingThread.Start();
				return;
			}

			this.isLoading = false;
			Invalidate();
			if( LoadingFinished != null )
			{
				LoadingFinished( this, new LoadingFinishedEventArgs( null, -1 ) );
			}
		}

		/// <summary>
		/// Runs on the loading thread: the background step of each pending item, handing its result to
		/// the UI thread, until loading stops or a step throws.
		/// </summary>
		private void Load( Thread previous, Int32 generation, Int32 pass, LoadingProvider provider, List<BetterThumbnailBrowserItem> pending, Size targetImageSize )
		{
			if( previous != null )
			{
				previous.Join();
			}

			foreach( BetterThumbnailBrowserItem item in pending )
			{
				if( generation != this.loadingGeneration )
				{
					return;
				}

				Object result;
				try
				{
					result = provider.LoadAsync( item, targetImageSize );
				}
				catch( Exception exception )
				{
					Post( generation, () =>
					{
						this.isLoading = false;
						if( LoadingFinished != null )
						{
							LoadingFinished( this, new LoadingFinishedEventArgs( exception, item.Index ) );
						}
					} );
					return;
				}

				Post( generation, () =>
				{
					provider.LoadSync( item, result );
					item.LoadedPasses = pass + 1;
				} );
			}

			Post( generation, StartPass );
		}

		/// <summary>
		/// Runs action on the UI thread unless loading has stopped or restarted since generation.
		/// </summary>
		private void Post( Int32 generation, Action action )
		{
			try
			{
				BeginInvoke( (MethodInvoker) delegate
				{
					if( generation == this.loadingGeneration )
					{
						action();
					}
				} );
			}
			catch( InvalidOperationException )
			{
				// The control is gone with its window: there is nothing left to load into.
			}
		}
	}
}
