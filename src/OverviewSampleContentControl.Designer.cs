namespace ComponentOwl.BetterThumbnailBrowser.Samples.CSharp
{
	sealed partial class OverviewSampleContentControl
	{
		#region Variables

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TrackBar trackBarZoom;
		private System.Windows.Forms.ToolTip toolTip1;
		private OverviewSampleThumbnailBrowser thumbnailBrowser;
		private System.Windows.Forms.Button buttonZoomOut;
		private System.Windows.Forms.Button buttonZoomIn;

		#endregion

		#region Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">The value indicating whether managed resources should be disposed.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.trackBarZoom = new System.Windows.Forms.TrackBar();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.buttonZoomOut = new System.Windows.Forms.Button();
			this.buttonZoomIn = new System.Windows.Forms.Button();
			this.thumbnailBrowser = new ComponentOwl.BetterThumbnailBrowser.Samples.CSharp.OverviewSampleThumbnailBrowser();
			((System.ComponentModel.ISupportInitialize)(this.trackBarZoom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.thumbnailBrowser)).BeginInit();
			this.SuspendLayout();
			//
			// trackBarZoom
			//
			this.trackBarZoom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.trackBarZoom.Location = new System.Drawing.Point(40, 0);
			this.trackBarZoom.Name = "trackBarZoom";
			this.trackBarZoom.Size = new System.Drawing.Size(240, 45);
			this.trackBarZoom.TabIndex = 2;
			this.trackBarZoom.TickStyle = System.Windows.Forms.TickStyle.Both;
			this.trackBarZoom.ValueChanged += new System.EventHandler(this.TrackBarZoomValueChanged);
			//
			// buttonZoomOut
			//
			this.buttonZoomOut.Location = new System.Drawing.Point(0, 8);
			this.buttonZoomOut.Name = "buttonZoomOut";
			this.buttonZoomOut.Size = new System.Drawing.Size(32, 32);
			this.buttonZoomOut.TabIndex = 5;
			this.toolTip1.SetToolTip(this.buttonZoomOut, "Zoom Out");
			this.buttonZoomOut.UseVisualStyleBackColor = true;
			this.buttonZoomOut.Click += new System.EventHandler(this.ButtonZoomOutClick);
			//
			// buttonZoomIn
			//
			this.buttonZoomIn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonZoomIn.Location = new System.Drawing.Point(288, 8);
			this.buttonZoomIn.Name = "buttonZoomIn";
			this.buttonZoomIn.Size = new System.Drawing.Size(32, 32);
			this.buttonZoomIn.TabIndex = 6;
			this.toolTip1.SetToolTip(this.buttonZoomIn, "Zoom In");
			this.buttonZoomIn.UseVisualStyleBackColor = true;
			this.buttonZoomIn.Click += new System.EventHandler(this.ButtonZoomInClick);
			//
			// thumbnailBrowser
			//
			this.thumbnailBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.thumbnailBrowser.Location = new System.Drawing.Point(0, 56);
			this.thumbnailBrowser.Name = "thumbnailBrowser";
			this.thumbnailBrowser.ShowToolTips = true;
			this.thumbnailBrowser.Size = new System.Drawing.Size(320, 256);
			this.thumbnailBrowser.TabIndex = 4;
			this.thumbnailBrowser.ThumbnailTextLines = 2;
			this.thumbnailBrowser.ThumbnailSizeChanged += new ComponentOwl.BetterThumbnailBrowser.ThumbnailSizeChangedEventHandler(this.ThumbnailBrowserThumbnailSizeChanged);
			//
			// OverviewSampleContentControl
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.buttonZoomIn);
			this.Controls.Add(this.buttonZoomOut);
			this.Controls.Add(this.thumbnailBrowser);
			this.Controls.Add(this.trackBarZoom);
			this.Name = "OverviewSampleContentControl";
			this.Size = new System.Drawing.Size(320, 312);
			((System.ComponentModel.ISupportInitialize)(this.trackBarZoom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.thumbnailBrowser)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
