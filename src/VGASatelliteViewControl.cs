/*
 * A bordered panel that holds a single satellite sky view filling its area and passes elevation
 * mask and satellite output data straight on to that view. RefreshDisplay makes the panel square
 * at its maximum width and sizes the inner view to match. The IGCUIControl members forward to the
 * panel's own properties and events.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.SCS900.Framework.Position;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{
	public class VGASatelliteViewControl : VGAUIBaseControl, IGCUIControl, IGCSatelliteViewControl
	{
		#region Class Variables

		/// <summary>
		///    Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The inner view that does the drawing; created in InitializeComponent and docked to fill
		/// the panel.
		/// </summary>
		private OpaqueSatelliteView theRepresentation;

		#endregion // Class Variables

		#region IDisposable Implementation

		protected override void Dispose(bool disposing)
		{
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion // IDisposable Implementation

		#region Component Designer generated code

		/// <summary>
		///    Required method for Designer support - do not modify
		///    the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			theRepresentation = new OpaqueSatelliteView();
			this.SuspendLayout();
			// 
			// theRepresentation
			// 
			theRepresentation.BackColor = GUISettings.ControlBackgroundColor;
			theRepresentation.Dock = System.Windows.Forms.DockStyle.Fill;
			theRepresentation.Location = new System.Drawing.Point(0, 0);
			theRepresentation.Name = StringLookup.Decrypt("", 63604);
			theRepresentation.Size = new System.Drawing.Size(411, 358);
			theRepresentation.TabIndex = 0;
			theRepresentation.Text = "1_PNT_1";
			// 
			// GCSatelliteViewControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = GUISettings.ControlBackgroundColor;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.theRepresentation);
			this.Name = "1_GCSATELLITEVIEWCONTROL_1";
			this.Size = new System.Drawing.Size(411, 358);
			this.ResumeLayout(false);

		}

		#endregion // Component Designer generated code

		#region NotRequired - needed for compilation
		/// <summary>
		/// Returns no automation name for this control.
		/// </summary>
		protected override string GetDefaultAutomationName()
		{
			return null;
		}
		#endregion

		/// <summary>
		///    Constructor.
		/// </summary>
		public VGASatelliteViewControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Overrides the FixedSingle border set in InitializeComponent, so the panel is shown
			// without a border.
			BorderStyle = BorderStyle.None;
		}

		public override void RefreshDisplay()
		{
			// The width is taken from MaximumSize, so the result depends on the maximum set by the
			// layout; for a maximum width of 300 the panel becomes 300 by 300.
			int iMaxWidth = MaximumSize.Width;
			Width = iMaxWidth;

			Height = Width;

			// The inner view is given the same size explicitly as well as being docked.
			theRepresentation.Width = Width;
			theRepresentation.Height = Height;
		}

		/// <summary>
		/// Passed on unchanged to the inner view.
		/// </summary>
		public void SetElevationMask(int iElevationMask)
		{
			theRepresentation.SetElevationMask(iElevationMask);
		}

		/// <summary>
		/// Passed on unchanged to the inner view.
		/// </summary>
		public void SetSvOutputData(gpsSvOutputData svOutputData)
		{
			theRepresentation.SetSvOutputData(svOutputData);
		}

		#region IGCUIControl members
		/// <summary>
		/// Explicit IGCUIControl implementation; this and the members below forward to the matching
		/// Control property or event unchanged.
		/// </summary>
		Point IGCUIControl.Location
		{
			get { return Location; }
			set { Location = value; }
		}

		Size IGCUIControl.Size
		{
			get { return Size; }
			set { Size= value; }
		}

		System.Drawing.Rectangle IGCUIControl.Bounds
		{ 
			get { return Bounds; }
			set { Bounds = value; }
		}

		int IGCUIControl.Width
		{
			get { return Width; }
			set { Width = value; }
		}

		int IGCUIControl.Height
		{ 
			get { return Height; }
			set { Height = value; }
		}

		bool IGCUIControl.Visible
		{ 
			get { return Visible; }
			set { Visible = value; }
		}

		bool IGCUIControl.Enabled
		{
			get { return Enabled; }
			set { Enabled = value; }
		}

		bool IGCUIControl.Capture
		{
			get { return Capture; }
			set { Capture = value; }
		}

		bool IGCUIControl.TabStop
		{ 
			get { return TabStop; }
			set { TabStop = value; }
		}

		int IGCUIControl.TabIndex
		{
			get { return TabIndex; }
			set { TabIndex = value; }
		}

		System.Drawing.Rectangle IGCUIControl.ClientRectangle
		{ 
			get { return ClientRectangle; }
		}

		event System.Windows.Forms.PaintEventHandler IGCUIControl.Paint
		{
			add { Paint += value; }
			remove { Paint -= value; }
		}

		event System.Windows.Forms.MouseEventHandler IGCUIControl.MouseMove
		{
			add { MouseMove += value; }
			remove { MouseMove -= value; }
		}

		event System.Windows.Forms.MouseEventHandler IGCUIControl.MouseDown
		{
			add { MouseDown += value; }
			remove { MouseDown -= value; }
		}

		event System.Windows.Forms.MouseEventHandler IGCUIControl.MouseUp
		{
			add { MouseUp += value; }
			remove { MouseUp -= value; }
		}

		event System.Windows.Forms.KeyEventHandler IGCUIControl.KeyDown
		{
			add { KeyDown += value; }
			remove { KeyDown -= value; }
		}

		event System.Windows.Forms.KeyEventHandler IGCUIControl.KeyUp
		{
			add { KeyUp += value; }
			remove { KeyUp -= value; }
		}
		#endregion
	}
}
