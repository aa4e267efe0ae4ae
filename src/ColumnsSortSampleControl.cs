/*
 * Builds a thumbnail browser with four sortable numeric columns and 20 seeded random items, and
 * paints each thumbnail itself as a filled regular polygon. The constructor stores the per-item
 * values as sub-item keys and puts the colour in Tag. ThumbnailBrowserDrawItem reads sides, colour
 * and rotation back from those same slots, so both methods must agree on the slot layout. The
 * brightness and hue keys serve only for sorting.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ComponentOwl.Samples;

namespace ComponentOwl.BetterThumbnailBrowser.Samples.CSharp
{
	[SampleControl( "Columns and Sorting", "Main Features", "Multi-column sorting in the Thumbnails view." )]
	[ToolboxItem( false )]
	sealed class ColumnsSortSampleControl : SampleControl
	{
		/// <summary>
		/// A fixed seed makes every run produce the same shapes, colours and rotations.
		/// </summary>
		private const int Seed = 10;

		/// <summary>
		/// These are inclusive bounds on the side count. Random.Next excludes its upper bound, so
		/// the call below passes MaximumSides + 1 to get 3 to 8.
		/// </summary>
		private const int MinimumSides = 3;

		private const int MaximumSides = 8;


		public ColumnsSortSampleControl()
		{
			BetterThumbnailBrowser thumbnailBrowser = new BetterThumbnailBrowser();

			thumbnailBrowser.BeginUpdate();
			{
				BetterListViewColumnHeaderCollection columns = thumbnailBrowser.Columns;
				BetterListViewColumnHeader[] headers = new BetterListViewColumnHeader[]
					{
						new BetterListViewColumnHeader( "Shape", 128 ) { Style = BetterListViewColumnHeaderStyle.Sortable | BetterListViewColumnHeaderStyle.Clickable, SortMethod = BetterListViewSortMethod.Numeric },
						new BetterListViewColumnHeader( "Brightness", 128 ) { Style = BetterListViewColumnHeaderStyle.Sortable | BetterListViewColumnHeaderStyle.Clickable, SortMethod = BetterListViewSortMethod.Numeric },
						new BetterListViewColumnHeader( "Hue", 128 ) { Style = BetterListViewColumnHeaderStyle.Sortable | BetterListViewColumnHeaderStyle.Clickable, SortMethod = BetterListViewSortMethod.Numeric },
						new BetterListViewColumnHeader( "Rotation", 128 ) { Style = BetterListViewColumnHeaderStyle.Sortable | BetterListViewColumnHeaderStyle.Clickable, SortMethod = BetterListViewSortMethod.Numeric },
					};
				columns.AddRange( headers );

				Random random = new Random( Seed );

				for( Int32 i = 0; i < 20; ++i )
				{
					BetterThumbnailBrowserItem item = new BetterThumbnailBrowserItem( String.Format( "item no. {0}", i ) );

					// The three added sub-items plus the existing first entry give indices 0 to 3,
					// one per column. Indexing SubItems[3] below relies on that.
					item.SubItems.Add( new BetterListViewSubItem() );
					item.SubItems.Add( new BetterListViewSubItem() );
					item.SubItems.Add( new BetterListViewSubItem() );

					item.SubItems[0].Key = random.Next( MinimumSides, MaximumSides + 1 );

					Color color = Color.FromArgb( random.Next( 256 ), random.Next( 256 ), random.Next( 256 ) );

					// Tag holds the colour used for drawing, and keys 1 and 2 derive from it.
					// GetBrightness yields 0 to 1 and GetHue yields 0 to 360 degrees.
					item.Tag = color;
					item.SubItems[1].Key = color.GetBrightness();
					item.SubItems[2].Key = color.GetHue();
					// NextDouble gives a value in [0, 1), which ThumbnailBrowserDrawItem turns
					// into a rotation of up to a quarter turn.
					item.SubItems[3].Key = random.NextDouble();

					thumbnailBrowser.Items.Add( item );
				}

				thumbnailBrowser.ColumnsDisplayMode = BetterListViewColumnHeaderDisplayMode.Top;
				thumbnailBrowser.LayoutItemsThumbnails.ImageBorderType = ImageBorderType.None;

				// Sorts by shape first and breaks ties by hue, columns 0 and 2.
				thumbnailBrowser.SortList = new BetterListViewSortList( new[] {
					new BetterListViewSortInfo( 0, true ),
					new BetterListViewSortInfo( 2, false ) } );
			}
			thumbnailBrowser.EndUpdate();

			thumbnailBrowser.DrawItem += ThumbnailBrowserDrawItem;

			SetControls( thumbnailBrowser );
		}

		private void ThumbnailBrowserDrawItem( object sender, BetterListViewDrawItemEventArgs eventArgs )
		{
			// These casts must match the types stored in the constructor: Int32 sides, Color in
			// Tag and Double rotation.
			Int32 sides = (Int32) eventArgs.Item.SubItems[0].Key;
			Color color = (Color) eventArgs.Item.Tag;
			Double rotation = (Double) eventArgs.Item.SubItems[3].Key;
			eventArgs.Graphics.SmoothingMode = SmoothingMode.HighQuality;

			Rectangle rc = eventArgs.ItemBounds.SubItemBounds[0].BoundsImageFrame;
			Single r = rc.Width * 0.5f;

			// Vertices lie on a circle of radius half the frame width, centred at (Left + r, Top +
			// r). For example, rotation 0.5 gives a shift of π/4, and with 4 sides the step is
			// π/2, so vertices fall at 45°, 135°, 225° and 315°, forming an axis-aligned square.
			Double shift = Math.PI * rotation * 0.5;
			Double step = Math.PI * 2.0 / sides;
			PointF[] points = new PointF[sides];

			for( Int32 i = 0; i < sides; ++i )
			{
				Double angle = shift + step * i;
				points[i] = new PointF( (Single) (rc.Left + r + r * Math.Cos( angle )), (Single) (rc.Top + r + r * Math.Sin( angle )) );
			}

			// A brush is created per drawn item and disposed right after filling.
			Brush brush = new SolidBrush( color );
			eventArgs.Graphics.FillPolygon( brush, points );
			brush.Dispose();
		}
	}
}
