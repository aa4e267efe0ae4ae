/*
 * Replaces placeholder items. The background step waits 300 ms and builds a data object holding
 * the text "index: loaded". The UI-thread step receives that object and applies its text, a sphere
 * icon and the default font.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Threading;

namespace ComponentOwl.BetterThumbnailBrowser.Samples.CSharp
{
	sealed class MyCustomLoadingProvider : CustomLoadingProvider
	{
		private const Int32 LoadingDelay = 300; // ms

		private const String PathIconSphere = "ComponentOwl.BetterThumbnailBrowser.Samples.CSharp.Samples.CustomLoadingProviderSample.Resources.icon-sphere.png";

		private readonly Image imageSphere;


		public MyCustomLoadingProvider( BetterThumbnailBrowser thumbnailBrowser ) : base( thumbnailBrowser )
		{
			this.imageSphere = Image.FromStream( Assembly.GetExecutingAssembly().GetManifestResourceStream( PathIconSphere ) );
		}

		protected override void LoadItemAsync( BetterThumbnailBrowserItem item, Size targetImageSize, out ILoadingProviderData data )
		{
			Thread.Sleep( LoadingDelay );

			// Index is read under the item's lock because this runs on the loading thread.
			lock( item.SyncRoot )
			{
				MyCustomLoadingProviderData d = new MyCustomLoadingProviderData();
				d.ItemText = String.Format( "{0}: loaded", item.Index );
				data = d;
			}
		}

		protected override void LoadItemSync( BetterThumbnailBrowserItem item, ILoadingProviderData data )
		{
			// Setting the font to null clears the shared italic placeholder font.
			item.Font = null;
			item.Image = this.imageSphere;
			// The cast expects the data object built by LoadItemAsync above.
			item.Text = ((MyCustomLoadingProviderData) data).ItemText;
		}


		/// <summary>
		/// Carries the finished item text from the background step to the UI-thread step.
		/// </summary>
		sealed class MyCustomLoadingProviderData : ILoadingProviderData
		{
			public String ItemText { get; set; }
		}
	}
}
