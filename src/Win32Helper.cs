using System;
using System.Runtime.InteropServices;
using Microsoft.Drawing;

namespace Brimeto.SCS900.UI.VGA
{
    public sealed class Win32Helper
    {
        /// <summary>
        /// The kernel32.
        /// </summary>
        public const string Kernel32 = "Msimg32.dll";
        /// <summary>
        /// The user32.
        /// </summary>
        public const string User32 = "user32.dll";
        /// <summary>
        /// Gradient fill rect h.
        /// </summary>
        public const int GRADIENT_FILL_RECT_H = 0x00000000;
        /// <summary>
        /// Gradient fill rect v.
        /// </summary>
        public const int GRADIENT_FILL_RECT_V = 0x00000001;
        /// <summary>
        /// Gradient fill.
        /// </summary>
        /// <param name="hdc">Device context.</param>
        /// <param name="pVertex">Pointer to a set of TRIVERTEX structures that contain vertex information for the rectangles or triangle.</param>
        /// <param name="dwNumVertex">Number of vertices in the array pointed to by the pVertex parameter.</param>
        /// <param name="pMesh">Pointer to an array that contains rectangle or triangle indexes into the vertex array pointed to by pVertex.</param>
        /// <param name="dwNumMesh">Specifies the number of elements in the array pointed to by pMesh.</param>
        /// <param name="dwMode">Specifies the fill mode.</param>
        [DllImport(Kernel32, EntryPoint = "GradientFill")]
        public static extern bool GradientFill(IntPtr hdc, TRIVERTEX[] pVertex, uint dwNumVertex, GRADIENT_RECT[] pMesh, uint dwNumMesh, uint dwMode);
        /// <summary>
        /// Hide caret.
        /// </summary>
        /// <param name="hwnd">Window handle.</param>
        [DllImport(User32, EntryPoint="HideCaret")]
        public static extern bool HideCaret(IntPtr hwnd);
        /// <summary>
        /// Show caret.
        /// </summary>
        /// <param name="hwnd">Window handle.</param>
        [DllImport(User32, EntryPoint = "ShowCaret")]
        public static extern bool ShowCaret(IntPtr hwnd);
    }
}
