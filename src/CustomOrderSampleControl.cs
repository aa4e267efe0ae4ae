/*
 * Fills a Details view with 100 "Loading..." items, each given a distinct random rank from 0 to
 * 99. It attaches CustomOrderImageLoadingProvider with CustomOrderItemComparer, so loading follows
 * visibility first and rank second. Ranks come from a seeded shuffle, so the order repeats on
 * every run. Loading runs while the sample is displayed and stops when it is hidden.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ComponentOwl.Samples;

namespace ComponentOwl.BetterThumbnailBrowser.Samples.CSharp
{
	[SampleControl( "Custom Loading Order", "Main Features", "Loading thumbnails in customized order based on custom item comparer.", "When you scroll or resize the view, currently visible thumbnails are loaded first preserving random loading order." )]
	[ToolboxItem( false )]
	sealed class CustomOrderSampleControl : SampleControl
	{
		private const Int32 ItemCount = 100;

		private const Int32 Seed = 10;


		public CustomOrderSampleControl()
		{
			// Random order in which items will be replaced (see CustomOrderItem.CustomOrder).
			List<Int32> orderList = new List<Int32>( ItemCount );
			Stack<Int32> orderStack = new Stack<Int32>( ItemCount );
			Random random = new Random( Seed );

			for( Int32 i = 0; i < ItemCount; ++i )
			{
				orderList.Add( i );
			}

			for( Int32 i = 0; i < ItemCount; ++i )
			{
				// Draws one of the remaining values and removes it, so each of 0 to 99 is pushed
				// exactly once as the list shrinks from 100 entries to 0.
				Int32 index = random.Next( orderList.Count );
				orderStack.Push( orderList[index] );
				orderList.RemoveAt( index );
			}


			BetterThumbnailBrowser thumbnailBrowser = new BetterThumbnailBrowser();

			thumbnailBrowser.BeginUpdate();
			{
				for( Int32 i = 0; i < ItemCount; ++i )
				{
					// Pop hands out the shuffled ranks; the stack holds exactly ItemCount values,
					// one per item.
					CustomOrderItem item = new CustomOrderItem { CustomOrder = orderStack.Pop(), Text = "Loading..." };
					thumbnailBrowser.Items.Add( item );
				}

				thumbnailBrowser.View = BetterListViewView.Details;
			}
			thumbnailBrowser.EndUpdate();

			LoadingProvider loadingProvider = new CustomOrderImageLoadingProvider( thumbnailBrowser );
			// The comparer keeps the browser so it can read VisibleItems during each comparison.
			loadingProvider.ItemComparer = new CustomOrderItemComparer( thumbnailBrowser );
			thumbnailBrowser.LoadingProviders = new[] { loadingProvider };

			SetControls( thumbnailBrowser );
		}

		public override void OnDisplayed()
		{
			base.OnDisplayed();
			((BetterThumbnailBrowser) Component).StartLoading();
		}

		public override void OnHidden()
		{
			base.OnHidden();
			((BetterThumbnailBrowser) Component).StopLoading();
		}
	}
}
