/*
 * Builds the samples window by reflection. The constructor scans the assembly for non-abstract
 * SampleControl subclasses that carry SampleControlAttribute, and lists each under its category
 * node in a sorted tree. Picking a sample node hides the current sample through OnHidden. It then
 * creates the picked one the first time and caches it by type, fills the title, description and
 * remark labels from its attribute, and calls OnDisplayed. On load the overview sample is
 * selected, and on closing OnHidden is called on whatever is shown, so OnDisplayed and OnHidden
 * bracket each showing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentOwl.Samples
{
	/// <summary>
	/// Window that lists the samples of its assembly by category and shows the one picked.
	/// </summary>
	public class SamplesForm : Form
	{
		private readonly TreeView treeViewSamples = new TreeView();

		private readonly Label labelTitle = new Label();

		private readonly Label labelDescription = new Label();

		private readonly Label labelRemark = new Label();

		private readonly Panel panelSample = new Panel();

		/// <summary>
		/// Samples created so far, each the first time it is picked.
		/// </summary>
		private readonly Dictionary<Type, SampleControl> samples = new Dictionary<Type, SampleControl>();

		private SampleControl sampleShown;


		public SamplesForm()
		{
			// The attribute is read from the runtime type, so the derived window class must carry
			// SamplesFormAttribute; it supplies the caption, the link text and the address the
			// link opens.
			SamplesFormAttribute attribute = (SamplesFormAttribute) Attribute.GetCustomAttribute( GetType(), typeof( SamplesFormAttribute ) );
			Text = String.Format( "{0} Samples ({1})", attribute.Title, attribute.Language );
			ClientSize = new Size( 800, 600 );

			this.treeViewSamples.Dock = DockStyle.Left;
			this.treeViewSamples.Width = 200;
			this.treeViewSamples.Sorted = true;
			// Keeps the picked sample highlighted after focus moves into the sample itself.
			this.treeViewSamples.HideSelection = false;
			this.treeViewSamples.AfterSelect += TreeViewSamplesAfterSelect;

			// Maps each category name to its tree node, so that samples of one category share the
			// node created when the first of them is seen.
			Dictionary<String, TreeNode> categories = new Dictionary<String, TreeNode>();
			foreach( Type type in GetType().Assembly.GetTypes() )
			{
				SampleControlAttribute sample = (SampleControlAttribute) Attribute.GetCustomAttribute( type, typeof( SampleControlAttribute ) );
				if( sample == null || type.IsAbstract || !type.IsSubclassOf( typeof( SampleControl ) ) )
				{
					continue;
				}

				TreeNode category;
				if( !categories.TryGetValue( sample.Category, out category ) )
				{
					category = this.treeViewSamples.Nodes.Add( sample.Category );
					categories.Add( sample.Category, category );
				}

				// Only sample nodes get a Tag; category nodes have none, which is how the
				// selection handler tells them apart.
				category.Nodes.Add( new TreeNode( sample.Title ) { Tag = type } );
			}
			this.treeViewSamples.ExpandAll();

			this.labelTitle.Dock = DockStyle.Top;
			this.labelTitle.Height = 32;
			this.labelTitle.Font = new Font( Font.FontFamily, 14, FontStyle.Bold );
			this.labelDescription.Dock = DockStyle.Top;
			this.labelDescription.Height = 24;
			this.labelRemark.Dock = DockStyle.Top;
			this.labelRemark.Height = 36;
			this.panelSample.Dock = DockStyle.Fill;

			LinkLabel linkLabel = new LinkLabel();
			linkLabel.Dock = DockStyle.Bottom;
			linkLabel.Text = attribute.LinkText;
			linkLabel.LinkClicked += delegate
			{
				try
				{
					Process.Start( attribute.Url );
				}
				catch( Win32Exception )
				{
					// Mono's shell can't open an address itself; the desktop's opener can.
					Process.Start( "xdg-open", attribute.Url );
				}
			};

			// The last control added is docked first.
			Controls.AddRange( new Control[] { this.panelSample, this.labelRemark, this.labelDescription, this.labelTitle, linkLabel, this.treeViewSamples } );
		}

		/// <summary>
		/// Opens on the overview sample.
		/// </summary>
		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );

			foreach( TreeNode category in this.treeViewSamples.Nodes )
			{
				foreach( TreeNode node in category.Nodes )
				{
					if( (Type) node.Tag == typeof( global::ComponentOwl.BetterThumbnailBrowser.Samples.CSharp.OverviewSampleControl ) )
					{
						// Setting SelectedNode raises AfterSelect, and that handler creates and
						// shows the sample.
						this.treeViewSamples.SelectedNode = node;
					}
				}
			}
		}

		/// <summary>
		/// Stops the sample shown, and any loading of it.
		/// </summary>
		protected override void OnFormClosed( FormClosedEventArgs e )
		{
			if( this.sampleShown != null )
			{
				this.sampleShown.OnHidden();
			}

			base.OnFormClosed( e );
		}

		/// <summary>
		/// Leaves the sample shown and shows the one picked, creating it the first time.
		/// </summary>
		private void TreeViewSamplesAfterSelect( Object sender, TreeViewEventArgs e )
		{
			// A category node has no Tag, so picking one leaves the shown sample untouched.
			Type type = e.Node.Tag as Type;
			if( type == null )
			{
				return;
			}

			if( this.sampleShown != null )
			{
				this.sampleShown.OnHidden();
				this.sampleShown.Visible = false;
			}

			SampleControl sample;
			// Each sample is created once, then kept hidden in the panel while another is shown,
			// so its state survives switching away and back.
			if( !this.samples.TryGetValue( type, out sample ) )
			{
				sample = (SampleControl) Activator.CreateInstance( type );
				sample.Dock = DockStyle.Fill;
				this.panelSample.Controls.Add( sample );
				this.samples.Add( type, sample );
			}

			SampleControlAttribute attribute = (SampleControlAttribute) Attribute.GetCustomAttribute( type, typeof( SampleControlAttribute ) );
			this.labelTitle.Text = attribute.Title;
			this.labelDescription.Text = attribute.Description;
			this.labelRemark.Text = attribute.Remark;

			// Recorded so that the next pick, or closing the window, calls OnHidden on this
			// sample.
			this.sampleShown = sample;
			sample.Visible = true;
			sample.OnDisplayed();
		}
	}
}
