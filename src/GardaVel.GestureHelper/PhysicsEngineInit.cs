/*
 * A sequential-layout struct that holds the initialisation record for a gesture physics engine.
 * The constructor zeroes every field, stores the record's marshalled byte size, and sets the
 * engine type and flags. The setter methods then fill in the transition, movement, clipping and
 * visible-region fields; they can be called in any order. Each value is stored as an unsigned or
 * byte-sized field in declaration order.
 */
namespace GardaVel.GestureHelper
{
    using System.Drawing;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Sequential layout keeps the fields in declaration order when marshalled, so reordering,
    /// adding or removing a field changes the record's layout and its size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PhysicsEngineInit
    {
        private uint size;
        private uint engineType;
        private uint engineFlags;
        private uint transitionVelocity;
        private uint transitionAngle;
        private byte xMovement;
        private byte xBoundaryBehaviour;
        private byte yMovement;
        private byte yBoundaryBehaviour;
        private uint clipLeft;
        private uint clipTop;
        private uint clipRight;
        private uint clipBottom;
        private uint viewableWidth;
        private uint viewableHeight;
        private uint initialPositionX;
        private uint initialPositionY;
        private uint itemWidth;
        private uint itemHeight;
        public PhysicsEngineInit(GestureEngineType engineType, GestureEngineFlags engineFlags)
        {
            // Assigning default first zeroes every field, so any setter that is never called
            // leaves its fields at 0.
            this = default(PhysicsEngineInit);
            // The size is taken from the marshalled layout, so it follows any change to the field
            // list.
            this.size = (uint) Marshal.SizeOf((PhysicsEngineInit) this);
            this.engineType = (uint) engineType;
            this.engineFlags = (uint) engineFlags;
        }

        public void TransitionAnimationValues(uint transitionSpeed, uint transitionAngle)
        {
            // The speed is negated before it is stored as unsigned, so for example a speed of 5
            // becomes 4294967291 and a speed of 0 stays 0.
            this.transitionVelocity = (uint) -transitionSpeed;
            this.transitionAngle = transitionAngle;
        }

        public void MovementMode(GestureMovementMode xAxisMovement, GestureMovementMode yAxisMovement, GestureBoundaryMode xAxisBoundary, GestureBoundaryMode yAxisBoundary)
        {
            // Each enum value is narrowed to a single byte, so only its low 8 bits are kept.
            this.xMovement = (byte) xAxisMovement;
            this.xBoundaryBehaviour = (byte) xAxisBoundary;
            this.yBoundaryBehaviour = (byte) yAxisBoundary;
            this.yMovement = (byte) yAxisMovement;
        }

        public void ContentBoundary(Rectangle boundaryRect)
        {
            // Right and Bottom are Left+Width and Top+Height. For example, Rectangle(0, 0, 240,
            // 320) stores 0, 0, 240 and 320, and a negative coordinate wraps to a large unsigned
            // value.
            this.clipLeft = (uint) boundaryRect.Left;
            this.clipTop = (uint) boundaryRect.Top;
            this.clipRight = (uint) boundaryRect.Right;
            this.clipBottom = (uint) boundaryRect.Bottom;
        }

        public void VisibleRegion(Size initView, Point initialPosition, Size itemSize)
        {
            this.viewableWidth = (uint) initView.Width;
            this.viewableHeight = (uint) initView.Height;
            this.initialPositionX = (uint) initialPosition.X;
            this.initialPositionY = (uint) initialPosition.Y;
            this.itemWidth = (uint) itemSize.Width;
            this.itemHeight = (uint) itemSize.Height;
        }

        public enum GestureBoundaryMode
        {
            NONE = 0,
            RUBBERBAND = 1,
            RESERVED_1 = 2
        }

        public enum GestureEngineFlags
        {
            /// <summary>
            /// This value is the top bit of the 32-bit flags once the constructor casts it to uint.
            /// </summary>
            RESERVED_1 = -2147483648,
            RESERVED_2 = 0x40000000,
            /// <summary>
            /// SYSTEMTIME is 0, meaning no flag bit is set, while USERTIME sets only bit 0.
            /// </summary>
            SYSTEMTIME = 0,
            USERTIME = 1
        }

        public enum GestureEngineType
        {
            DEFAULT = 0
        }

        public enum GestureMovementMode
        {
            DECELERATE = 0
        }
    }
}
