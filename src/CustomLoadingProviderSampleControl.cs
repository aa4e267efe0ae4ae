/*
 * Shows 22 placeholder items in Details view and attaches MyCustomLoadingProvider, which replaces
 * each placeholder's text, image and font once the item is loaded. Loading runs only while the
 * sample is displayed: OnDisplayed starts it and OnHidden stops it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentOwl.Samples;

namespace ComponentOwl.BetterThumbnailBrowser.Samples.CSharp
{
	[ToolboxItem( false )]
	[SampleControl( "Custom Loading Provider", "Main Features", "How to provide custom item loading code." )]
	sealed class CustomLoadingProviderSampleControl : SampleControl
	{
		private const Int32 ItemCount = 22;


		public CustomLoadingProviderSampleControl()
		{
			BetterThumbnailBrowser thumbnailBrowser = new BetterThumbnailBrowser();

			thumbnailBrowser.BeginUpdate();
			{
				// One italic font is shared by all placeholders. MyCustomLoadingProvider clears it
				// on each item when that item finishes loading.
				Font font = new Font( DefaultFont, FontStyle.Italic );

				for( Int32 i = 0; i < ItemCount; ++i )
				{
					thumbnailBrowser.Items.Add( new BetterThumbnailBrowserItem( "loading..." ) { Font = font } );
				}

				thumbnailBrowser.View = BetterListViewView.Details;
			}
			thumbnailBrowser.EndUpdate();

			LoadingProvider loadingProvider = new MyCustomLoadingProvider( thumbnailBrowser );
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
