using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace ComponentOwl.BetterThumbnailBrowser.Samples.CSharp
{
	/// <summary>
	/// Sample explaining some simple demonstrated features of the control.
	/// </summary>
	[ToolboxItem(false)]
	internal sealed partial class OverviewSampleContentControl : UserControl
	{
		#region Variables

		/// <summary>
		/// Path to all embedded images.
		/// </summary>
		private const string PathImagesBase = "ComponentOwl.BetterThumbnailBrowser.Samples.CSharp.Samples.OverviewSample.Resources.images.";

		/// <summary>
		/// Name separator of assembly resource names.
		/// </summary>
		private const char NameSeparator = '.';

		/// <summary>
		/// Path to background image.
		/// </summary>
		private const string PathImageBackground = "ComponentOwl.BetterThumbnailBrowser.Samples.CSharp.Samples.OverviewSample.Resources.image-background.jpg";

		/// <summary>
		/// Path to image icon of column title.
		/// </summary>
		private const string PathIconColumnTitle = "ComponentOwl.BetterThumbnailBrowser.Samples.CSharp.Samples.OverviewSample.Resources.icon-column-title.png";

		/// <summary>
		/// Path to image icon of column rating.
		/// </summary>
		private const string PathIconColumnRating = "ComponentOwl.BetterThumbnailBrowser.Samples.CSharp.Samples.OverviewSample.Resources.icon-column-rating.png";

		/// <summary>
		/// Path to image icon of column date.
		/// </summary>
		private const string PathIconColumnDate = "ComponentOwl.BetterThumbnailBrowser.Samples.CSharp.Samples.OverviewSample.Resources.icon-column-date.png";

		/// <summary>
		/// Path to image icon of wait.
		/// </summary>
		private const string PathIconWait = "ComponentOwl.BetterThumbnailBrowser.Samples.CSharp.Samples.OverviewSample.Resources.icon-wait.png";

		/// <summary>
		/// Path to image icon zoom in.
		/// </summary>
		private const string PathIconZoomIn = "ComponentOwl.BetterThumbnailBrowser.Samples.CSharp.Samples.OverviewSample.Resources.icon-zoom-in.png";

		/// <summary>
		/// Path to image icon zoom out.
		/// </summary>
		private const string PathIconZoomOut = "ComponentOwl.BetterThumbnailBrowser.Samples.CSharp.Samples.OverviewSample.Resources.icon-zoom-out.png";

		/// <summary>
		/// Minimum date of FileTime already converted to UTC.
		/// </summary>
		private static readonly long DateMinimum = new DateTime(1998, 1, 1).ToFileTimeUtc();

		/// <summary>
		/// Maximum date of FileTime already converted to UTC.
		/// </summary>
		private static readonly long DateMaximum = new DateTime(2012, 1, 1).ToFileTimeUtc();

		/// <summary>
		/// Seed for random instance.
		/// </summary>
		private const int Seed = 10;

		/// <summary>
		/// Value indicating whether the content view is currently updated.
		/// </summary>
		private bool isUpdating;

		#endregion

		#region Properties

		/// <summary>
		/// Gets the thumbnail browser.
		/// </summary>
		/// <value>The thumbnail browser.</value>
		public BetterThumbnailBrowser ThumbnailBrowser
		{
			get
			{
				return thumbnailBrowser;
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the customized user control.
		/// </summary>
		public OverviewSampleContentControl()
		{
			InitializeComponent();

			// Initialize variables
			this.isUpdating = true;

			Assembly executingAssembly = Assembly.GetExecutingAssembly();

			this.buttonZoomIn.Image = Image.FromStream(executingAssembly.GetManifestResourceStream(PathIconZoomIn));
			this.buttonZoomOut.Image = Image.FromStream(executingAssembly.GetManifestResourceStream(PathIconZoomOut));

			// Get thumbnail size minimum and maximum
			Size thumbnailSizeMinimum = this.thumbnailBrowser.ThumbnailSizesMouseWheel[0];
			// The first and last mouse-wheel sizes bound the slider, so that list must be
			// non-empty. Only widths are used, since sizes set from the slider are square.
			int minimum = thumbnailSizeMinimum.Width;
			Size thumbnailSizeMaximum = this.thumbnailBrowser.ThumbnailSizesMouseWheel[this.thumbnailBrowser.ThumbnailSizesMouseWheel.Count - 1];
			int maximum = thumbnailSizeMaximum.Width;
			// There are about ten large steps across the range, e.g. 32..256 gives (256 - 32) / 10
			// = 22. Math.Max keeps the step at least 1 when the range is under 10, where integer
			// division gives 0.
			int move = Math.Max((maximum - minimum) / 10, 1);

			// Calculate track bar values
			this.trackBarZoom.Minimum = minimum;
			this.trackBarZoom.Maximum = maximum;
			this.trackBarZoom.LargeChange = move;
			this.trackBarZoom.SmallChange = 1;
			this.trackBarZoom.TickFrequency = move;

			// Begin update
			this.thumbnailBrowser.BeginUpdate();

			// Localize background
			this.thumbnailBrowser.BackgroundImage = Image.FromStream(executingAssembly.GetManifestResourceStream(PathImageBackground));
			// With ImageLayout.None the background keeps its own size, pinned to the bottom-right
			// corner.
			this.thumbnailBrowser.BackgroundImageAlignment = ContentAlignment.BottomRight;
			this.thumbnailBrowser.BackgroundImageLayout = ImageLayout.None;

			// Localize columns
			this.thumbnailBrowser.Columns.AddRange(
				new BetterListViewColumnHeader[] {
					new BetterListViewColumnHeader() {
						AlignHorizontalImage = BetterListViewImageAlignmentHorizontal.Center,
						Image = Image.FromStream(executingAssembly.GetManifestResourceStream(PathIconColumnTitle)),
						Style = BetterListViewColumnHeaderStyle.TextImage,
						SortMethod = BetterListViewSortMethod.Ascending,
						Text = "Title"
					},
					new BetterListViewColumnHeader() {
						AlignHorizontalImage = BetterListViewImageAlignmentHorizontal.Center,
						Image = Image.FromStream(executingAssembly.GetManifestResourceStream(PathIconColumnRating)),
						Style = BetterListViewColumnHeaderStyle.TextImage,
						SortMethod = BetterListViewSortMethod.Descending,
						Text = "Rating"
					},
					new BetterListViewColumnHeader() {
						AlignHorizontalImage = BetterListViewImageAlignmentHorizontal.Center,
						Image = Image.FromStream(executingAssembly.GetManifestResourceStream(PathIconColumnDate)),
						Style = BetterListViewColumnHeaderStyle.TextImage,
						SortMethod = BetterListViewSortMethod.Descending,
						Text = "Date"
					},
				});

			// Load resources
			this.thumbnailBrowser.LoadingProviders = new LoadingProvider[] {
				new OverviewSampleImageLoadingProvider(this.thumbnailBrowser)
			};
			Image iconWait = Image.FromStream(executingAssembly.GetManifestResourceStream(PathIconWait));

			// Get all image resource names
			string[] nameResources = executingAssembly.GetManifestResourceNames();
			char[] splitNames = new char[] { NameSeparator };
			Dictionary<string, Image> resourceImages = new Dictionary<string, Image>(nameResources.Length);
			foreach (string nameResource in nameResources) {
				if (nameResource.StartsWith(PathImagesBase)) {
					string[] splitResource = nameResource.Split(splitNames, StringSplitOptions.RemoveEmptyEntries);
					// The key is the next-to-last dot-separated part, so
					// "…Resources.images.sunset.jpg" becomes "sunset". Two files differing only in
					// extension give the same key, and Add then throws.
					resourceImages.Add(splitResource[splitResource.Length - 2], Image.FromStream(executingAssembly.GetManifestResourceStream(nameResource)));
				}
			}

			// Create items for all images
			int countResources = resourceImages.Count;
			List<int> availableIndices = new List<int>(countResources);
			Stack<int> ratingIndices = new Stack<int>(countResources);
			Random random = new Random(Seed);
			for (int index = 0; index < countResources; index++) {
				availableIndices.Add(index);
			}
			// This draws a random permutation of 0..count-1, so each item popped below gets a
			// distinct index, and the fixed seed gives the same order on every run.
			for (int count = 0; count < countResources; count++) {
				int available = random.Next(availableIndices.Count);
				ratingIndices.Push(availableIndices[available]);
				availableIndices.RemoveAt(available);
			}
			foreach (KeyValuePair<string, Image> pairResource in resourceImages) {
				string name = pairResource.Key;
				Image image = pairResource.Value;
				// The rating falls in 0..99.
				int rating = random.Next(100);
				// This picks a uniform point in FILETIME ticks between 1998-01-01 and 2012-01-01,
				// rounded back to a whole tick.
				DateTime date = DateTime.FromFileTimeUtc((long)Math.Round(DateMinimum + random.NextDouble() * (DateMaximum - DateMinimum)));
				// The text has two lines, the name and an invariant "G" date and time such as "03/21/2005 14:05:09",
				// matching ThumbnailTextLines = 2 in the designer.
				OverviewSampleThumbnailBrowserItem item = new OverviewSampleThumbnailBrowserItem(image, name + Environment.NewLine + date.ToString("G", CultureInfo.InvariantCulture), name, ratingIndices.Pop(), rating, date);
				this.thumbnailBrowser.Items.Add(item);
			}

			// End update
			this.thumbnailBrowser.EndUpdate();
			// isUpdating stays true until EndUpdate has run, so size-change events raised while
			// filling are ignored. The call below then syncs the slider and buttons once.
			this.isUpdating = false;

			// Update view
			UpdateView();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Invoked when the sample content is displayed.
		/// </summary>
		public void NotifyDisplayed()
		{
			// Loading starts only when the sample is shown, not in the constructor.
			this.thumbnailBrowser.StartLoading();
		}

		/// <summary>
		/// Click event of button zoom out.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The event arguments.</param>
		void ButtonZoomOutClick(object sender, EventArgs e)
		{
			// The browser picks the new size, and the slider and buttons then follow it.
			this.thumbnailBrowser.ZoomOut();

			// Update track bar and buttons
			UpdateView();
		}

		/// <summary>
		/// Click event of button zoom in.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The event arguments.</param>
		void ButtonZoomInClick(object sender, EventArgs e)
		{
			this.thumbnailBrowser.ZoomIn();

			// Update track bar and buttons
			UpdateView();
		}

		/// <summary>
		/// ValueChanged event of track bar zoom.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The event arguments.</param>
		void TrackBarZoomValueChanged(object sender, EventArgs e)
		{
			// Not update currently
			if (this.isUpdating) {
				// UpdateView sets trackBarZoom.Value, which raises ValueChanged again. This guard
				// stops that echo from resizing the browser a second time.
				return;
			}

			// Update currently
			this.isUpdating = true;

			// New value
			int value = this.trackBarZoom.Value;

			// Change thumbnail browser
			this.thumbnailBrowser.ThumbnailSize = new Size(value, value);

			// No update currently
			this.isUpdating = false;

			// Update buttons
			UpdateView();
		}

		/// <summary>
		/// ThumbnailSizeChanged event of thumbnail browser.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="eventArgs">The <see cref="ThumbnailSizeChangedEventArgs"/> instance containing the event data.</param>
		void ThumbnailBrowserThumbnailSizeChanged(object sender, ThumbnailSizeChangedEventArgs eventArgs)
		{
			// Not update currently
			if (this.isUpdating) {
				// Size changes made from the slider are skipped here because the slider handler
				// calls UpdateView itself.
				return;
			}

			// Update buttons
			UpdateView();
		}

		/// <summary>
		/// Updates the content view.
		/// </summary>
		void UpdateView()
		{
			// Update currently
			this.isUpdating = true;

			// Update track bar
			this.trackBarZoom.Value = this.thumbnailBrowser.ThumbnailSize.Width;

			// Update buttons
			this.buttonZoomOut.Enabled = this.trackBarZoom.Value > this.trackBarZoom.Minimum;
			// Each button is disabled at its end of the slider range. ThumbnailSize.Width must lie
			// within Minimum..Maximum, or the Value assignment above throws.
			this.buttonZoomIn.Enabled = this.trackBarZoom.Value < this.trackBarZoom.Maximum;

			// No update currently
			this.isUpdating = false;
		}

		#endregion
	}
}
