/*
 * Shows six items loaded by ExceptionHandlingLoadingProvider and recovers from the exception it
 * throws on item 3. The LoadingFinished handler reports the failure in a message box, marks the
 * item with a warning icon and the skip flag, then restarts loading so the remaining items
 * continue. Loading starts when the sample is displayed and stops when it is hidden.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ComponentOwl.Samples;

namespace ComponentOwl.BetterThumbnailBrowser.Samples.CSharp
{
	[SampleControl( "Exception Handling", "Main Features", "How to handle exceptions occuring on the background loading thread." )]
	[ToolboxItem( false )]
	sealed class ExceptionHandlingSampleControl : SampleControl
	{
		private const Int32 ItemCount = 6;

		private const String PathIconWarning = "ComponentOwl.BetterThumbnailBrowser.Samples.CSharp.Samples.ExceptionHandlingSample.Resources.icon-warning.png";

		private readonly Image imageWarning;


		public ExceptionHandlingSampleControl()
		{
			this.imageWarning = Image.FromStream( Assembly.GetExecutingAssembly().GetManifestResourceStream( PathIconWarning ) );

			BetterThumbnailBrowser thumbnailBrowser = new BetterThumbnailBrowser();

			thumbnailBrowser.BeginUpdate();
			{
				for( Int32 i = 0; i < ItemCount; ++i )
				{
					thumbnailBrowser.Items.Add( new BetterThumbnailBrowserItem( String.Format( "{0}: loading", i ) ) );
				}

				thumbnailBrowser.LoadingProviders = new[] { new ExceptionHandlingLoadingProvider( thumbnailBrowser ) };
				thumbnailBrowser.ThumbnailImageBorderType = ImageBorderType.None;
			}
			thumbnailBrowser.EndUpdate();

			thumbnailBrowser.LoadingFinished += ThumbnailBrowserLoadingFinished;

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

		/// <summary>
		/// Runs on every LoadingFinished event; only a non-null Exception triggers the recovery
		/// steps.
		/// </summary>
		private void ThumbnailBrowserLoadingFinished( Object sender, LoadingFinishedEventArgs eventArgs )
		{
			if( eventArgs.Exception != null )
			{
				// The message box is modal, so the item update and restart happen only after the
				// user clicks OK.
				MessageBox.Show( String.Format( "Thumbnail loading ended with exception on item {0}.{1}Click OK to skip the item.", eventArgs.ItemIndex, Environment.NewLine ), "Loading Finished", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );

				BetterThumbnailBrowser thumbnailBrowser = (BetterThumbnailBrowser) sender;
				BetterThumbnailBrowserItem item = (BetterThumbnailBrowserItem) thumbnailBrowser.Items[eventArgs.ItemIndex];
				item.Image = this.imageWarning;
				// The item is flagged with Skip before the restart, matching the message box's
				// promise to skip it.
				item.Skip = true;
				item.Text = "error";

				// Restarts with SkipItemsLoaded so loading resumes for the remaining items.
				thumbnailBrowser.RestartLoading( LoadingRestartOptions.SkipItemsLoaded );
			}
		}
	}
}
