/*
 * Loading provider that waits 500 ms per item on the background thread and throws for the item at
 * index 3. The other items get an OK icon and the text "processed" on the UI thread.
 * ExceptionHandlingSampleControl handles the failure in its LoadingFinished handler.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Threading;

namespace ComponentOwl.BetterThumbnailBrowser.Samples.CSharp
{
	sealed class ExceptionHandlingLoadingProvider : CustomLoadingProvider
	{
		private const Int32 LoadingDelay = 500; // ms

		private const String PathIconOk = "ComponentOwl.BetterThumbnailBrowser.Samples.CSharp.Samples.ExceptionHandlingSample.Resources.icon-ok.png";

		private readonly Image imageOk;


		public ExceptionHandlingLoadingProvider( BetterThumbnailBrowser thumbnailBrowser ) : base( thumbnailBrowser )
		{
			this.imageOk = Image.FromStream( Assembly.GetExecutingAssembly().GetManifestResourceStream( PathIconOk ) );
		}

		protected override void LoadItemAsync( BetterThumbnailBrowserItem item, Size targetImageSize, out ILoadingProviderData data )
		{
			Thread.Sleep( LoadingDelay );

			Int32 index;
			// The index is read under the item's lock because this runs on the loading thread.
			lock( item.SyncRoot )
			{
				index = item.Index;
			}
			if( index == 3 )
			{
				throw new Exception( "Something broke on background." );
			}

			data = null;
		}

		protected override void LoadItemSync( BetterThumbnailBrowserItem item, ILoadingProviderData data )
		{
			item.Image = this.imageOk;
			item.Text = "processed";
		}
	}
}
