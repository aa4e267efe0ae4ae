/*
 * Thumbnail item with an integer rank that CustomOrderItemComparer uses as its secondary sort key.
 */
using System;

namespace ComponentOwl.BetterThumbnailBrowser.Samples.CSharp
{
	sealed class CustomOrderItem : BetterThumbnailBrowserItem
	{
		private Int32 customOrder;


		public Int32 CustomOrder
		{
			get
			{
				return this.customOrder;
			}
			set
			{
				this.customOrder = value;
			}
		}
	}
}
