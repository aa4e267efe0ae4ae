using System;
using System.Drawing;

namespace ComponentOwl.BetterThumbnailBrowser.Samples.CSharp
{
	/// <summary>
	/// Item of the overview sample, keeping its full-size image until the loading provider reads it.
	/// </summary>
	internal sealed class OverviewSampleThumbnailBrowserItem : BetterThumbnailBrowserItem
	{
		#region Variables

		/// <summary>
		/// Full-size image, handed to the item's Image by loading.
		/// </summary>
		private readonly Image imageFull;

		/// <summary>
		/// Distinct index from a random permutation.
		/// </summary>
		private readonly int ratingIndex;

		#endregion

		#region Properties

		/// <summary>
		/// Gets the full-size image.
		/// </summary>
		/// <value>The full-size image.</value>
		public Image ImageFull
		{
			get
			{
				return this.imageFull;
			}
		}

		/// <summary>
		/// Gets the distinct index from a random permutation.
		/// </summary>
		/// <value>The rating index.</value>
		public int RatingIndex
		{
			get
			{
				return this.ratingIndex;
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the overview item.
		/// </summary>
		/// <param name="image">The full-size image.</param>
		/// <param name="text">The text shown under the thumbnail.</param>
		/// <param name="name">The name, which the Title column sorts by.</param>
		/// <param name="ratingIndex">The distinct index from a random permutation.</param>
		/// <param name="rating">The rating, which the Rating column sorts by.</param>
		/// <param name="date">The date, which the Date column sorts by.</param>
		public OverviewSampleThumbnailBrowserItem(Image image, string text, string name, int ratingIndex, int rating, DateTime date)
			: base(text)
		{
			this.imageFull = image;
			this.ratingIndex = ratingIndex;

			// Sub-item keys in column order: Title, Rating, Date.
			SubItems[0].Key = name;
			SubItems.Add(new BetterListViewSubItem() { Key = rating });
			SubItems.Add(new BetterListViewSubItem() { Key = date });
		}

		#endregion
	}
}
