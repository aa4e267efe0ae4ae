// Stand-in for the thumbnail browser control library, which can't be had: its column headers
// and sorting, written from the samples' calls.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ComponentOwl.BetterThumbnailBrowser
{
	/// <summary>
	/// A column header: its caption, icon, width and how a click on it sorts.
	/// </summary>
	public class BetterListViewColumnHeader
	{
		public BetterListViewColumnHeader() : this( String.Empty, 100 )
		{
		}

		public BetterListViewColumnHeader( String text, Int32 width )
		{
			Text = text;
			Width = width;
		}

		public String Text { get; set; }

		public Int32 Width { get; set; }

		public Image Image { get; set; }

		public BetterListViewImageAlignmentHorizontal AlignHorizontalImage { get; set; }

		public BetterListViewColumnHeaderStyle Style { get; set; }

		/// <summary>
		/// Gets or sets the direction of the first click's sort: descending for Descending,
		/// ascending otherwise.
		/// </summary>
		public BetterListViewSortMethod SortMethod { get; set; }
	}

	public sealed class BetterListViewColumnHeaderCollection : List<BetterListViewColumnHeader>
	{
	}

	/// <summary>
	/// Columns to sort the items by, the first one first.
	/// </summary>
	public sealed class BetterListViewSortList : List<BetterListViewSortInfo>
	{
		public BetterListViewSortList( IEnumerable<BetterListViewSortInfo> sortInfos ) : base( sortInfos )
		{
		}
	}

	/// <summary>
	/// One column of a sort and its direction.
	/// </summary>
	public sealed class BetterListViewSortInfo
	{
		public BetterListViewSortInfo( Int32 columnIndex, Boolean orderAscending )
		{
			ColumnIndex = columnIndex;
			OrderAscending = orderAscending;
		}

		public Int32 ColumnIndex { get; private set; }

		public Boolean OrderAscending { get; private set; }
	}

	public enum BetterListViewImageAlignmentHorizontal
	{
		Left,
		Center
	}

	[Flags]
	public enum BetterListViewColumnHeaderStyle
	{
		Sortable = 1,
		Clickable = 2,
		TextImage = 4
	}

	public enum BetterListViewSortMethod
	{
		Ascending,
		Descending,
		Numeric
	}

	public enum BetterListViewColumnHeaderDisplayMode
	{
		/// <summary>
		/// Headers are shown in Details view only.
		/// </summary>
		Hidden,

		/// <summary>
		/// Headers are shown on top in every view.
		/// </summary>
		Top
	}

	public enum BetterListViewView
	{
		Thumbnails,
		Details
	}

	public enum ImageBorderType
	{
		Solid,
		None
	}
}
