using System;

namespace ComponentOwl.Samples
{
	/// <summary>
	/// Describes a samples window: its caption and the link it shows.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class )]
	public sealed class SamplesFormAttribute : Attribute
	{
		public SamplesFormAttribute( String title, Boolean flag, String language, String url, String linkText )
		{
			Title = title;
			Flag = flag;
			Language = language;
			Url = url;
			LinkText = linkText;
		}

		public String Title { get; private set; }

		/// <summary>
		/// Gets the flag given to the attribute; the window derives nothing from it.
		/// </summary>
		public Boolean Flag { get; private set; }

		/// <summary>
		/// Gets the language of the samples, shown in the caption.
		/// </summary>
		public String Language { get; private set; }

		/// <summary>
		/// Gets the address that the link opens.
		/// </summary>
		public String Url { get; private set; }

		public String LinkText { get; private set; }
	}
}
