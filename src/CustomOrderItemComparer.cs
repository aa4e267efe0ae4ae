/*
 * Orders items for loading: items currently visible come first, and within each group items follow
 * their CustomOrder rank.
 */
using System;
using System.Collections.Generic;

namespace ComponentOwl.BetterThumbnailBrowser.Samples.CSharp
{
	sealed class CustomOrderItemComparer : IComparer<BetterThumbnailBrowserItem>
	{
		private readonly BetterThumbnailBrowser thumbnailBrowser;


		public CustomOrderItemComparer( BetterThumbnailBrowser thumbnailBrowser )
		{
			this.thumbnailBrowser = thumbnailBrowser;
		}

		Int32 IComparer<BetterThumbnailBrowserItem>.Compare( BetterThumbnailBrowserItem itemA, BetterThumbnailBrowserItem itemB )
		{
			var visibleItems = thumbnailBrowser.VisibleItems;
			Int32[] visibleIndices = new Int32[visibleItems.Count];
			for( Int32 i = 0; i < visibleItems.Count; ++i )
			{
				visibleIndices[i] = visibleItems[i].Index;
			}
			// BinarySearch needs a sorted array, so the visible indices are rebuilt and sorted on
			// every comparison.
			Array.Sort( visibleIndices );

			Int32 visibleGroupA = Array.BinarySearch( visibleIndices, itemA.Index ) >= 0 ? 0 : 1;
			Int32 visibleGroupB = Array.BinarySearch( visibleIndices, itemB.Index ) >= 0 ? 0 : 1;
			// Example: if item 5 is visible and item 20 is not, groups 0 and 1 give -1, so item 5
			// sorts first whatever the two ranks are.
			Int32 visibleGroupResult = visibleGroupA.CompareTo( visibleGroupB );

			if( visibleGroupResult != 0 )
			{
				return visibleGroupResult;
			}

			// Switch to custom order after visible items are loaded.
			Int32 customOrderA = ((CustomOrderItem) itemA).CustomOrder;
			// Every item must be a CustomOrderItem, otherwise these casts throw
			// InvalidCastException.
			Int32 customOrderB = ((CustomOrderItem) itemB).CustomOrder;
			return customOrderA.CompareTo( customOrderB );
		}
	}
}
