/*
 * Positions UI controls in a flowing, column-based layout: each control goes to the right of the
 * previously placed one when its percentage width still fits, and otherwise below it. The spans
 * list acts as a stack of placed controls' right edges and vertical extents. LayoutControl reads
 * and pushes it, and TrimEntries pops it when a new-line control arrives. ContentHeight grows with
 * each placed control and sets where the next full row starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.SCS900.Resources.Strings;


namespace Brimeto.SCS900.UI
{
    class ControlFlowLayout
    {
        public int OriginX { protected get; set; }
        public int OriginY { protected get; set; }
        public int AvailableWidth { protected get; set; }
        
        public int ContentHeight { get; protected set; }
        public int RightMargin { protected get; set; }
        /// <summary>
        /// The getter always returns 2, and assigned values are discarded.
        /// </summary>
        public int LineSpacing { protected get { return 2; } set { } }
        public int LeftMargin { protected get; set; }
        public int BottomMargin { protected get; set; }

        /// <summary>
        /// Each entry holds Anchor (right edge plus RightMargin, relative to OriginX) and the
        /// vertical range that a later control placed beside it may use. The last entry is the one
        /// new controls try to sit beside.
        /// </summary>
        protected System.Collections.Generic.List<SpanBounds> spans = new System.Collections.Generic.List<SpanBounds>();

        /// <summary>
        /// A positive steps pops that many entries. Zero or a negative value pops until at most
        /// -steps remain, so 0 clears them all. Remaining entries that end at or above the lowest
        /// popped bottom are then dropped, and the first one reaching past it is narrowed to start
        /// there.
        /// </summary>
        public void TrimEntries(int steps)
        {
            if (spans.Count == 0)
                return;

            int limit = OriginY;

            if (steps > 0)
            {
                while (steps > 0 && spans.Count > 0)
                {
                    var e = spans.Last();
                    limit = Math.Max(limit, e.EndValue);
                    steps--;
                    spans.Remove(e);
                }
            }
            else
            {
                while (spans.Count > -steps && spans.Count > 0)
                {
                    var e = spans.Last();
                    limit = Math.Max(limit, e.EndValue);
                    spans.Remove(e);
                }
            }

            if (spans.Count == 0)
                return;

            while (spans.Count > 0)
            {
                if (spans.Last().EndValue > limit)
                {
                    spans.Last().StartValue = limit;
                    break;
                }

                spans.Remove(spans.Last());
            }

        }

        public void LayoutControl(IGCUIControl control)
        {
            var newLine = control as IGCStaticNewLineControl;
            if (newLine != null)
            {
                TrimEntries(newLine.BackSteps);
                return;
            }

            // Controls hidden from layout take no space. VisibleInLayoutButHide keeps the space
            // but leaves Visible unchanged.
            if(control.VisibleInLayout)
            {
                if (!control.VisibleInLayoutButHide)
                    control.Visible = true;
            }
            else
            {
                control.Visible = false;
                return;
            }


            ((System.Windows.Forms.Control)control).SuspendLayout();
            // A negative AutoWidth means full width. Such a control, or any control with no span
            // to sit beside, starts a new row at the left margin below the existing content.
            if (spans.Count == 0 || control.AutoWidth < 0)
            {
                int x = OriginX + LeftMargin ;
                int y;
                if (spans.Count > 0)
                {
                    spans.Clear();
                    y = OriginY + ContentHeight - BottomMargin + LineSpacing ;
                }
                else
                    if (ContentHeight != 0)
                        y = OriginY + ContentHeight - BottomMargin + LineSpacing ;
                    else
                        y = OriginY + BottomMargin;
                
                control.Location = new System.Drawing.Point(x, y);
                if (control.AutoWidth < 0)
                    control.MaximumSize = new System.Drawing.Size(AvailableWidth - 2 * LeftMargin, control.MaximumSize.Height);
                else
                    control.MaximumSize = new System.Drawing.Size((AvailableWidth - 2 * LeftMargin) * control.AutoWidth / 100 - RightMargin, control.MaximumSize.Height);

                control.RefreshDisplay();
                // Zero-sized controls leave no span. A full-width control clears the spans so
                // nothing is placed beside it.
                if (control.Height != 0)
                    if (control.Width != 0)
                        if(control.AutoWidth >= 0)
                            spans.Add(new SpanBounds() { Anchor = LeftMargin + control.Width + RightMargin, StartValue = control.Location.Y, EndValue = control.Location.Y + control.Height });
                        else
                            spans.Clear();

            }
            else
            {
                // A percentage of the usable width: AvailableWidth 400, LeftMargin 10 and
                // AutoWidth 50 give 380*50/100 = 190.
                int columnWidth = (AvailableWidth - 2 * LeftMargin) * control.AutoWidth / 100;

                int x = OriginX;
                int y = OriginY;

                while(spans.Count > 0)
                {
                    var last = spans.Last();

                    x = OriginX + last.Anchor;
                    y = System.Math.Max(y, last.StartValue);

                    // The control fits beside the last one if the remaining width covers the
                    // column (with Anchor 200: 400-10-200 = 190 >= 190) and y is still within that
                    // control's height. Otherwise that control is popped and y moves below it.
                    if (AvailableWidth - LeftMargin - last.Anchor >= columnWidth && y < last.EndValue)
                    {
                        last.StartValue = y;
                        break;
                    }

                    spans.Remove(last);
                    y = System.Math.Max(y, last.EndValue + LineSpacing);
                }

                if(spans.Count == 0)
                {
                    // With no place beside any control, re-entering with an empty stack takes the
                    // new-row branch, which also updates ContentHeight.
                    LayoutControl(control);
                    ((System.Windows.Forms.Control)control).ResumeLayout(false);
                    return;
                }

                control.Location = new System.Drawing.Point(x, y);
                control.MaximumSize = new System.Drawing.Size(columnWidth - RightMargin, int.MaxValue);
                control.RefreshDisplay();

                if (control.Height != 0)
                    if (control.Width != 0)
                        spans.Add(new SpanBounds() { Anchor = x + control.Width + RightMargin - OriginX, StartValue = control.Location.Y, EndValue = control.Location.Y + control.Height });

            }
            // This is the control's bottom plus BottomMargin, measured from OriginY, and it never
            // shrinks.
            ContentHeight = Math.Max(ContentHeight, control.Location.Y + control.Height + BottomMargin - OriginY);
            ((System.Windows.Forms.Control)control).ResumeLayout(false);
        }
    }
}
