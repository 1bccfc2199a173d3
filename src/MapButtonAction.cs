namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// The action of a map button (<see cref="VGAMapButtons"/>), handed to its
    /// <c>MapButtonClicked</c> handler by the map panel or the map form.
    /// </summary>
    public enum MapButtonAction
    {
        /// <summary>zoom in one step</summary>
        zoom_in,
        /// <summary>zoom out one step</summary>
        zoom_out,
        /// <summary>zoom to the extents of all map data</summary>
        zoom_all,
        /// <summary>toggle zooming to a rectangle dragged on the map</summary>
        zoom_window,
        /// <summary>pan to the current position</summary>
        zoom_here,
        /// <summary>open the map settings</summary>
        zoom_setting,
        /// <summary>switch to or from the cross-section view</summary>
        x_section,
        /// <summary>switch to or from the vertical profile view</summary>
        v_profile,
    }
}
