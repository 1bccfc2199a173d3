using Brimeto.SCS900.Resources;
using Brimeto.Notelib;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Brimeto.SCS900.UI.VGA
{
    public partial class VGAFlowLayoutDialog
	{
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (pictureBox1 != null && pictureBox1.Image != null)
                {
                    pictureBox1.Image.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
        	this.pGrandpa = new System.Windows.Forms.Panel();
        	this.pFather = new System.Windows.Forms.Panel();
        	this.lChild = new Brimeto.SCS900.UI.VGA.SmartLabel();
        	this.tabControl = new Brimeto.SCS900.UI.VGA.VGAWorkflowTabControl();
        	this.vScrolBar = new Brimeto.SCS900.UI.VGA.SmartVScrollBar();
        	this.backButton = new Brimeto.SCS900.UI.VGA.VGABitmapButton();
        	this.okButton = new Brimeto.SCS900.UI.VGA.VGABitmapButton();
        	this.cancelButton = new Brimeto.SCS900.UI.VGA.VGABitmapButton();
        	this.lUnderLine = new Brimeto.SCS900.UI.VGA.VGABitmapControl();
        	this.pGrandpa.SuspendLayout();
        	this.pFather.SuspendLayout();
        	this.SuspendLayout();
        	// 
        	// pGrandpa
        	// 
        	this.pGrandpa.BackColor = GUISettings.ControlBackgroundColor;
        	this.pGrandpa.Controls.Add(this.vScrolBar);
        	this.pGrandpa.Controls.Add(this.pFather);
        	this.pGrandpa.Location = new System.Drawing.Point(14, 15);
        	this.pGrandpa.Name = "pGrandpa";
        	this.pGrandpa.Size = new System.Drawing.Size(614, 412);
        	this.pGrandpa.Paint += new System.Windows.Forms.PaintEventHandler(this.pGrandpa_Paint);
        	this.pGrandpa.TabStop = true;
        	this.pGrandpa.TabIndex = 0;
        	// 
        	// lUnderLine
        	// 
        	this.lUnderLine.SetBitmap(BaseUIControlFactory.Instance.UISettings.GetWorkflowDividerImage(), false, "");
        	// 
        	// pFather
        	// 
        	this.pFather.BackColor = GUISettings.ControlBackgroundColor;
        	this.pFather.Controls.Add(this.lChild);
        	this.pFather.Controls.Add(this.lUnderLine);
        	this.pFather.Controls.Add(this.tabControl);
        	this.pFather.Location = new System.Drawing.Point(0, 0);
        	this.pFather.Name = "pFather";
        	this.pFather.Size = new System.Drawing.Size(580, 412);
        	this.pFather.Paint += new System.Windows.Forms.PaintEventHandler(this.pFather_Paint);
        	this.pFather.TabStop = true;
        	this.pFather.TabIndex = 0;
        	// 
        	// lChild
        	// 
        	this.lChild.FontCategory = GUISettings.FontRole.Title;
        	this.lChild.Location = new System.Drawing.Point(0, 0);
        	this.lChild.Name = "lChild";
        	this.lChild.Size = new System.Drawing.Size(580, 28);
        	// 
        	// tabControl
        	// 
        	this.tabControl.Location = new System.Drawing.Point(0, 29);
        	this.tabControl.Name = "tabControl";
        	this.tabControl.Size = new System.Drawing.Size(580, 30);
        	this.tabControl.TabStop = false;
        	// 
        	// vScrolBar
        	// 
        	this.vScrolBar.Location = new System.Drawing.Point(600, 40);
        	this.vScrolBar.Name = "vScrolBar";
        	this.vScrolBar.Size = new System.Drawing.Size(0, 0);
        	this.vScrolBar.TabStop = false;
        	this.vScrolBar.Visible = false;
        	this.vScrolBar.ValueChanged += new System.EventHandler(this.vScrollBar_ValueChanged);
        	// 
        	// backButton
        	// 
        	this.backButton.BackColor = System.Drawing.Color.DimGray;
        	this.backButton.SetBitmaps(BaseUIControlFactory.Instance.UISettings.GetEnteryKeyImage(),
        		        BaseUIControlFactory.Instance.UISettings.GetPressedEnterKeyImage(), "", false);
        	this.backButton.FontSizeSetting = GUISettings.FontRole.Normal;
        	this.backButton.ForeColor = System.Drawing.Color.White;
        	this.backButton.BackColor = GUISettings.ButtonBackgroundColor;
        	this.backButton.Location = new System.Drawing.Point(334, 435);
        	this.backButton.Name = "backButton";
        	this.backButton.Size = this.backButton.Image.Size;
        	this.backButton.HasBorder = false;
        	this.backButton.TextColor = Color.White;
        	this.backButton.TabStop = false;
        	this.backButton.Visible = false;
        	this.backButton.Click += new System.EventHandler(this.backButton_Click);
        	// 
        	// okButton
        	// 
        	this.okButton.BackColor = System.Drawing.Color.DimGray;
        	this.okButton.SetBitmaps(BaseUIControlFactory.Instance.UISettings.GetEnteryKeyImage(),
        		        BaseUIControlFactory.Instance.UISettings.GetPressedEnterKeyImage(), "", false);
        	this.okButton.FontSizeSetting = GUISettings.FontRole.Normal;
        	this.okButton.ForeColor = System.Drawing.Color.White;
        	this.okButton.BackColor = GUISettings.ButtonBackgroundColor;
        	this.okButton.Location = new System.Drawing.Point(484, 435);
        	this.okButton.Name = "okButton";
        	this.okButton.Size = this.okButton.Image.Size;
        	this.okButton.HasBorder = false;
        	this.okButton.TextColor = Color.White;
        	this.okButton.TabStop = false;
        	this.okButton.Click += new System.EventHandler(this.okButton_Click);
        	// 
        	// cancelButton
        	// 
        	this.cancelButton.BackColor = System.Drawing.Color.DimGray;
        	this.cancelButton.SetBitmaps(BaseUIControlFactory.Instance.UISettings.GetEnteryKeyImage(),
        		        BaseUIControlFactory.Instance.UISettings.GetPressedEnterKeyImage(), "", false);
        	this.cancelButton.FontSizeSetting = GUISettings.FontRole.Normal;
        	this.cancelButton.ForeColor = System.Drawing.Color.White;
        	this.cancelButton.BackColor = GUISettings.ButtonBackgroundColor;
        	this.cancelButton.Location = new System.Drawing.Point(14, 435);
        	this.cancelButton.Name = "cancelButton";
        	this.cancelButton.Size = this.cancelButton.Image.Size;
        	this.cancelButton.HasBorder = false;
        	this.cancelButton.TextColor = Color.White;
        	this.cancelButton.TabStop = false;
        	this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
        	// 
        	// VGAFlowLayoutDialog
        	// 
        	this.AutoScaleDimensions = new System.Drawing.SizeF(192.0f, 192.0f);
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        	this.BackColor = System.Drawing.Color.White;
        	this.ClientSize = new System.Drawing.Size(BaseUIControlFactory.ScreenWidth, BaseUIControlFactory.ScreenHeight);
        	this.Controls.Add(this.pGrandpa);
        	this.Controls.Add(this.backButton);
        	this.Controls.Add(this.okButton);
        	this.Controls.Add(this.cancelButton);
        	this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        	this.Location = new System.Drawing.Point(0, 0);
        	this.Name = "";
        	this.Text = "";
        	this.pGrandpa.ResumeLayout(false);
        	this.pFather.ResumeLayout(false);
        	this.ResumeLayout(false);
        }

        #endregion

        private SmartVScrollBar vScrolBar;
        private System.Windows.Forms.Panel pFather;
        protected VGABitmapButton okButton;
        protected VGABitmapButton cancelButton;
        private SmartLabel lChild;
        protected VGABitmapButton backButton;
        private System.Windows.Forms.Panel pGrandpa;
        protected VGAWorkflowTabControl tabControl;
        private VGABitmapControl lUnderLine;
    }
}
