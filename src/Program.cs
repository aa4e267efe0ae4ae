using System;
using System.Windows.Forms;

namespace ComponentOwl.BetterThumbnailBrowser.Samples.CSharp
{
	static class Program
	{
		/// <summary>
		/// Opens the samples window.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run( new MainForm() );
		}
	}
}
