/*
 * Carries an animation identifier and its vertical and horizontal pixel positions as event data,
 * copied from an AnimateMessageInfo at construction; each value stays settable afterwards through
 * its property.
 */
using System;

namespace GardaVel.GestureHelper
{
    public class AnimateMessageArgs : EventArgs
    {
        uint animationID;
        public uint AnimationID
        {
            get { return this.animationID; }
            set { this.animationID = value; }
        }

        int vpixelPos;
        public int VPixelPos
        {
            get { return this.vpixelPos; }
            set { this.vpixelPos = value; }
        }

        int hpixelPos;
        public int HPixelPos
        {
            get { return this.hpixelPos; }
            set { this.hpixelPos = value; }
        }

        /// <summary>
        /// Reads the three fields once, so later changes to the source value do not show up here.
        /// </summary>
        public AnimateMessageArgs(AnimateMessageInfo nativeAnimateMessageInfo)
        {
            this.AnimationID = nativeAnimateMessageInfo.AnimationID;
            this.VPixelPos = nativeAnimateMessageInfo.VPixelPosition;
            this.HPixelPos = nativeAnimateMessageInfo.HPixelPosition;
        }
    }
}
