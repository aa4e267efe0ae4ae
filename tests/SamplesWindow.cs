using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ComponentOwl.Samples;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace ComponentOwl.BetterThumbnailBrowser.Samples.CSharp.Tests
{
	/// <summary>
	/// Drives the program's window as a user does: opens it, picks samples and pumps its messages.
	/// </summary>
	sealed class SamplesWindow : IDisposable
	{
		public SamplesWindow()
		{
			Form = new MainForm();
			Form.Show();
			Application.DoEvents();
		}

		public MainForm Form { get; private set; }

		public SampleControl Shown
		{
			get
			{
				return Find<SampleControl>( Form ).Single( sample => sample.Visible );
			}
		}

		/// <summary>
		/// Picks the sample of that title in the window's list and returns its browser.
		/// </summary>
		public BetterThumbnailBrowser Pick( String title )
		{
			TreeView tree = Find<TreeView>( Form ).Single();
			tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany( category => category.Nodes.Cast<TreeNode>() ).Single( node => node.Text == title );
			Application.DoEvents();
			return Find<BetterThumbnailBrowser>( Shown ).Single();
		}

		public static IEnumerable<T> Find<T>( Control root ) where T : Control
		{
			foreach( Control control in root.Controls )
			{
				if( control is T )
				{
					yield return (T) control;
				}

				foreach( T found in Find<T>( control ) )
				{
					yield return found;
				}
			}
		}

		/// <summary>
		/// Pumps messages until condition holds, failing after the time limit.
		/// </summary>
		public static void PumpUntil( Func<Boolean> condition, Int32 seconds = 30 )
		{
			Stopwatch stopwatch = Stopwatch.StartNew();
			while( !condition() )
			{
				Assert.True( stopwatch.Elapsed.TotalSeconds < seconds, "timed out" );
				Application.DoEvents();
				Thread.Sleep( 10 );
			}
		}

		public static void Pump( Int32 milliseconds )
		{
			Stopwatch stopwatch = Stopwatch.StartNew();
			PumpUntil( () => stopwatch.ElapsedMilliseconds >= milliseconds );
		}

		/// <summary>
		/// Raises a control's event as its own input would, through its protected On... method.
		/// </summary>
		public static void Raise( Control control, String method, EventArgs e )
		{
			control.GetType().GetMethod( method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { e.GetType() }, null ).Invoke( control, new Object[] { e } );
		}

		/// <summary>
		/// Answers each modal window that opens until disposed, as the user would.
		/// </summary>
		public static IDisposable Answer( Action<Form> answer )
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
			timer.Tick += delegate
			{
				foreach( Form dialog in Application.OpenForms.Cast<Form>().Where( form => form.Modal ).ToList() )
				{
					answer( dialog );
				}
			};
			timer.Start();
			return timer;
		}

		public void Dispose()
		{
			Form.Close();
			Form.Dispose();
		}
	}
}
