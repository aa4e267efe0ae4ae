/*
 * Drives the samples program the way a user would, through the SamplesWindow helper: each test
 * opens the window, picks a sample by its tree node text, finds controls by type, calls their
 * protected handlers with Raise, and pumps messages until loading reaches the awaited state.
 * Answer handles each dialog a sample opens until it is disposed. Some tests set process-wide
 * environment variables (PATH, XDG_PICTURES_DIR) and temporary folders, and restore or delete them
 * only after the window is disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ComponentOwl.Samples;
using Xunit;

namespace ComponentOwl.BetterThumbnailBrowser.Samples.CSharp.Tests
{
	/// <summary>
	/// Runs each sample from the program's window as a user runs it.
	/// </summary>
	public sealed class SampleTests
	{
		/// <summary>
		/// The test expects the link click to run a program named xdg-open found through PATH, so a
		/// script of that name is put first on PATH; it records the address it was given, and the
		/// test compares that with the attribute's Url.
		/// </summary>
		[Fact]
		public void SamplesWindowListsShowsAndLinks()
		{
			SamplesFormAttribute form = typeof( MainForm ).GetCustomAttribute<SamplesFormAttribute>();
			String folder = Directory.CreateDirectory( Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString() ) ).FullName;
			String opener = Path.Combine( folder, "xdg-open" );
			// $0 is the script's own path, so the argument lands in a file beside the script,
			// named after it with ".opened" added.
			File.WriteAllText( opener, "#!/bin/sh\necho \"$1\" > \"$0.opened\"\n" );
			// WaitForExit makes sure the script is executable before the link is clicked.
			System.Diagnostics.Process.Start( "chmod", "+x " + opener ).WaitForExit();
			String path = Environment.GetEnvironmentVariable( "PATH" );
			// The folder goes in front, with the Unix separator, so this script is found before
			// any system one.
			Environment.SetEnvironmentVariable( "PATH", folder + ":" + path );

			using( SamplesWindow window = new SamplesWindow() )
			{
				Assert.Contains( form.Title, window.Form.Text );
				Assert.Contains( form.Language, window.Form.Text );
				// Single also asserts that the window has exactly one tree view.
				TreeView tree = SamplesWindow.Find<TreeView>( window.Form ).Single();
				// Each category is flattened to "Category: child, child", so the whole tree, with
				// its order, is checked in one comparison.
				Assert.Equal( new[] { "Introduction: Overview", "Main Features: Columns and Sorting, Custom Loading Order, Custom Loading Provider, Exception Handling, Multi-pass Loading", "Use Cases: Folder Browser" },
					tree.Nodes.Cast<TreeNode>().Select( category => category.Text + ": " + String.Join( ", ", category.Nodes.Cast<TreeNode>().Select( node => node.Text ) ) ) );
				// With nothing picked, the Overview sample is the one shown.
				Assert.IsType<OverviewSampleControl>( window.Shown );

				window.Pick( "Custom Loading Order" );
				SampleControlAttribute sample = typeof( CustomOrderSampleControl ).GetCustomAttribute<SampleControlAttribute>();
				// Title, description and remark may sit in different labels; each must match the
				// text of at least one label.
				List<String> texts = SamplesWindow.Find<Label>( window.Form ).Select( label => label.Text ).ToList();
				Assert.Contains( sample.Title, texts );
				Assert.Contains( sample.Description, texts );
				Assert.Contains( sample.Remark, texts );

				LinkLabel link = SamplesWindow.Find<LinkLabel>( window.Form ).Single();
				Assert.Equal( form.LinkText, link.Text );
				// Raise calls the protected OnLinkClicked as a real click would, so the sample's
				// handler runs.
				SamplesWindow.Raise( link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs( link.Links[0] ) );
				// A file that exists may still be empty while the script writes it, so the wait
				// also needs some text in it.
				SamplesWindow.PumpUntil( () => File.Exists( opener + ".opened" ) && File.ReadAllText( opener + ".opened" ).Length > 0, 10 );
				Assert.Equal( form.Url, File.ReadAllText( opener + ".opened" ).Trim() );
			}

			// PATH goes back to its old value so later tests find the real programs.
			Environment.SetEnvironmentVariable( "PATH", path );
			Directory.Delete( folder, true );
		}

		/// <summary>
		/// Opens the window without picking, so the browser is the Overview sample's.
		/// </summary>
		[Fact]
		public void OverviewLoadsSortsAndZooms()
		{
			using( SamplesWindow window = new SamplesWindow() )
			{
				BetterThumbnailBrowser browser = SamplesWindow.Find<BetterThumbnailBrowser>( window.Shown ).Single();
				List<OverviewSampleThumbnailBrowserItem> items = Enumerable.Range( 0, browser.Items.Count ).Select( i => (OverviewSampleThumbnailBrowserItem) browser.Items[i] ).ToList();
				// One item is expected for each embedded resource under the sample's images
				// folder.
				Assert.Equal( typeof( MainForm ).Assembly.GetManifestResourceNames().Count( name => name.Contains( ".OverviewSample.Resources.images." ) ), items.Count );
				// Loading runs in the background, so the checks below wait until every item has an
				// image.
				SamplesWindow.PumpUntil( () => items.All( item => item.Image != null ) );
				foreach( OverviewSampleThumbnailBrowserItem item in items )
				{
					// Once loaded, the item shows the very object held in ImageFull, not a copy.
					Assert.Same( item.ImageFull, item.Image );
					// The text has two lines: the title, equal to the first key, and the date from
					// the third key, formatted "G" in the invariant culture.
					String[] lines = item.Text.Split( new[] { Environment.NewLine }, StringSplitOptions.None );
					Assert.Equal( item.SubItems[0].Key, lines[0] );
					Assert.Equal( ( (DateTime) item.SubItems[2].Key ).ToString( "G", System.Globalization.CultureInfo.InvariantCulture ), lines[1] );
				}

				// Headers are 100 px wide: Title, Rating, Date.
				Func<Int32, IEnumerable<Object>> keys = column => Enumerable.Range( 0, browser.Items.Count ).Select( i => browser.Items[i].SubItems[column].Key );
				// With 100 px headers, x = 150 is in the second one, Rating (key 1); the first
				// click sorts it descending, the next one ascending.
				SamplesWindow.Raise( browser, "OnMouseClick", new MouseEventArgs( MouseButtons.Left, 1, 150, 5, 0 ) );
				Assert.Equal( keys( 1 ).OrderByDescending( key => key ), keys( 1 ) );
				SamplesWindow.Raise( browser, "OnMouseClick", new MouseEventArgs( MouseButtons.Left, 1, 150, 5, 0 ) );
				Assert.Equal( keys( 1 ).OrderBy( key => key ), keys( 1 ) );
				// x = 50 is Title, which sorts ascending on its first click, while x = 250, Date,
				// sorts descending on its first click.
				SamplesWindow.Raise( browser, "OnMouseClick", new MouseEventArgs( MouseButtons.Left, 1, 50, 5, 0 ) );
				Assert.Equal( keys( 0 ).OrderBy( key => key ), keys( 0 ) );
				SamplesWindow.Raise( browser, "OnMouseClick", new MouseEventArgs( MouseButtons.Left, 1, 250, 5, 0 ) );
				Assert.Equal( keys( 2 ).OrderByDescending( key => key ), keys( 2 ) );

				// Ordered by Left, the first button is zoom out and the second zoom in.
				List<Button> buttons = SamplesWindow.Find<Button>( window.Shown ).OrderBy( button => button.Left ).ToList();
				Button zoomOut = buttons[0];
				Button zoomIn = buttons[1];
				TrackBar slider = SamplesWindow.Find<TrackBar>( window.Shown ).Single();
				// At most ten clicks, stopping once the button disables itself at the largest
				// size.
				for( Int32 i = 0; i < 10 && zoomIn.Enabled; ++i )
				{
					zoomIn.PerformClick();
				}
				// The largest size is the last of ThumbnailSizesMouseWheel, and the slider follows
				// it to its maximum.
				Assert.Equal( browser.ThumbnailSizesMouseWheel.Last(), browser.ThumbnailSize );
				Assert.Equal( slider.Maximum, slider.Value );
				Assert.True( zoomOut.Enabled );
				for( Int32 i = 0; i < 10 && zoomOut.Enabled; ++i )
				{
					zoomOut.PerformClick();
				}
				Assert.Equal( browser.ThumbnailSizesMouseWheel.First(), browser.ThumbnailSize );
				Assert.Equal( slider.Minimum, slider.Value );
				Assert.False( zoomOut.Enabled );
				Assert.True( zoomIn.Enabled );

				// With the smallest thumbnails the bottom right corner shows the background image.
				using( Bitmap bitmap = new Bitmap( browser.Width, browser.Height ) )
				{
					// The pixel taken is 3 px in from the bottom right, left of the vertical
					// scroll bar, and is compared with the top-left pixel of the background image.
					browser.DrawToBitmap( bitmap, new Rectangle( Point.Empty, browser.Size ) );
					Color background = ((Bitmap) browser.BackgroundImage).GetPixel( 0, 0 );
					Assert.Equal( background.ToArgb(), bitmap.GetPixel( browser.ClientSize.Width - SystemInformation.VerticalScrollBarWidth - 3, browser.ClientSize.Height - 3 ).ToArgb() );
				}

				// A slider value of 100 sets a 100 × 100 size; zoom in then moves to the first
				// listed size wider than 100, and the slider takes that width.
				slider.Value = 100;
				Assert.Equal( new Size( 100, 100 ), browser.ThumbnailSize );
				zoomIn.PerformClick();
				Assert.Equal( browser.ThumbnailSizesMouseWheel.First( size => size.Width > 100 ), browser.ThumbnailSize );
				Assert.Equal( browser.ThumbnailSize.Width, slider.Value );
			}
		}

		/// <summary>
		/// The sample starts with 20 items sorted by shape ascending and, within a shape, by hue
		/// (key 2) descending.
		/// </summary>
		[Fact]
		public void ColumnsAndSortingDrawsAndSortsByHeaders()
		{
			using( SamplesWindow window = new SamplesWindow() )
			{
				BetterThumbnailBrowser browser = window.Pick( "Columns and Sorting" );
				List<BetterThumbnailBrowserItem> items = Enumerable.Range( 0, browser.Items.Count ).Select( i => browser.Items[i] ).ToList();
				Assert.Equal( 20, items.Count );
				// The first key, the shape, is an Int32 from 3 to 8.
				Assert.All( items, item => Assert.InRange( (Int32) item.SubItems[0].Key, 3, 8 ) );
				for( Int32 i = 1; i < items.Count; ++i )
				{
					Int32 shapes = ((Int32) items[i - 1].SubItems[0].Key).CompareTo( (Int32) items[i].SubItems[0].Key );
					// A pair is in order if its shape increases, or if the shape is equal and the
					// hue does not increase.
					Assert.True( shapes < 0 || (shapes == 0 && (Single) items[i - 1].SubItems[2].Key >= (Single) items[i].SubItems[2].Key ) );
				}

				Dictionary<BetterThumbnailBrowserItem, Rectangle> frames = new Dictionary<BetterThumbnailBrowserItem, Rectangle>();
				// The handler fills the dictionary while DrawToBitmap paints, recording each
				// item's image frame from its first sub-item.
				browser.DrawItem += ( sender, e ) => frames[e.Item] = e.ItemBounds.SubItemBounds[0].BoundsImageFrame;
				using( Bitmap bitmap = new Bitmap( browser.Width, browser.Height ) )
				{
					browser.DrawToBitmap( bitmap, new Rectangle( Point.Empty, browser.Size ) );
					Rectangle frame = frames[items[0]];
					// The middle of the first item's frame has the colour held in its Tag.
					Assert.Equal( ((Color) items[0].Tag).ToArgb(), bitmap.GetPixel( frame.Left + frame.Width / 2, frame.Top + frame.Height / 2 ).ToArgb() );
					// No image border: the frame's corner, outside the polygon, keeps the background.
					Assert.Equal( browser.BackColor.ToArgb(), bitmap.GetPixel( frame.Left, frame.Top ).ToArgb() );
				}

				// Headers are 128 px wide, on top: Shape, Brightness, Hue, Rotation.
				Func<IEnumerable<Single>> brightness = () => Enumerable.Range( 0, browser.Items.Count ).Select( i => (Single) browser.Items[i].SubItems[1].Key );
				// With 128 px headers, x = 128 + 64 = 192 is in the second one, Brightness; the
				// first click sorts ascending and the second descending.
				SamplesWindow.Raise( browser, "OnMouseClick", new MouseEventArgs( MouseButtons.Left, 1, 128 + 64, 5, 0 ) );
				Assert.Equal( brightness().OrderBy( key => key ), brightness() );
				SamplesWindow.Raise( browser, "OnMouseClick", new MouseEventArgs( MouseButtons.Left, 1, 128 + 64, 5, 0 ) );
				Assert.Equal( brightness().OrderByDescending( key => key ), brightness() );
			}
		}

		[Fact]
		public void CustomLoadingProviderLoadsStopsAndResumes()
		{
			using( SamplesWindow window = new SamplesWindow() )
			{
				// 22 items, all but the first in italic until they have loaded.
				BetterThumbnailBrowser browser = window.Pick( "Custom Loading Provider" );
				List<BetterThumbnailBrowserItem> items = Enumerable.Range( 0, browser.Items.Count ).Select( i => browser.Items[i] ).ToList();
				Assert.Equal( 22, items.Count );
				Assert.All( items.Skip( 1 ), item => Assert.True( item.Font.Italic ) );
				Func<Int32> loaded = () => items.Count( item => item.Text.EndsWith( ": loaded" ) );

				System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
				SamplesWindow.PumpUntil( () => loaded() >= 2 );
				// The first two items take between half a second and two seconds to load.
				Assert.InRange( stopwatch.ElapsedMilliseconds, 500, 2000 );

				// With another sample shown, the count must not change for a full second, so
				// loading has stopped.
				window.Pick( "Columns and Sorting" );
				Int32 left = loaded();
				SamplesWindow.Pump( 1000 );
				Assert.Equal( left, loaded() );

				// Going back resumes loading until all items are done, each with its own text, an
				// image and a null font.
				window.Pick( "Custom Loading Provider" );
				SamplesWindow.PumpUntil( () => loaded() == items.Count );
				for( Int32 i = 0; i < items.Count; ++i )
				{
					Assert.Equal( i + ": loaded", items[i].Text );
					Assert.NotNull( items[i].Image );
					Assert.Null( items[i].Font );
				}
			}
		}

		[Fact]
		public void CustomLoadingOrderLoadsVisibleRowsFirst()
		{
			using( SamplesWindow window = new SamplesWindow() )
			{
				// The size is set before the pick, so only a few rows fit and a scroll bar
				// appears.
				window.Form.ClientSize = new Size( 800, 320 );
				BetterThumbnailBrowser browser = window.Pick( "Custom Loading Order" );
				List<CustomOrderItem> items = Enumerable.Range( 0, browser.Items.Count ).Select( i => (CustomOrderItem) browser.Items[i] ).ToList();
				Assert.Equal( 100, items.Count );
				Assert.All( items, item => Assert.Equal( "Loading...", item.Text ) );

				List<CustomOrderItem> order = new List<CustomOrderItem>();
				// Collects items in the order they turn "Loaded.", adding each one once, until
				// there are at least count of them.
				Action<Int32> loadUntil = count => SamplesWindow.PumpUntil( () =>
				{
					order.AddRange( items.Where( item => item.Text == "Loaded." && !order.Contains( item ) ) );
					return order.Count >= count;
				} );

				List<CustomOrderItem> visible = browser.VisibleItems.Cast<CustomOrderItem>().ToList();
				Assert.InRange( visible.Count, 2, 20 );
				loadUntil( visible.Count );
				// The items in view load first, in ascending CustomOrder.
				Assert.Equal( visible.OrderBy( item => item.CustomOrder ), order );
				Assert.All( order, item => Assert.True( item.IsBold && item.Image != null ) );

				// Scrolling to the end brings other rows into view: they load next.
				VScrollBar scrollBar = SamplesWindow.Find<VScrollBar>( browser ).Single();
				// Maximum − LargeChange + 1 is the largest value a user can reach by scrolling,
				// which is the end of the list.
				scrollBar.Value = scrollBar.Maximum - scrollBar.LargeChange + 1;
				// Only the newly shown items not yet loaded are expected next, again by
				// CustomOrder.
				List<CustomOrderItem> scrolled = browser.VisibleItems.Cast<CustomOrderItem>().Except( order ).OrderBy( item => item.CustomOrder ).ToList();
				Assert.NotEmpty( scrolled );
				// The extra one lets the test see which item loads after the scrolled rows.
				loadUntil( visible.Count + scrolled.Count + 1 );
				Assert.Equal( scrolled, order.Skip( visible.Count ).Take( scrolled.Count ) );
				// After what is in view, the item loaded next is the one with the lowest
				// CustomOrder among the rest.
				Assert.Equal( items.Except( visible ).Except( scrolled ).Min( item => item.CustomOrder ), order[visible.Count + scrolled.Count].CustomOrder );
			}
		}

		[Fact]
		public void ExceptionHandlingSkipsFailedItem()
		{
			List<String> messages = new List<String>();
			using( SamplesWindow window = new SamplesWindow() )
			using( SamplesWindow.Answer( dialog =>
			{
				// Each dialog's text is read by reflection from its non-public string fields,
				// joined with spaces, before the dialog is closed.
				messages.Add( String.Join( " ", dialog.GetType().GetFields( BindingFlags.Instance | BindingFlags.NonPublic ).Where( field => field.FieldType == typeof( String ) ).Select( field => field.GetValue( dialog ) ) ) );
				dialog.Close();
			} ) )
			{
				BetterThumbnailBrowser browser = window.Pick( "Exception Handling" );
				Boolean finished = false;
				// The flag is set only by a LoadingFinished with no exception, so the wait lasts
				// until loading ends normally.
				browser.LoadingFinished += ( sender, e ) => finished = e.Exception == null;
				SamplesWindow.PumpUntil( () => finished );

				// Exactly one dialog appears, naming item 3; that item gets the text "error" and
				// an image that no other item shows.
				String message = Assert.Single( messages );
				Assert.Contains( "item 3", message );
				Image warning = browser.Items[3].Image;
				Assert.Equal( "error", browser.Items[3].Text );
				Assert.NotNull( warning );
				foreach( Int32 i in new[] { 0, 1, 2, 4, 5 } )
				{
					Assert.Equal( "processed", browser.Items[i].Text );
					Assert.NotNull( browser.Items[i].Image );
					Assert.NotSame( warning, browser.Items[i].Image );
				}
			}
		}

		[Fact]
		public void FolderBrowserLoadsPickedFolder()
		{
			// XDG_PICTURES_DIR points at a folder holding two images and a text file; each dialog
			// is answered with OK.
			String folder = Directory.CreateDirectory( Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString() ) ).FullName;
			using( Bitmap image = new Bitmap( 320, 240 ) )
			{
				image.Save( Path.Combine( folder, "wide.png" ) );
				image.Save( Path.Combine( folder, "SHOUT.JPG" ), System.Drawing.Imaging.ImageFormat.Jpeg );
			}
			File.WriteAllText( Path.Combine( folder, "notes.txt" ), "not an image" );
			Environment.SetEnvironmentVariable( "XDG_PICTURES_DIR", folder );

			Int32 dialogs = 0;
			using( SamplesWindow window = new SamplesWindow() )
			using( SamplesWindow.Answer( dialog =>
			{
				dialogs++;
				SamplesWindow.Find<Button>( dialog ).Single( button => button.Text == "OK" ).PerformClick();
			} ) )
			{
				BetterThumbnailBrowser browser = window.Pick( "Folder Browser" );
				// Before loading, the empty browser shows a hand cursor and a background image as
				// a hint to click.
				Assert.Equal( Cursors.Hand, browser.Cursor );
				Assert.NotNull( browser.BackgroundImage );

				SamplesWindow.Raise( browser, "OnClick", EventArgs.Empty );
				Assert.Equal( 1, dialogs );
				// Only the images are listed, the upper-case extension included, with SHOUT.JPG
				// ahead of wide.png.
				Assert.Equal( new[] { "SHOUT.JPG", "wide.png" }, Enumerable.Range( 0, browser.Items.Count ).Select( i => browser.Items[i].Text ) );
				// A 320 × 240 image keeps its aspect at the thumbnail width; for example, a width
				// of 160 gives a height of 120.
				SamplesWindow.PumpUntil( () => browser.Items[0].Image != null && browser.Items[1].Image != null );
				// Scaled to fit the thumbnail, keeping the aspect.
				Assert.Equal( new Size( browser.ThumbnailSize.Width, browser.ThumbnailSize.Width * 240 / 320 ), browser.Items[1].Image.Size );

				// Once the browser has items, a click opens no dialog.
				SamplesWindow.Raise( browser, "OnClick", EventArgs.Empty );
				SamplesWindow.Pump( 500 );
				Assert.Equal( 1, dialogs );
			}

			Directory.Delete( folder, true );
		}

		[Fact]
		public void FolderBrowserStaysEmptyOnCancelOrFolderWithoutImages()
		{
			String folder = Directory.CreateDirectory( Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString() ) ).FullName;
			File.WriteAllText( Path.Combine( folder, "notes.txt" ), "not an image" );
			Environment.SetEnvironmentVariable( "XDG_PICTURES_DIR", folder );

			// The dialog handler reads this variable at each call, so the test can switch the
			// answer between clicks.
			String answer = "Cancel";
			Int32 dialogs = 0;
			using( SamplesWindow window = new SamplesWindow() )
			using( SamplesWindow.Answer( dialog =>
			{
				dialogs++;
				SamplesWindow.Find<Button>( dialog ).Single( button => button.Text == answer ).PerformClick();
			} ) )
			{
				BetterThumbnailBrowser browser = window.Pick( "Folder Browser" );
				Image icon = browser.BackgroundImage;

				// Cancel leaves the browser as it was: same icon, hand cursor, no items.
				SamplesWindow.Raise( browser, "OnClick", EventArgs.Empty );
				Assert.Same( icon, browser.BackgroundImage );
				Assert.Equal( Cursors.Hand, browser.Cursor );
				Assert.Equal( 0, browser.Items.Count );

				answer = "OK";
				// OK on a folder without images gives no items and removes the background image.
				SamplesWindow.Raise( browser, "OnClick", EventArgs.Empty );
				Assert.Equal( 0, browser.Items.Count );
				Assert.Null( browser.BackgroundImage );

				// Still empty, so a click opens the dialog again.
				SamplesWindow.Raise( browser, "OnClick", EventArgs.Empty );
				Assert.Equal( 3, dialogs );
			}

			Directory.Delete( folder, true );
		}

		[Fact]
		public void MultiPassLoadingShowsEveryPassInTurn()
		{
			using( SamplesWindow window = new SamplesWindow() )
			{
				// Eight items, each shown through several passes, and the last image of each is
				// the one in its Tag.
				BetterThumbnailBrowser browser = window.Pick( "Multi-pass Loading" );
				List<BetterThumbnailBrowserItem> items = Enumerable.Range( 0, browser.Items.Count ).Select( i => browser.Items[i] ).ToList();
				Assert.Equal( 8, items.Count );

				// Every image each item shows, and the pass of each change in the order seen.
				Dictionary<BetterThumbnailBrowserItem, List<Image>> images = items.ToDictionary( item => item, item => new List<Image>() );
				List<Int32> passes = new List<Int32>();
				SamplesWindow.PumpUntil( () =>
				{
					// Each new image an item shows is recorded, along with its pass, which is how
					// many images that item has shown so far.
					foreach( BetterThumbnailBrowserItem item in items.Where( item => item.Image != null && !images[item].Contains( item.Image ) ) )
					{
						images[item].Add( item.Image );
						passes.Add( images[item].Count );
					}
					return items.All( item => item.Image == item.Tag );
				} );

				// Each item shows four different images.
				Assert.All( items, item => Assert.Equal( 4, images[item].Distinct().Count() ) );
				// The pass numbers come in sorted order, so every item shows its image of one pass
				// before any item shows one of the next pass.
				Assert.Equal( passes.OrderBy( pass => pass ), passes );
			}
		}
	}
}
