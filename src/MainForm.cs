/*
 * Top-level samples form; its attribute sets the title and language shown by the samples host, and
 * the constructor adds nothing.
 */
namespace ComponentOwl.BetterThumbnailBrowser.Samples.CSharp
{
	[global::ComponentOwl.Samples.SamplesFormAttribute( "Better Thumbnail Browser", false, "C#", "http://www.componentowl.com/better-thumbnail-browser", "Learn more about Better Thumbnail Browser on ComponentOwl.com and our blog." )]
	public sealed class MainForm : global::ComponentOwl.Samples.SamplesForm
	{
		public MainForm()
		{
		}
	}
}
