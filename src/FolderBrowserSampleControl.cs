/*
 * Starts as an empty browser showing a centred folder icon and a hand cursor. The first click
 * opens a folder dialog, and choosing a folder removes the icon and assigns the folder to the
 * browser's Path. Once items exist, further clicks do nothing. Loading is stopped when the sample
 * is hidden.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ComponentOwl.Samples;

namespace ComponentOwl.BetterThumbnailBrowser.Samples.CSharp
{
	[SampleControl( "Folder Browser", "Use Cases", "How to load images from a specified folder." )]
	[ToolboxItem( false )]
	sealed class FolderBrowserSampleControl : SampleControl
	{
		private const String PathIconFolder = "ComponentOwl.BetterThumbnailBrowser.Samples.CSharp.Samples.FolderBrowserSample.Resources.icon-folder.png";


		public FolderBrowserSampleControl()
		{
			BetterThumbnailBrowser thumbnailBrowser = new BetterThumbnailBrowser();
			thumbnailBrowser.BackgroundImage = Image.FromStream( Assembly.GetExecutingAssembly().GetManifestResourceStream( PathIconFolder ) );
			thumbnailBrowser.BackgroundImageAlignment = ContentAlignment.MiddleCenter;
			thumbnailBrowser.BackgroundImageLayout = ImageLayout.None;
			thumbnailBrowser.Cursor = Cursors.Hand;
			thumbnailBrowser.Click += ThumbnailBrowserClick;

			SetControls( thumbnailBrowser );
		}

		public override void OnHidden()
		{
			base.OnHidden();
			((BetterThumbnailBrowser) Component).StopLoading();
		}

		private void ThumbnailBrowserClick( Object sender, EventArgs e )
		{
			BetterThumbnailBrowser thumbnailBrowser = (BetterThumbnailBrowser) sender;

			if( thumbnailBrowser.Items.Count != 0 )
			{
				return;
			}

			FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
			// The dialog opens at the user's Pictures folder.
			folderBrowser.SelectedPath = Environment.GetFolderPath( Environment.SpecialFolder.MyPictures );

			if( folderBrowser.ShowDialog() == DialogResult.OK )
			{
				thumbnailBrowser.BackgroundImage = null;
				thumbnailBrowser.Cursor = Cursors.Default;

				// The whole form shows a wait cursor while Path is assigned, and the finally block
				// restores it even if the assignment throws.
				Form form = FindForm();
				form.Cursor = Cursors.WaitCursor;
				try
				{
					thumbnailBrowser.Path = folderBrowser.SelectedPath;
				}
				finally
				{
					form.Cursor = Cursors.Default;
				}
			}

			folderBrowser.Dispose();
		}
	}
}
