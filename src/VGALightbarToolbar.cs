/*
 * Drives a three-light toolbar from a single cut/fill value. A positive value outside tolerance
 * lights vgaOrientationCtrl, a negative one lights vgaOnFillCutCtrl, and a value within the
 * configured tolerances lights vgaOnGradeCtrl and can loop a tolerance sound.
 * OnDataItemCutFillChanged only stores the latest value; the lights change on ticks of flashTimer,
 * which RefreshDisplay starts and DestroyLightBarControls stops. Each tick runs the cut check,
 * then the fill check if no cut light was shown, then the on-grade update on every other tick.
 * IsCoarseOrFine is the shared tolerance test, and its closeProximity result decides whether an
 * active light flashes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Brimeto.SCS900.Testing.API;
using Brimeto.Notelib;
using Brimeto.SCS900.Framework;
using Brimeto.SCS900.Framework.Utilities;
using Brimeto.SCS900.Framework.WorkflowArgs;
using Brimeto.SCS900.Framework.Sounds;
using Brimeto.SCS900.Data.DataManagement;


namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// Toolbar showing the on grade, cut and fill lights of the lightbar.
    /// </summary>
    public class VGALightbarToolbar : VGAToolbar, IGCUIControl, ILightbar, IDataItemCutFillChangeListner
    {
        #region Fields

        /// <summary>
        /// Width of the band just past a tolerance limit, in the units of the cut/fill value, in
        /// which an out-of-tolerance light flashes. It is public, static and not readonly, so a
        /// change applies to every toolbar instance.
        /// </summary>
        public static double CLOSE_PROXIMITY = 0.3;
        /// <summary>
        /// Ticks per half of the flash cycle. flashCounter cycles from 0 to 2*flashFrequency-1, so
        /// with 2 it runs 0,1,2,3 and the on-grade update runs on 0 and 2, every other tick.
        /// </summary>
        private static ushort flashFrequency = 2;          
        private System.ComponentModel.IContainer components;
        private VGAOnGradeControl vgaOnGradeCtrl;
        /// <summary>
        /// Latest value from OnDataItemCutFillChanged. Positive counts as cut, negative as fill,
        /// and zero as neither; every reader first checks it with NLConstants.IsMissingValue.
        /// </summary>
        private double cutFillValue = -9.99e+27;
        private VGAOnFillCutControl vgaOnFillCutCtrl;
        /// <summary>
        /// Built with true, this is the light this class drives for positive (cut) values, while
        /// vgaOnFillCutCtrl, built with false, is driven by negative values.
        /// </summary>
        private VGAOnFillCutControl vgaOrientationCtrl;
        private Timer flashTimer;
        /// <summary>
        /// Position in the flash cycle; it is reset to 0 whenever the timer is started or the
        /// controls are destroyed.
        /// </summary>
        private ushort flashCounter = 0;

        #endregion
        #region Operation

        /// <summary>
        /// InitializeComponent runs first because it creates the components container that Dispose
        /// checks.
        /// </summary>
        public VGALightbarToolbar()
        {
            // This call is required by the Win Form Designer
            InitializeComponent();

            vgaOnGradeCtrl = new VGAOnGradeControl();
            vgaOnFillCutCtrl = new VGAOnFillCutControl(false);
            vgaOrientationCtrl = new VGAOnFillCutControl(true);

            AddControl(vgaOnGradeCtrl);
            AddControl(vgaOnFillCutCtrl);
            AddControl(vgaOrientationCtrl);            

            Orientation = ToolbarOrientation.Horizontal;

		    // The timer is created disabled, so no light updates happen until RefreshDisplay calls
		    // ResetFlashTimer.
		    flashTimer = TimerManager.CreateTimer(TimerType.StatusZonePeriodicRefresh);
            flashTimer.Tick += new System.EventHandler(flashTimer_Tick);
            flashTimer.Interval = (int)LightbarDefaults.DisplayIntervalBase;
            flashTimer.Enabled = false;
            flashCounter = 0;
        }

        /// <summary>
        /// Stops flashing, releases the bitmaps of all three lights and silences any looping sound.
        /// The timer stays stopped until the next RefreshDisplay restarts it with the counter at 0.
        /// </summary>
        public void DestroyLightBarControls()
        {
            flashTimer.Enabled = false;
            vgaOnFillCutCtrl.DestroyControlBitmaps();
            vgaOrientationCtrl.DestroyControlBitmaps();
            vgaOnGradeCtrl.DestroyControlBitmaps();
            flashCounter = 0;
            BaseUIControlFactory.Instance.Application.SoundManager.StopSound();
        }

        #endregion
        #region IDataItemCutFillChangeListner Members

        /// <summary>
        /// Only stores the value. The lights catch up on the next flashTimer tick, so a change
        /// shows up to one timer interval later.
        /// </summary>
        public void OnDataItemCutFillChanged(object sender, CutFillChangeEventArgs e)
        {
            cutFillValue = e.CutFill;
        }

        #endregion
        #region UI Drawing Methods

        /// <summary>
        /// Paints the whole toolbar area light gray after the base paint.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint (e);
            using (Brush brush = new SolidBrush(Color.LightGray))
            {
                e.Graphics.FillRectangle(brush, new Rectangle(0, 0, Width, Height));
            }
        }

        /// <summary>
        /// Refresh display with new settings
        /// </summary>
        public override void RefreshDisplay()
        {
            ResetFlashTimer();

            // The toolbar takes the InsetOuter fraction of the screen width and the maximum
            // toolbar height; the child sizes are derived from these.
            int width = (int)(BaseUIControlFactory.ScreenWidth * LightbarDefaults.InsetOuter);
            int height = BaseUIControlFactory.MaxToolbarHeight;

            // xPos and yPos leave GapWidth margins: two gaps across and four gaps down.
            int xPos = width - LightbarDefaults.GapWidth * 2;
            int yPos = height - 4 * LightbarDefaults.GapWidth;
            
            // Resize controls relative to each other
            vgaOnFillCutCtrl.RepositionControl(xPos, yPos);
            vgaOrientationCtrl.RepositionControl(xPos, yPos);
            // The on-grade light gets yPos minus the heights of the other two, so those two must
            // be repositioned first. For example, GapWidth 2 and height 100 give yPos 92, and if
            // the other two come out 20 high each, 52 is passed for the on-grade control.
            vgaOnGradeCtrl.RepositionControl(xPos, yPos - (vgaOnFillCutCtrl.Height + vgaOrientationCtrl.Height));

            // Stack the controls from top to bottom
            int yOffset = LightbarDefaults.GapWidth;
            // The lights stack top to bottom as vgaOrientationCtrl, vgaOnGradeCtrl,
            // vgaOnFillCutCtrl, each separated by GapWidth. With gap 2 and heights 20, 52 and 20
            // they land at y = 2, 24 and 78.
            vgaOrientationCtrl.Location = new Point(1, yOffset);
            yOffset += vgaOrientationCtrl.Height + LightbarDefaults.GapWidth;
            vgaOnGradeCtrl.Location = new Point(1, yOffset);
            yOffset += vgaOnGradeCtrl.Height + LightbarDefaults.GapWidth;
            vgaOnFillCutCtrl.Location = new Point(1, yOffset);   

            ResizeWithBorder(new Size(width, height));
        }

        /// <summary>
        /// Start the timer that toggles the flash controls if it is not running.
        /// </summary>
        private void ResetFlashTimer()
        {
            // The timer starts only when it is stopped, so repeated RefreshDisplay calls do not
            // reset the flash phase in mid-cycle.
            if (flashTimer.Enabled == false)
            {
                flashTimer.Enabled = true;
                flashCounter = 0;
            }
        }

        /// <summary>
        /// Method to flash the lightbar on and off when necessary.
        /// </summary>
        private void flashTimer_Tick(object sender, System.EventArgs e)
        {
            // With no usable value, all lights go out and the sound stops.
            if (NLConstants.IsMissingValue(cutFillValue))
            {
                TurnOffLights();
            }
            else if (UpdateCutLights() == false && UpdateFillLights() == false)
            {
                // Reached only when neither a cut nor a fill light is shown. Because &&
                // short-circuits, UpdateFillLights runs only after UpdateCutLights returned false,
                // and the on-grade update with its sound start runs only on counter values 0 and
                // 2.
                if (flashCounter % flashFrequency == 0)
                {
                    UpdateOnGradeLights();
                }
            }
            
            // Increment the flipflop counter and reset when we reach max
            flashCounter = (ushort)((flashCounter + 1) % (flashFrequency * 2));
        }

        /// <summary>
        /// Show the cut light when the cut is outside tolerance.
        /// </summary>
        /// <returns>true if the cut light is shown</returns>
        private bool UpdateCutLights()
        {
            bool closeProximity;
            bool withinTolerance = IsCoarseOrFine(out closeProximity);

            // A positive value outside tolerance shows vgaOrientationCtrl. On the tick that first
            // turns it on, flashing is not considered; from the next tick it flashes while the
            // value is within CLOSE_PROXIMITY of HighTolerance and stops flashing once farther
            // away.
            if (LightBarUpNC == true && withinTolerance == false)
            {
                if (vgaOnGradeCtrl.LightActive == true)
                {
                    vgaOnGradeCtrl.LightActive = false;
                }

                if (vgaOrientationCtrl.LightActive == false)
                {
                    vgaOrientationCtrl.LightActive = true;
                }
                else if (closeProximity == true)
                {
                    if (vgaOrientationCtrl.FlashActive == false)
                    {
                        vgaOrientationCtrl.FlashActive = true;
                    }

                    // Requests a repaint on every tick while close, even when FlashActive was
                    // already set.
                    vgaOrientationCtrl.Invalidate();
                }
                else if (vgaOrientationCtrl.FlashActive == true)
                {
                    vgaOrientationCtrl.FlashActive = false;
                }

                if (vgaOnFillCutCtrl.LightActive == true)
                {
                    vgaOnFillCutCtrl.LightActive = false;
                }

                return true;
            }

            // Not a cut outside tolerance, so this light goes off, along with whichever other
            // light the current value rules out. UpdateFillLights then sets the remaining light.
            if (vgaOrientationCtrl.LightActive == true)
            {
                vgaOrientationCtrl.LightActive = false;
            }

            if (withinTolerance == true)
            {
                if (vgaOnFillCutCtrl.LightActive == true)
                {
                    vgaOnFillCutCtrl.LightActive = false;
                }
            }
            else if (vgaOnGradeCtrl.LightActive == true)
            {
                vgaOnGradeCtrl.LightActive = false;
            }

            return false;
        }

        /// <summary>
        /// Show the fill light when the fill is outside tolerance.
        /// </summary>
        /// <returns>true if the fill light is shown</returns>
        private bool UpdateFillLights()
        {
            bool closeProximity;
            bool withinTolerance = IsCoarseOrFine(out closeProximity);

            // Mirrors UpdateCutLights for a negative value outside tolerance. It lights
            // vgaOnFillCutCtrl and flashes it while the value's magnitude is within
            // CLOSE_PROXIMITY of LowTolerance.
            if (LightBarDownFN == true && withinTolerance == false)
            {
                if (vgaOnGradeCtrl.LightActive == true)
                {
                    vgaOnGradeCtrl.LightActive = false;
                }

                if (vgaOnFillCutCtrl.LightActive == false)
                {
                    vgaOnFillCutCtrl.LightActive = true;
                }
                else if (closeProximity == true)
                {
                    if (vgaOnFillCutCtrl.FlashActive == false)
                    {
                        vgaOnFillCutCtrl.FlashActive = true;
                    }

                    vgaOnFillCutCtrl.Invalidate();
                }
                else if (vgaOnFillCutCtrl.FlashActive == true)
                {
                    vgaOnFillCutCtrl.FlashActive = false;
                }

                if (vgaOrientationCtrl.LightActive == true)
                {
                    vgaOrientationCtrl.LightActive = false;
                }

                return true;
            }

            if (vgaOnFillCutCtrl.LightActive == true)
            {
                vgaOnFillCutCtrl.LightActive = false;
            }

            // Unlike the fallback in UpdateCutLights, this one switches lights on: the on-grade
            // light when within tolerance, otherwise vgaOrientationCtrl. The on-grade light
            // therefore comes on at once, while the sound waits for UpdateOnGradeLights on an even
            // counter.
            if (withinTolerance == true)
            {
                if (vgaOnGradeCtrl.LightActive == false)
                {
                    vgaOnGradeCtrl.LightActive = true;
                }
            }
            else if (vgaOrientationCtrl.LightActive == false)
            {
                vgaOrientationCtrl.LightActive = true;
            }

            return false;
        }

        /// <summary>
        /// Show the on grade light and play the on grade sound when within tolerance.
        /// </summary>
        private void UpdateOnGradeLights()
        {
            bool closeProximity;
            bool withinTolerance = IsCoarseOrFine(out closeProximity);

            // When close to the limit, only FlashActive is set and LightActive is left alone;
            // farther away, LightActive is set and FlashActive is left alone.
            if (withinTolerance == false)
            {
                if (vgaOnGradeCtrl.LightActive == true)
                {
                    vgaOnGradeCtrl.LightActive = false;
                }

                if (LightBarUpNC == true)
                {
                    if (closeProximity == true)
                    {
                        if (vgaOrientationCtrl.FlashActive == false)
                        {
                            vgaOrientationCtrl.FlashActive = true;
                        }
                    }
                    else if (vgaOrientationCtrl.LightActive == false)
                    {
                        vgaOrientationCtrl.LightActive = true;
                    }
                }
                else
                {
                    if (closeProximity == true)
                    {
                        if (vgaOnFillCutCtrl.FlashActive == false)
                        {
                            vgaOnFillCutCtrl.FlashActive = true;
                        }
                    }
                    else if (vgaOnFillCutCtrl.LightActive == false)
                    {
                        vgaOnFillCutCtrl.LightActive = true;
                    }
                }

                return;
            }

            if (vgaOnGradeCtrl.LightActive == false)
            {
                vgaOnGradeCtrl.LightActive = true;
            }

            if (vgaOrientationCtrl.LightActive == true)
            {
                vgaOrientationCtrl.LightActive = false;
            }

            if (vgaOnFillCutCtrl.LightActive == true)
            {
                vgaOnFillCutCtrl.LightActive = false;
            }

            // The tolerance sound loops only when both map options are set. The IsLooping check
            // keeps a loop that is already playing from being restarted on each even tick.
            if (MapOptionArgs.ShowLightBar.BoolValue &&
                MapOptionArgs.PlayLightBar.BoolValue &&
                BaseUIControlFactory.Instance.Application.SoundManager.IsLooping(SoundType.ToleranceVibration) == false)
            {
                BaseUIControlFactory.Instance.Application.SoundManager.PlayLoop(SoundType.ToleranceVibration);
            }
        }

        /// <summary>
        /// Turn off all lights and stop the sound.
        /// </summary>
        private void TurnOffLights()
        {
            if (vgaOnGradeCtrl.LightActive == true)
            {
                vgaOnGradeCtrl.LightActive = false;
            }

            if (vgaOnFillCutCtrl.LightActive == true)
            {
                vgaOnFillCutCtrl.LightActive = false;
            }

            if (vgaOrientationCtrl.LightActive == true)
            {
                vgaOrientationCtrl.LightActive = false;
            }

            // Stopping here ends any on-grade loop once the value is missing.
            BaseUIControlFactory.Instance.Application.SoundManager.StopSound();
        }
        #endregion
        #region Internal Properties

        /// <summary>
        /// Check whether the current value is a cut
        /// </summary>
        private bool LightBarUpNC
        {
            get
            {
                if (NLConstants.IsMissingValue(cutFillValue))
                {
                    return false;
                }

                // Zero counts as neither cut nor fill, so LightBarUpNC and LightBarDownFN are both
                // false for it.
                return cutFillValue > 0;
            }
        }

        /// <summary>
        /// Check whether the current value is a fill
        /// </summary>
        private bool LightBarDownFN
        {
            get
            {
                if (NLConstants.IsMissingValue(cutFillValue))
                {
                    return false;
                }

                return cutFillValue < 0;
            }
        }

        #endregion
        #region Protected Methods

        /// <summary>
        /// Check whether error is within tolerance ranges
        /// </summary>
        private bool IsWithinTolerance
        {
            get
            {
                bool returnValue;
                // Same test as IsCoarseOrFine, with the close-proximity result discarded.
                return IsCoarseOrFine(out returnValue);
            }
        }

        /// <summary>
        /// Helper.
        /// </summary>
        /// <param name="closeProximity">true if outside tolerance but close to it</param>
        /// <returns>true if within tolerance</returns>
        private bool IsCoarseOrFine(out bool closeProximity)
        {
            // closeProximity stays false for a missing value and for any value within tolerance.
            closeProximity = false;

            if (NLConstants.IsMissingValue(cutFillValue))
            {
                return false;
            }

            // A positive or zero value is compared with HighTolerance; a negative one is compared
            // by its magnitude with LowTolerance.
            double upperTolerance = MeasurementSettingWorkflowArgs.HighTolerance.DoubleValue;
            double lowerTolerance = MeasurementSettingWorkflowArgs.LowTolerance.DoubleValue;

            int decimals = 3;
            double multiple = Math.Pow(10, decimals);

            if (LightBarDownFN == true)
            {
                double fillValue = Math.Abs(cutFillValue);

                if (fillValue < lowerTolerance)
                {
                    return true;
                }

                // Rounds the distance past the limit to three decimals as floor(x*1000+0.5)/1000,
                // so a value past the limit by less than 0.0005 still counts as within. For
                // example, LowTolerance 0.05 and value -0.0504 give 0.4+0.5, floored to 0, so the
                // value is within tolerance.
                double errorLowTol = Math.Floor(Math.Abs(fillValue - lowerTolerance) * multiple + 0.5) / multiple;

                if (errorLowTol < Math.Pow(10, -decimals))
                {
                    return true;
                }

                // For example, with LowTolerance 0.05, the value -0.2 is past the limit but below
                // 0.35, so it is close; -0.5 is not.
                closeProximity = fillValue < lowerTolerance + VGALightbarToolbar.CLOSE_PROXIMITY;
                return false;
            }

            if (cutFillValue < upperTolerance)
            {
                return true;
            }

            // The cut side uses the same rounding. For example, HighTolerance 0.05 and value 0.052
            // give floor(2.5)/1000 = 0.002, so the value is out of tolerance, and it is close
            // because 0.052 is below 0.35.
            double errorHighTol = Math.Floor(Math.Abs(cutFillValue - upperTolerance) * multiple + 0.5) / multiple;

            if (errorHighTol < Math.Pow(10, -decimals))
            {
                return true;
            }

            closeProximity = cutFillValue < upperTolerance + VGALightbarToolbar.CLOSE_PROXIMITY;
            return false;
        }

        #endregion

        #region IGCUIControl Members

        /// <summary>
        /// Each explicit IGCUIControl property forwards straight to the inherited Control member,
        /// so callers holding the interface see the same state as the control itself.
        /// </summary>
        Point IGCUIControl.Location
        {
            get
            {
                return base.Location;
            }
            set
            {
                base.Location = value;
            }
        }
        Size IGCUIControl.Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                base.Size = value;
            }
        }
        Rectangle IGCUIControl.Bounds
        {
            get
            {
                return base.Bounds;
            }
            set
            {
                base.Bounds = value;
            }
        }
        int IGCUIControl.Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                base.Width = value;
            }
        }
        int IGCUIControl.Height
        {
            get
            {
                return base.Height;
            }
            set
            {
                base.Height = value;
            }
        }
        bool IGCUIControl.Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }
        bool IGCUIControl.Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }
        bool IGCUIControl.Capture
        {
            get
            {
                return base.Capture;
            }
            set
            {
                base.Capture = value;
            }
        }
        bool IGCUIControl.TabStop
        {
            get
            {
                return base.TabStop;
            }
            set
            {
                base.TabStop = value;
            }
        }
        int IGCUIControl.TabIndex
        {
            get
            {
                return base.TabIndex;
            }
            set
            {
                base.TabIndex = value;
            }
        }
        Rectangle IGCUIControl.ClientRectangle
        {
            get
            {
                return base.ClientRectangle;
            }
        }

        /// <summary>
        /// The interface events add and remove handlers on the control's own events, so a handler
        /// subscribed through IGCUIControl is removed the same way.
        /// </summary>
        event PaintEventHandler IGCUIControl.Paint
        {
            add
            {
                this.Paint += value;
            }
            remove
            {
                this.Paint -= value;
            }
        }
        event MouseEventHandler IGCUIControl.MouseMove
        {
            add
            {
                this.MouseMove += value;
            }
            remove
            {
                this.MouseMove -= value;
            }
        }
        event MouseEventHandler IGCUIControl.MouseDown
        {
            add
            {
                this.MouseDown += value;
            }
            remove
            {
                this.MouseDown -= value;
            }
        }
        event MouseEventHandler IGCUIControl.MouseUp
        {
            add
            {
                this.MouseUp += value;
            }
            remove
            {
                this.MouseUp -= value;
            }
        }
        event KeyEventHandler IGCUIControl.KeyDown
        {
            add
            {
                this.KeyDown += value;
            }
            remove
            {
                this.KeyDown -= value;
            }
        }
        event KeyEventHandler IGCUIControl.KeyUp
        {
            add
            {
                this.KeyUp += value;
            }
            remove
            {
                this.KeyUp -= value;
            }
        }


        #endregion

        #region VS Generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = AutoScaleMode.Dpi;
		}

        #endregion
        #region Cleanup

        /// <summary>
        /// Any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing && (components != null))
            {
                // Detaching the tick handler keeps the timer from calling flashTimer_Tick on a
                // disposed toolbar. Removing a newly created delegate works because delegates to
                // the same method and target compare equal.
                flashTimer.Tick -= new System.EventHandler(flashTimer_Tick);
                components.Dispose();
            }
            base.Dispose(disposing);
        }        
        #endregion
    }
}
