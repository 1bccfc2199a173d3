using System;
using System.Drawing;
using System.Linq;
using Brimeto.SCS900.Framework.Sounds;
using Brimeto.SCS900.Framework.WorkflowArgs;
using Brimeto.SCS900.Resources;
using Brimeto.SCS900.Resources.Strings;
using Brimeto.SCS900.Map;


namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// Light bar control to show Stop light
    /// </summary>
    public class VGAStopLightControl : VGALightbarControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public VGAStopLightControl()
        {}

        /// <summary>
        /// Repositions the control.
        /// </summary>
        /// <param name="nWidth">Width of the n.</param>
        /// <param name="nHeight">Height of the n.</param>
        public override void RepositionControl(int nWidth, int nHeight)
        {
            // The base call runs first, then one rectangle covering the whole control is appended,
            // one pixel short of the width and height.
            base.RepositionControl(nWidth, nHeight);
            //add a square with same size as control so that the whole control will light up
            m_Rectangles.Add(new Rectangle(0, 0, nWidth - 1, nHeight - 1));
            //set the size of form
            Size = new Size(nWidth, nHeight);
        }
    }

    /// <summary>
    /// Light bar control
    /// </summary>
    public class VGAOnGradeControl : VGALightbarControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public VGAOnGradeControl()
        {
            // VGA green color
            m_ActiveColor = LightbarDefaults.OnGradeColor;
        }
        /// <summary>
        /// Gets the display interval.
        /// </summary>
        /// <value>The display interval.</value>
        protected override uint DisplayInterval
        {
            // The toolbar's flash timer ticks every DisplayIntervalBase, so this control's
            // interval spans two of those ticks.
            get
            {
                // for VGA display of this control is toggled from visible to invisible
                return LightbarDefaults.DisplayIntervalBase * 2;
            }
        }

        /// <summary>
        /// Control has one rectangle
        /// </summary>
        public override int NumLightbarRect
        {
            get
            {
                // Must match the single rectangle that RepositionControl adds.
                return 1;
            }
        }

        /// <summary>
        /// Repositions the control.
        /// </summary>
        /// <param name="nWidth">Width of the n.</param>
        /// <param name="nHeight">Height of the n.</param>
        public override void RepositionControl(int nWidth, int nHeight)
        {
            base.RepositionControl(nWidth, nHeight);
            //add a green square with same size as control so that the whole control will light up
            m_Rectangles.Add(new Rectangle(0, 0, nWidth - 1, nHeight - 1));
            //set the size of form
            Size = new Size(nWidth, nHeight);
        }
    }
    /// <summary>
    /// Light bar control
    /// </summary>
    public class VGAOnFillCutControl : VGALightbarControl
    {
        /// <summary>
        /// Determines whether this instance is on cut
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is on cut; otherwise, <c>false</c>.
        /// </returns>
        private readonly bool m_IsOnCut;

        /// <summary>
        /// Gets the num lightbar rect.
        /// </summary>
        /// <value>The num lightbar rect.</value>
        public override int NumLightbarRect
        {
            get
            {
                // One rectangle per BarFractions entry. RepositionControl indexes BarFractions
                // over this same range, so the count and the fractions stay in step.
                return LightbarDefaults.BarFractions.Count();
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bIsCut">is indicator used for display of cut</param>
        public VGAOnFillCutControl(bool bIsCut)
        {
            //set the color according to type
            m_ActiveColor = bIsCut ? LightbarDefaults.FillColor : LightbarDefaults.CutColor;
            // m_IsOnCut sets the order in which RepositionControl stacks the bars and which sound
            // ProcessSound plays. ProcessSound plays nothing unless the lightbar is shown, its
            // sound is enabled and the control is flashing; the non-cut sound also needs the flash
            // to be on. Activating the control stops whatever sound is playing.
            m_IsOnCut = bIsCut;
        }

        /// <summary>
        /// Repositions the control.
        /// </summary>
        /// <param name="nWidth">Width of the n.</param>
        /// <param name="nHeight">Height of the n.</param>
        public override void RepositionControl(int nWidth, int nHeight)
        {
            // Bars are stacked downward from y = 0. The cut control takes the fractions from index
            // 0 upward, the other from the last index down, so the two mirror each other. Each bar
            // is half the control height times its fraction, truncated: nHeight 80 with a fraction
            // of 0.25 gives a 10 pixel bar. The gap after the last bar is taken off the final
            // height.
            base.RepositionControl(nWidth, nHeight);

            //get the num of lightbar
            int nLightbars = NumLightbarRect;
            //vertical position of the rectangle
            int nPosition = 0;

            //nDirection = 0, blue light bars 
            //nDirection = 1, red light bars
            int nDirection = 0;

			//direction in which the light bars are added
            nDirection = m_IsOnCut ? 1 : 0;

            //if isoncut = false then i = n-1 else i = 0
			int i = (nDirection != 0) ? 0 : (nLightbars - 1);

            //draw the rectangles
            for (; i < nLightbars && i >= 0;
				 i = (nDirection == 0) ? i - 1 : i + 1)
			{
                //calculate the height of rectangle according to form
				int nRectHeight = (int)(nHeight * LightbarDefaults.BarFractions[i] / 2);

                //add the rectangle to rectangles with dimensions. rectangle will have 
                //width = control width
                //height = 0.5* formheight * fraction of the light bar
                //x = 0
                //y = nPosition.
				m_Rectangles.Add(
                    new Rectangle(0, nPosition, nWidth - 1, nRectHeight - 1));


                //margin between rectangles
                nPosition += nRectHeight + LightbarDefaults.GapWidth;
			}

            //set the size in pixel to draw
            Size = new Size(nWidth, nPosition - LightbarDefaults.GapWidth);
        }

        /// <summary>
        /// Method called when control is active
        /// </summary>
        protected override void OnLightActive()
        {
            //stop the default sound, to play this control's sound
            BaseUIControlFactory.Instance.Application.SoundManager.StopSound();
		}


        /// <summary>
        /// Method to process sounds
        /// </summary>
        protected override void ProcessSound()
        {
            // play sound only if map option show light bar and play light bar is set
            if (MapOptionArgs.ShowLightBar.BoolValue == false
                || MapOptionArgs.PlayLightBar.BoolValue == false)
                return;
             
            // sound is only played while the control is in flashing mode
            if (FlashActive == false)
				return;

            //if the object is on cut
            if (m_IsOnCut)
            {
                //to play sound we need m_Sound to play form soundmanager of application
                BaseUIControlFactory.Instance.Application.SoundManager.PlayAsyncSound(
                    SoundType.VGAOffCutEdgeIndicatorSound);
            }
            else
            {
                //play sound only when the indicator is on
                if (IsFlashOn)
                    BaseUIControlFactory.Instance.Application.SoundManager.PlayAsyncSound(
                        SoundType.VGAHighIndicatorSound);
            }
        }
    }
}
