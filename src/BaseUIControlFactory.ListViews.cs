/*
 * Builds the list-view, report and bitmap controls this factory hands out, each set up with a
 * fixed column set, visible row count and header style. It also exposes image getters that forward
 * to shared UI settings. It lists removable drive roots by walking a null-separated drive string
 * buffer, captures the active form into a bitmap, and passes bitmap scaling through to
 * GUISettings. Within this part of the class the methods share no state apart from the static
 * Instance that the image getters read from.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Brimeto.Notelib;
using Brimeto.Notelib.Units;

using Brimeto.SCS900.UI;
using Brimeto.SCS900.Data;
using Brimeto.SCS900.Resources;



namespace Brimeto.SCS900.UI.VGA
{
	public partial class BaseUIControlFactory : IGCUIFactory
	{
        #region IGCUIFactory Members

        /// <summary>
        /// Column 0 holds the code and column 1 the name; headers are clickable here, unlike the
        /// edit lists below.
        /// </summary>
        public IGCListViewControl CreateFxlCodeListControl()
        {
            VGAListViewControl control = new VGAListViewControl();

            control.ViewableItemCount = 7;
            control.ColumnHeaderStyle = ColumnHeaderStyle.Clickable;
            control.ShowColumnHeaders = true;
            control.AddColumn(SCS900Strings.Column_FXL_Code);
            control.AddColumn(SCS900Strings.Column_FXL_Name);

            ImageList imageList = new ImageList();

            // The strip is forced to 400x25 so that it divides into eight 50x25 cells; the resized
            // bitmap is owned here and disposed below.
            Brimeto.Notelib.NLSmartBitmap bitmapIcons = Brimeto.Notelib.NLGraphics.ResizePicture(SCS900Bitmaps.fxl_ListImg, new Size(400, 25), true);

            // We have to set ImageSize before we call AddToImageList(), because otherwise the 
            // the bitmap image will be stretched.
            imageList.ImageSize = new Size(50, 25);

            // Each call cuts the cell at x = 0, 50, and so on up to 350, and appends it, so image
            // index n maps to x = 50·n; reordering these lines renumbers the icons that list items
            // refer to by index.
            bitmapIcons.GetRegion(new Rectangle(0, 0, imageList.ImageSize.Width, imageList.ImageSize.Height)).AddToImageList(imageList);
            bitmapIcons.GetRegion(new Rectangle(50, 0, imageList.ImageSize.Width, imageList.ImageSize.Height)).AddToImageList(imageList);
            bitmapIcons.GetRegion(new Rectangle(100, 0, imageList.ImageSize.Width, imageList.ImageSize.Height)).AddToImageList(imageList);
            bitmapIcons.GetRegion(new Rectangle(150, 0, imageList.ImageSize.Width, imageList.ImageSize.Height)).AddToImageList(imageList);
            bitmapIcons.GetRegion(new Rectangle(200, 0, imageList.ImageSize.Width, imageList.ImageSize.Height)).AddToImageList(imageList);
            bitmapIcons.GetRegion(new Rectangle(250, 0, imageList.ImageSize.Width, imageList.ImageSize.Height)).AddToImageList(imageList);
            bitmapIcons.GetRegion(new Rectangle(300, 0, imageList.ImageSize.Width, imageList.ImageSize.Height)).AddToImageList(imageList);
            bitmapIcons.GetRegion(new Rectangle(350, 0, imageList.ImageSize.Width, imageList.ImageSize.Height)).AddToImageList(imageList);
            // Disposed only after the last region has been added; moving this earlier would make
            // the later GetRegion calls work on a disposed bitmap.
            bitmapIcons.Dispose();

            control.ImageList = imageList;
            return control;
        }

        /// <summary>
        /// Builds a five-column single-select list: name, code, the two plan coordinates in the
        /// given order, then elevation.
        /// </summary>
        public IGCListViewControl CreatePointEditListControl(Brimeto.Notelib.Units.CoordinateOrders order)
        {
            VGAListViewControl control = new VGAListViewControl();

            control.MultiSelect = false;
            control.ViewableItemCount = 7;
            control.ColumnHeaderStyle = ColumnHeaderStyle.Nonclickable;
            control.ShowColumnHeaders = true;
            control.AddColumn(SCS900Strings.Column_PointName);
            control.AddColumn(SCS900Strings.Column_PointCode);

            // Any order other than EastingNorthing puts Northing in column 2 and Easting in column
            // 3, so code that fills the rows must make the same order test.
            if (order == CoordinateOrders.EastingNorthing)
            {
                control.AddColumn(SCS900Strings.Column_Easting);
                control.AddColumn(SCS900Strings.Column_Northing);
            }
            else
            {
                control.AddColumn(SCS900Strings.Column_Northing);
                control.AddColumn(SCS900Strings.Column_Easting);
            }

            control.AddColumn(SCS900Strings.Column_Elevation);
            
            return control;
        }

        public IGCListViewControl CreateMachineEditListControl()
        {
            VGAListViewControl control = new VGAListViewControl();

            control.MultiSelect = false;
            // Shows five rows, fewer than the seven of the point edit list.
            control.ViewableItemCount = 5;
            control.ColumnHeaderStyle = ColumnHeaderStyle.Nonclickable;
            control.ShowColumnHeaders = true;
            control.AddColumn(SCS900Strings.Column_Channel);
            control.AddColumn(SCS900Strings.Column_MachineName);

            return control;
        }

        /// <summary>
        /// One column with an empty, hidden header, so the control reads as a plain choice list
        /// with eight visible rows.
        /// </summary>
        public IGCListViewControl CreateSelectChoicesListControl()
        {
            VGAListViewControl control = new VGAListViewControl();

            control.MultiSelect = false;
            control.ViewableItemCount = 8;
            control.ColumnHeaderStyle = ColumnHeaderStyle.None;
            control.ShowColumnHeaders = false;
            control.AddColumn(NLSmartString.Empty);

            return control;
        }

        public IGCReportControl CreateReportControl()
        {
            return new VGAUIReportControl();
        }

        /// <summary>
        /// These getters read from the static Instance's UISettings rather than from this object,
        /// so every factory object returns the shared instance's images.
        /// </summary>
        public Brimeto.Notelib.NLSmartBitmap GetWorkflowDividerImage()
        {
            return BaseUIControlFactory.Instance.UISettings.GetWorkflowDividerImage(); ;
        }

        public Brimeto.Notelib.NLSmartBitmap GetTargetHeightImage()
        {
            return BaseUIControlFactory.Instance.UISettings.GetTargetHeightImage();
        }

        public Brimeto.Notelib.NLSmartBitmap GetAntennaHeightImage()
        {
            return BaseUIControlFactory.Instance.UISettings.GetAntennaHeightImage();
        }

        public Brimeto.Notelib.NLSmartBitmap GetAntennaQRHeightImage()
        {
            return BaseUIControlFactory.Instance.UISettings.GetAntennaQRHeightImage();
        }

        public Brimeto.Notelib.NLSmartBitmap GetOffsetUpImage()
        {
            return BaseUIControlFactory.Instance.UISettings.GetOffsetUpImage();
        }

        public Brimeto.Notelib.NLSmartBitmap GetOffsetDownImage()
        {
            return BaseUIControlFactory.Instance.UISettings.GetOffsetDownImage();
        }

        public Brimeto.Notelib.NLSmartBitmap GetOffsetLeftImage()
        {
            return BaseUIControlFactory.Instance.UISettings.GetOffsetLeftImage();
        }

        public Brimeto.Notelib.NLSmartBitmap GetOffsetRightImage()
        {
            return BaseUIControlFactory.Instance.UISettings.GetOffsetRightImage();
        }

        public Brimeto.Notelib.NLSmartBitmap GetOffsetSurfaceUpImage()
        {
            return BaseUIControlFactory.Instance.UISettings.GetOffsetSurfaceUpImage();
        }

        public Brimeto.Notelib.NLSmartBitmap GetOffsetSurfaceDownImage()
        {
            return BaseUIControlFactory.Instance.UISettings.GetOffsetSurfaceDownImage();
        }

        public IGCBitmapControl CreateBitmapControl()
        {
            return new VGABitmapControl();
        }

        /// <summary>
        /// The switch below compares GetDriveType results against these members, and only Removable
        /// leads to a path being kept.
        /// </summary>
        public enum DriveType : uint
        {
            Unknown = 0,
            Error = 1,
            Removable = 2,
            Fixed = 3,
            Remote = 4,
            CDROM = 5,
            RAMDisk = 6
        }

        /// <summary>
        /// Returns the roots of removable drives, each ending in a backslash, or an empty list when
        /// the size query returns 0 or the fill call fails.
        /// </summary>
        public List<string> GetRemovablePaths()
        {     
            List<string> outpaths = new List<String>();
            
            // A call with zero length asks only for the size needed; the buffer is then allocated
            // to that size and filled by the second call.
            uint buffersize = GetLogicalDriveStrings(0, null);
            // The body runs at most once because it always ends in break; the while only skips the
            // work when the reported size is 0.
            while (buffersize > 0) 
            { 
                char[] drives = new  char[buffersize]; 
                uint result = GetLogicalDriveStrings(buffersize, drives);
                // result == 0 means failed call
                if (result == 0)
                    break;
                 
                uint startPos = 0;
                // The buffer holds drive roots separated by null characters, and each null ends
                // one path. For "C:\", null, "E:\", null with result 8, pos 3 yields "C:\" and
                // startPos becomes 4, then pos 7 yields "E:\".
                for (uint pos = 0; pos < result; pos++)
                {
                    //if char is not null yet
                    if (drives[pos] != 0)
                        continue;

                    string path = new string(drives, (int)startPos, (int)(pos - startPos));
                    //check drive type
                    switch (GetDriveType(path))
                    {
                        case DriveType.Removable:
                            //add path to the list
                            // Make sure it ends with slash.
                            if (path[path.Length - 1] != '\\')
                                path += "\\";
                            outpaths.Add(path);
                            break;
                        default:
                            break;
                    }

                    // Moves past the null so the next path starts at its first character.
                    startPos = pos + 1;
                }
      
                break; 
            }

            return outpaths;
        }
        #endregion
        /// <summary>
        /// Returns false when no form is active or when the capture reports failure; snapShotBuffer
        /// is passed by ref, so the caller's reference holds whatever CaptureWindow leaves in it.
        /// </summary>
        public bool TakeSnapshot(ref Brimeto.Notelib.NLSmartBitmap snapShotBuffer)
        {
            IGCForm activeForm = GetActiveForm();

            if (activeForm != null)
            {
                if (Brimeto.Notelib.NLScreenCapture.CaptureWindow(activeForm.WinForm.Handle, ref snapShotBuffer) == true)
                {
                    return true;
                }
            }

            return false;
        }

        #region Image Factories

        /// <summary>
        /// These four methods forward to GUISettings unchanged; the WithExtraScaleFactor pair
        /// passes the extra factor through as given.
        /// </summary>
        public NLSmartBitmap ScaleBitmap(NLSmartBitmap original)
        {
            return GUISettings.ScaleBitmap(original);
        }

        public NLSmartBitmap ScaleBitmapWithExtraScaleFactor(NLSmartBitmap original, double dScaleFactor)
        {
            return GUISettings.ScaleBitmapWithExtraScaleFactor(original, dScaleFactor);
        }

        public NLSmartClickableBitmap ScaleClickableBitmap(NLSmartClickableBitmap original)
        {
            return GUISettings.ScaleClickableBitmap(original);
        }

        public NLSmartClickableBitmap ScaleClickableBitmapWithExtraScaleFactor(NLSmartClickableBitmap original, double dScaleFactor)
        {
            return GUISettings.ScaleClickableBitmapWithExtraScaleFactor(original, dScaleFactor);
        }
        #endregion
    }
}
