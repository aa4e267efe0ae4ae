using System;

namespace ComponentOwl.Samples
{
	/// <summary>
	/// Lists a sample in the samples window: its title, category, description and remark.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class )]
	public sealed class SampleControlAttribute : Attribute
	{
		public SampleControlAttribute( String title, String category, String description, String remark = null )
		{
			Title = title;
			Category = category;
			Description = description;
			Remark = remark;
		}

		public String Title { get; private set; }

		/// <summary>
		/// Gets the group that the sample is listed under.
		/// </summary>
		public String Category { get; private set; }

		public String Description { get; private set; }

		/// <summary>
		/// Gets a further note on the sample, or null.
		/// </summary>
		public String Remark { get; private set; }
	}
}
