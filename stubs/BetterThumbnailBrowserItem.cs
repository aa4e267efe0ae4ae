// Stand-in for the thumbnail browser control library, which can't be had: its items, written
// from the samples' calls.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ComponentOwl.BetterThumbnailBrowser
{
	/// <summary>
	/// One item of the browser: its text, image and the keys its columns sort by.
	/// </summary>
	public class BetterThumbnailBrowserItem
	{
		private readonly Object syncRoot = new Object();

		private readonly List<BetterListViewSubItem> subItems = new List<BetterListViewSubItem> { new BetterListViewSubItem() };

		private String text;

		private Image image;

		private Font font;

		private Boolean isBold;

		/// <summary>
		/// The browser that holds the item, or null.
		/// </summary>
		internal BetterThumbnailBrowser Owner { get; set; }

		/// <summary>
		/// Position in the owner's items, -1 outside a browser.
		/// </summary>
		internal Int32 Position { get; set; } = -1;

		/// <summary>
		/// Number of loading passes the item has had.
		/// </summary>
		internal Int32 LoadedPasses { get; set; }

		/// <summary>
		/// Image file that the default loading provider reads, for items made by Path.
		/// </summary>
		internal String FilePath { get; set; }


		public BetterThumbnailBrowserItem() : this( String.Empty )
		{
		}

		public BetterThumbnailBrowserItem( String text )
		{
			this.text = text;
		}

		public String Text
		{
			get
			{
				return this.text;
			}
			set
			{
				this.text = value;
				OnChanged();
			}
		}

		public Image Image
		{
			get
			{
				return this.image;
			}
			set
			{
				this.image = value;
				OnChanged();
			}
		}

		/// <summary>
		/// Font of the text; null for the browser's font.
		/// </summary>
		public Font Font
		{
			get
			{
				return this.font;
			}
			set
			{
				this.font = value;
				OnChanged();
			}
		}

		public Boolean IsBold
		{
			get
			{
				return this.isBold;
			}
			set
			{
				this.isBold = value;
				OnChanged();
			}
		}

		public Object Tag { get; set; }

		/// <summary>
		/// Gets or sets whether loading passes over the item.
		/// </summary>
		public Boolean Skip { get; set; }

		/// <summary>
		/// Lock for reading the item on the loading thread.
		/// </summary>
		public Object SyncRoot
		{
			get
			{
				return this.syncRoot;
			}
		}

		public Int32 Index
		{
			get
			{
				return this.Position;
			}
		}

		/// <summary>
		/// Sub-items, one per column; the first one is the item's own.
		/// </summary>
		public List<BetterListViewSubItem> SubItems
		{
			get
			{
				return this.subItems;
			}
		}

		private void OnChanged()
		{
			if( this.Owner != null )
			{
				this.Owner.OnItemChanged();
			}
		}
	}

	/// <summary>
	/// A column's part of an item.
	/// </summary>
	public class BetterListViewSubItem
	{
		/// <summary>
		/// Gets or sets the value that the column sorts by.
		/// </summary>
		public Object Key { get; set; }
	}

	/// <summary>
	/// The items of a browser, in order.
	/// </summary>
	public sealed class BetterThumbnailBrowserItemCollection
	{
		private readonly BetterThumbnailBrowser owner;

		internal readonly List<BetterThumbnailBrowserItem> List = new List<BetterThumbnailBrowserItem>();


		internal BetterThumbnailBrowserItemCollection( BetterThumbnailBrowser owner )
		{
			this.owner = owner;
		}

		public Int32 Count
		{
			get
			{
				return this.List.Count;
			}
		}

		public BetterThumbnailBrowserItem this[Int32 index]
		{
			get
			{
				return this.List[index];
			}
		}

		public void Add( BetterThumbnailBrowserItem item )
		{
			item.Owner = this.owner;
			item.Position = this.List.Count;
			this.List.Add( item );
			this.owner.RefreshLayout();
		}

		internal void Clear()
		{
			foreach( BetterThumbnailBrowserItem item in this.List )
			{
				item.Owner = null;
				item.Position = -1;
			}

			this.List.Clear();
		}

		/// <summary>
		/// Puts the items in a new order and renumbers them.
		/// </summary>
		internal void Sort( Comparison<BetterThumbnailBrowserItem> comparison )
		{
			this.List.Sort( comparison );

			for( Int32 i = 0; i < this.List.Count; ++i )
			{
				this.List[i].Position = i;
			}
		}
	}
}
