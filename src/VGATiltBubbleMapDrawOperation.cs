using System;
using System.Drawing;
using Brimeto.SCS900.Framework.Map;

namespace Brimeto.SCS900.UI.VGA
{
  /// <summary>
  /// Draws the GNSS tilt e-bubble on the map (the map variant of <see cref="VGATiltBubbleControl"/>):
  /// the bubble at the layout's level bubble position with its minimize icon, or only the restore
  /// icon while minimized. Taps on the icons minimize and restore it, a tap on the bubble raises
  /// the drawer's Clicked event.
  /// </summary>
  public class VGATiltBubbleMapDrawOperation : IGCTiltBubbleDrawOperation, IGCMapInputHandler, IDisposable
  {
    private readonly TiltBubbleDrawer m_drawer = new TiltBubbleDrawer();

    // drawing surface position = device position + offset (the renderer's buffer and offset)
    private int m_iSurfaceOffsetX = 0;
    private int m_iSurfaceOffsetY = 0;

    public VGATiltBubbleMapDrawOperation()
    {
    }

    public void Dispose()
    {
      m_drawer.Dispose();
    }

    /// <summary>
    /// The drawer the host feeds with tilt and antenna height.
    /// </summary>
    public IGCTiltBubbleDrawer TiltBubbleDrawer
    {
      get { return m_drawer; }
    }

    /// <summary>
    /// Side of the bubble area on a map surface of the given size.
    /// </summary>
    private static int GetBubbleSide(Size surfaceSize)
    {
      // Two fifths of the shorter surface side, never under 60, in integer math: 800x480 gives 480
      // * 2 / 5 = 192, and 120x100 gives 40, raised to 60.
      return Math.Max(60, Math.Min(surfaceSize.Width, surfaceSize.Height) * 2 / 5);
    }

    /// <summary>
    /// The bubble area in device (map frame) coordinates.
    /// </summary>
    public Rectangle GetBubbleRect(Size surfaceSize)
    {
      int side = GetBubbleSide(surfaceSize);
      // Clamps the layout position so the square stays on the surface: width 800 and side 192
      // allow x up to 608. On a surface narrower than the side, x becomes 0 and the square runs
      // past the right edge.
      int x = Math.Max(0, Math.Min(BaseUIControlFactory.LevelBubbleX, surfaceSize.Width - side));
      int y = Math.Max(0, Math.Min(BaseUIControlFactory.LevelBubbleY, surfaceSize.Height - side));
      return new Rectangle(x, y, side, side);
    }

    #region IGCMapGraphicDrawOperations
    public void Draw(IGCMapGraphicDrawer drawer)
    {
      Size surfaceSize = drawer.GetDrawingSurfaceSize();
      // The offset is kept from the last Draw so HandleTap maps device taps onto the same surface
      // coordinates; before the first Draw it is 0.
      m_iSurfaceOffsetX = drawer.GetOffsetX() - drawer.GetTransformer().GetBufferDeviceX();
      m_iSurfaceOffsetY = drawer.GetOffsetY() - drawer.GetTransformer().GetBufferDeviceY();

      Rectangle rect = GetBubbleRect(surfaceSize);
      rect.Offset(m_iSurfaceOffsetX, m_iSurfaceOffsetY);
      m_drawer.Paint(drawer.GetDrawingSurface(), rect, false);
    }

    public IGCMapInputHandler InputHandler
    {
      get { return this; }
    }
    #endregion

    #region IGCMapInputHandler
    /// <summary>
    /// A tap on the map at device position (x, y).
    /// </summary>
    /// <returns>true when the tap was on the bubble or its icons</returns>
    public bool HandleTap(int x, int y, bool doubleTap)
    {
      int sx = x + m_iSurfaceOffsetX;
      int sy = y + m_iSurfaceOffsetY;

      // While minimized only the restore icon reacts; any other tap returns false and is left to
      // the map.
      if (Brimeto.SCS900.UI.VGA.TiltBubbleDrawer.bMinimizeLevelBubble)
        return m_drawer.HandleRestoreIconClicked(sx, sy);

      // The minimize icon is tested before the level area, so a tap on it is never also taken as a
      // bubble click.
      if (m_drawer.HandleMinimizeIconClicked(sx, sy))
        return true;

      if (!m_drawer.HandleLevelAreaClicked(sx, sy))
        return false;

      m_drawer.HandleBubbleClicked(sx, sy);
      return true;
    }
    #endregion
  }
}
