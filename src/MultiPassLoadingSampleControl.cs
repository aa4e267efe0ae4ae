/*
 * Loads eight embedded images into item Tags and attaches four CustomQualityImageLoadingProvider
 * instances with qualities 3, 2, 1 and 0. This gives each thumbnail progressively finer previews,
 * ending with the full image. Loading runs while the sample is displayed and stops when it is
 * hidden.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ComponentOwl.Samples;

namespace ComponentOwl.BetterThumbnailBrowser.Samples.CSharp
{
	[ToolboxItem( false )]
	[SampleControl( "Multi-pass Loading", "Main Features", "How to load thumbnails when multiple sweeps are needed." )]
	sealed class MultiPassLoadingSampleControl : SampleControl
	{
		private const Int32 ImageCount = 8;

		/// <summary>
		/// Resource name pattern; {0} takes the values 1 to ImageCount.
		/// </summary>
		private const String PathImageBase = "ComponentOwl.BetterThumbnailBrowser.Samples.CSharp.Samples.MultiPassLoadingSample.Resources.image{0}.png";


		public MultiPassLoadingSampleControl()
		{
			BetterThumbnailBrowser thumbnailBrowser = new BetterThumbnailBrowser();

			thumbnailBrowser.BeginUpdate();
			{
				System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();

				for( Int32 i = 1; i <= ImageCount; ++i )
				{
					// The full image is kept in Tag, where CustomQualityImageLoadingProvider reads
					// it back.
					BetterThumbnailBrowserItem item = new BetterThumbnailBrowserItem { Tag = System.Drawing.Image.FromStream( executingAssembly.GetManifestResourceStream( String.Format( PathImageBase, i ) ) ), Text = String.Format( "item {0}", i ) };
					thumbnailBrowser.Items.Add( item );
				}

				// Ordered from coarsest to full quality. For a 256 px wide image, the passes draw
				// from 32, 64 and 128 px squares, then use the original.
				thumbnailBrowser.LoadingProviders = new[] { new CustomQualityImageLoadingProvider( thumbnailBrowser, 3 ),
															 new CustomQualityImageLoadingProvider( thumbnailBrowser, 2 ),
															 new CustomQualityImageLoadingProvider( thumbnailBrowser, 1 ),
															 new CustomQualityImageLoadingProvider( thumbnailBrowser, 0 ) };

				thumbnailBrowser.LayoutItemsThumbnails.ImageBorderType = ImageBorderType.None;
				thumbnailBrowser.RefreshDelay = 0;
			}
			thumbnailBrowser.EndUpdate();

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
