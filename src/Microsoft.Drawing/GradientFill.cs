/*
 * Fills a rectangle with a colour gradient by passing two corner vertices and one rectangle mesh
 * to a native GradientFill call on the Graphics' device context, and returns that call's result.
 */
using System;
using System.Drawing;
using Brimeto.SCS900.UI.VGA;

namespace Microsoft.Drawing
{
	public sealed class GradientFill
	{
		unsafe public static bool Fill(System.Drawing.Graphics gr, System.Drawing.Rectangle rc, System.Drawing.Color startColor, System.Drawing.Color endColor, FillDirection fillDir)
		{
			TRIVERTEX[] rcTriVertex = new TRIVERTEX[2]  
				{
					new TRIVERTEX(rc.X, rc.Y, startColor),
					new TRIVERTEX(rc.Right,rc.Bottom, endColor)
				};


			// The single mesh entry refers to vertex indices 0 and 1, which are the top-left start
			// colour and the bottom-right end colour.
			GRADIENT_RECT[] gRect = new GRADIENT_RECT[]  
				{
					new GRADIENT_RECT(0, 1)
				};
		
			IntPtr hDC;			
			hDC = gr.GetHdc();

			bool result =  Win32Helper.GradientFill(hDC, rcTriVertex, (uint)rcTriVertex.Length, gRect, (uint)gRect.Length, (uint)fillDir);
			gr.ReleaseHdc(hDC);
			return result;
		}
	}
}
