/*
 * Builds tree-view icons for three entry types in closed and opened states. Each configured color
 * tints a gray base set, black uses the separate lfIcons set as is, and a shortcut overlay can be
 * stamped in the lower-left corner. The caller first supplies the base bitmaps, the color list and
 * the overlay bitmaps, then calls AddToIconList to append every combination to an ImageList.
 * GetNearestIconIndex later computes an image position by arithmetic rather than lookup, so it
 * depends on the same colors and the baseIndex recorded by that call. MakeIcon does the per-icon
 * work by chaining ApplyIconColor and ApplyAllOverlays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace LFSOFolderBrowser
{
    public class IconGenerator
    {
        // Types of icons
        public enum IconEntryType
        {
            /// <summary>
            /// Values 0, 1 and 2 in this order form the innermost digit of the image position in
            /// GetNearestIconIndex, and AddToIconList walks them in the same order, so reordering
            /// or adding members shifts every computed index.
            /// </summary>
            Folder,
            RecordSeries,
            RecordFolder
        }

        // State of icons
        public enum IconNodeState
        {
            /// <summary>
            /// Closed is 0 and Opened 1; the state is the second-innermost digit of the image
            /// position.
            /// </summary>
            Closed,
            Opened
        }

        // Document thumbnail overlays
        [Flags]
        public enum IconOverlays
        {
            /// <summary>
            /// Enum.GetValues yields None then Shortcut, so the plain icons are added first and the
            /// shortcut variants after them; the numeric value is the outermost digit of the image
            /// position, which relies on values counting up from 0 without gaps.
            /// </summary>
            None = 0,
            Shortcut = 1,
        }

        // Interface to return a bitmap icon depending on type of entry and state
        [IndexerName("GrayIcon")]
        public Bitmap this[IconEntryType et, IconNodeState ns]
        {
            // Reads or writes the gray base set that gets tinted; a combination never set reads as
            // null.
            get { return grayIcons.GetIcon(et, ns); }
            set { grayIcons.SetIcon(et, ns, value); }
        }

        /// <summary>
        /// Accessors for lfIcons, the set MakeIcon uses untinted when the color is black.
        /// </summary>
        public Bitmap get_ObnevioIcon(IconEntryType et, IconNodeState ns)
        {
            return lfIcons.GetIcon(et, ns);
        }

        public void set_ObnevioIcon(IconEntryType et, IconNodeState ns, Bitmap bitmap)
        {
            lfIcons.SetIcon(et, ns, bitmap);
        }

        // Default thumbnail overlays
        public Bitmap get_DefaultOverlay(IconOverlays overlayCode)
        {
            // The dictionary indexer throws KeyNotFoundException when no bitmap was set for this
            // code.
            return overlays[overlayCode];
        }

        public void set_DefaultOverlay(IconOverlays overlayCode, Bitmap bitmap)
        {
            // Replaces any bitmap already stored for the code.
            overlays[overlayCode] = bitmap;
        }

        // List of colors supported by control
        public Color[] DefaultColors
        {
            // Returns the colors in the dictionary's key enumeration order, the same order
            // AddToIconList and GetNearestDefaultColor walk.
            get
            {
                ArrayList colorList = new ArrayList();
                colorList.AddRange(colors.Keys);
                return (Color[])colorList.ToArray(typeof(Color));
            }
            set
            {
                // Assigning replaces the whole table, and each color's value is its position in
                // the array: {Red, Green} maps Red to 0 and Green to 1. A repeated color makes Add
                // throw, leaving only the entries added before it. Changing colors after
                // AddToIconList makes GetNearestIconIndex compute positions for a layout the
                // ImageList does not hold.
                colors = new Dictionary<Color, int>();
                int i = -1;
                foreach (Color c in value)
                {
                    i++;
                    colors.Add(c, i);
                }
            }
        }

        /// <summary>
        /// A value type: SetIcon called on the grayIcons or lfIcons field changes that field in
        /// place, but a copy taken into a local would not carry changes back.
        /// </summary>
        public struct BasicIcons
        {
            public Bitmap folderClosed;
            public Bitmap folderOpened;

            public Bitmap recordSeriesClosed;
            public Bitmap recordSeriesOpened;

            public Bitmap recordFolderClosed;
            public Bitmap recordFolderOpened;

            internal Bitmap GetIcon(IconEntryType entryType, IconNodeState nodeState)
            {
                // An entry type or state outside the enums matches no case and yields null.
                Bitmap returnIcon = null;
                switch (entryType)
                {
                    case IconEntryType.Folder:
                        switch (nodeState)
                        {
                            case IconNodeState.Closed:
                                returnIcon = folderClosed;
                                break;
                            case IconNodeState.Opened:
                                returnIcon = folderOpened;
                                break;
                        }

                        break;

                    case IconEntryType.RecordSeries:
                        switch (nodeState)
                        {
                            case IconNodeState.Closed:
                                returnIcon = recordSeriesClosed;
                                break;

                            case IconNodeState.Opened:
                                returnIcon = recordSeriesOpened;
                                break;
                        }

                        break;

                    case IconEntryType.RecordFolder:
                        switch (nodeState)
                        {
                            case IconNodeState.Closed:
                                returnIcon = recordFolderClosed;
                                break;

                            case IconNodeState.Opened:
                                returnIcon = recordFolderOpened;
                                break;
                        }

                        break;
                }

                return returnIcon;
            }

            /// <summary>
            /// Values outside the enums match no case, and the call changes nothing.
            /// </summary>
            internal void SetIcon(IconEntryType entryType, IconNodeState nodeState, Bitmap bitmap)
            {
                switch (entryType)
                {
                    case IconEntryType.Folder:
                        switch (nodeState)
                        {
                            case IconNodeState.Closed:
                                folderClosed = bitmap;
                                break;

                            case IconNodeState.Opened:
                                folderOpened = bitmap;
                                break;
                        }

                        break;

                    case IconEntryType.RecordSeries:
                        switch (nodeState)
                        {
                            case IconNodeState.Closed:
                                recordSeriesClosed = bitmap;
                                break;

                            case IconNodeState.Opened:
                                recordSeriesOpened = bitmap;
                                break;
                        }

                        break;

                    case IconEntryType.RecordFolder:
                        switch (nodeState)
                        {
                            case IconNodeState.Closed:
                                recordFolderClosed = bitmap;
                                break;

                            case IconNodeState.Opened:
                                recordFolderOpened = bitmap;
                                break;
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Number of images the ImageList held before the last AddToIconList call; every computed
        /// position is offset by it.
        /// </summary>
        private int baseIndex;
        private BasicIcons grayIcons;
        private BasicIcons lfIcons;
        /// <summary>
        /// Maps each default color to its position in the list given to DefaultColors.
        /// </summary>
        private Dictionary<Color, int> colors;
        private Dictionary<IconOverlays, Bitmap> overlays;

        public IconGenerator()
        {
            baseIndex = 0;
            // All six bitmaps in both sets start null until set through the indexer or
            // set_ObnevioIcon.
            grayIcons = default(BasicIcons);
            lfIcons = default(BasicIcons);
            colors = new Dictionary<Color, int>();
            overlays = new Dictionary<IconOverlays, Bitmap>();
        }

        public void AddToIconList(ref ImageList imageList)
        {
            // Recorded before adding, so positions stay correct when the list already holds other
            // images.
            baseIndex = imageList.Images.Count;

            // Add every combination of overlay, color, state and entry type
            foreach (IconOverlays overlay in Enum.GetValues(typeof(IconOverlays)))
            {
                // Loop nesting fixes the layout: overlay outermost, then color, state, and entry
                // type innermost, the digit order GetNearestIconIndex uses. With N colors the list
                // grows by 2 × N × 2 × 3 = 12N images, and by none when no colors are set.
                foreach (Color c in colors.Keys)
                {
                    // Only RGB goes into the key, two hex digits each with alpha ignored, so pure
                    // red gives FF0000 and a key such as Folder.Closed.FF0000.None.
                    string colorString = c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2");

                    foreach (IconNodeState nodeState in Enum.GetValues(typeof(IconNodeState)))
                    {
                        foreach (IconEntryType entryType in Enum.GetValues(typeof(IconEntryType)))
                        {
                            string iconDescription = string.Format(
                                "{0}.{1}.{2}.{3}",
                                entryType.ToString(),
                                nodeState.ToString(),
                                colorString,
                                overlay.ToString());

                            Bitmap iconBitmap = MakeIcon(entryType, nodeState, c, overlay);

                            imageList.Images.Add(iconDescription, iconBitmap);
                        }
                    }
                }
            }
        }

        // Search the collection of generated icons for the nearest (but not necessarily matching) icon
        public int GetNearestIconIndex(
            IconEntryType entryType,
            IconNodeState nodeState,
            Color color,
            IconOverlays overlay)
        {
            int nEntry = Enum.GetValues(typeof(IconEntryType)).Length;
            int nState = Enum.GetValues(typeof(IconNodeState)).Length;
            int nColor = colors.Count;

            int iEntry = Convert.ToInt32(entryType);
            int iState = Convert.ToInt32(nodeState);
            // With an empty color table this is 0 and the result refers to no image this class
            // added.
            int iColor = GetNearestDefaultColor(color);

            // Treats the position as a mixed-radix number with digits overlay, color, state,
            // entry. With 2 colors, Shortcut (1), color 1, Opened (1) and RecordFolder (2): 1×2+1
            // = 3, 3×2+1 = 7, 7×3+2 = 23, the last of 24 images, then baseIndex is added; checked
            // makes overflow throw OverflowException.
            int iImage = checked(Convert.ToInt32(overlay) * nColor + iColor);
            iImage = checked(iImage * nState + iState);
            iImage = checked(iImage * nEntry + iEntry);

            return checked(baseIndex + iImage);
        }

        // Return the index of the nearest color if set color doesn't match exactly
        public int GetNearestDefaultColor(Color color)
        {
            // An exact match returns its stored position.
            if (colors.ContainsKey(color))
                return colors[color];
            else
            {
                // Find the nearest color difference
                int index = -1;
                int nearestIndex = 0;
                float nearestDiff = float.MaxValue;
                // Otherwise the keys are scanned in enumeration order, counting positions the same
                // way, and the first color with the smallest squared HSB distance wins ties
                // because the comparison is strict.
                foreach (Color c in colors.Keys)
                {
                    index++;
                    float hueDiff = Math.Abs((float)(color.GetHue() - c.GetHue()));
                    // Hue is in degrees, so the gap wraps around the circle: 350 against 10 gives
                    // 340, reduced to 20.
                    hueDiff = Math.Min(hueDiff, 360 - hueDiff);
                    float satDiff = (float)(color.GetSaturation() - c.GetSaturation());
                    float briDiff = (float)(color.GetBrightness() - c.GetBrightness());

                    // Saturation and brightness differ by at most 1 while the hue gap reaches 180,
                    // so hue dominates; colors of equal hue are told apart only by saturation and
                    // brightness.
                    float diff = hueDiff * hueDiff + satDiff * satDiff + briDiff * briDiff;

                    if (diff < nearestDiff)
                    {
                        nearestDiff = diff;
                        nearestIndex = index;
                    }
                }

                // With an empty color table the loop never runs and 0 is returned.
                return nearestIndex;
            }
        }

        public Bitmap MakeIcon(IconEntryType entryType, IconNodeState nodeState, Color color, IconOverlays overlay)
        {
            Bitmap returnBitmap;

            // Only a value Color.Equals treats as Color.Black takes the lfIcons bitmap untinted;
            // every other color tints the gray bitmap.
            if (color.Equals(Color.Black))
            {
                returnBitmap = lfIcons.GetIcon(entryType, nodeState);
            }
            else
            {
                returnBitmap = grayIcons.GetIcon(entryType, nodeState);
                returnBitmap = ApplyIconColor(returnBitmap, color);
            }

            // With overlay None this returns the bitmap it was given, so for black it is the
            // stored lfIcons instance itself, not a copy.
            returnBitmap = ApplyAllOverlays(returnBitmap, overlay);

            return returnBitmap;
        }

        // Colorize a black/white or greyscale icon to a color
        private Bitmap ApplyIconColor(Bitmap input, Color color)
        {
            // An unset gray icon arrives here as null and makes this line throw
            // NullReferenceException.
            int imageWidth = input.Width;
            int imageHeight = input.Height;

            // Create a bitmap for the graphics area
            Bitmap returnBitmap = new Bitmap(imageWidth, imageHeight, PixelFormat.Format32bppArgb);

            Graphics graphics = Graphics.FromImage(returnBitmap);

            ImageAttributes imageAttributes = new ImageAttributes();

            // Copy the original image to the color area
            imageAttributes.SetColorMatrix(MakeColorMatrix(color));

            Rectangle rectangle = new Rectangle(0, 0, imageWidth, imageHeight);

            // Drawing through the ImageAttributes multiplies each pixel by the matrix while
            // copying into the new 32-bit ARGB bitmap, leaving input unchanged.
            graphics.DrawImage(
                input,
                rectangle,
                0,
                0,
                imageWidth,
                imageHeight,
                GraphicsUnit.Pixel,
                imageAttributes);

            return returnBitmap;
        }

        // Scale each color channel by the color's component, with a multiplication factor of 1
        private ColorMatrix MakeColorMatrix(Color color)
        {
            // Each factor is the target component over 255, so white becomes the target color and
            // grays become darker shades: for (255, 128, 0), a gray of 128 maps to about (128, 64,
            // 0).
            float red = (float)color.R / 255;
            float green = (float)color.G / 255;
            float blue = (float)color.B / 255;

            // Use the quick color-to-color algorithm
            float factor = 1;
            // Only diagonal entries are set, so channels are scaled independently with no mixing
            // or offset, and alpha passes through unchanged.
            ColorMatrix returnMatrix = new ColorMatrix();
            returnMatrix.Matrix00 = red * factor;
            returnMatrix.Matrix11 = green * factor;
            returnMatrix.Matrix22 = blue * factor;
            returnMatrix.Matrix33 = 1;  // Alpha blend factor
            returnMatrix.Matrix44 = 1;

            return returnMatrix;
        }

        // Overlay all thumbnail overlays on to the specified bitmap
        private Bitmap ApplyAllOverlays(Bitmap bitmap, IconOverlays overlay)
        {
            // Shortcut is tested as a bit, and its bitmap must have been registered through
            // set_DefaultOverlay or the lookup throws KeyNotFoundException.
            if ((overlay & IconOverlays.Shortcut) == IconOverlays.Shortcut)
            {
                bitmap = ApplyIconOverlay(bitmap, overlays[IconOverlays.Shortcut]);
            }

            return bitmap;
        }

        private Bitmap ApplyIconOverlay(Bitmap input, Bitmap overlay)
        {
            // Get input image dimensions
            int width = input.Width;
            int height = input.Height;

            // Get overlay image dimensions
            int overlayWidth = overlay.Width;
            int overlayHeight = overlay.Height;

            // Scale if the bitmaps share a dimension
            if (width == overlayWidth | height == overlayHeight)
            {
                // Resize overlay bitmap (should not alter original bitmap)
                overlayWidth = checked((int)Math.Round((double)width / 2));
                overlayHeight = checked((int)Math.Round((double)height / 2));
                overlay = new Bitmap(overlay, overlayWidth, overlayHeight);
            }

            // Create a new bitmap for the graphics area
            Bitmap returnBitmap = new Bitmap(input);

            // Draws onto a copy of input anchored at the bottom-left: for a 16×16 input and 8×8
            // overlay it covers x 0–7, y 8–15. An overlay taller than the input gets a negative y
            // and is clipped.
            Graphics graphics = Graphics.FromImage(returnBitmap);

            // Calculate overlay dimension in case scaling was requested
            Rectangle rectangle = new Rectangle(0, height - overlayHeight, overlayWidth, overlayHeight);

            // Draw the overlay at the designated location
            graphics.DrawImage(
                overlay,
                rectangle,
                0,
                0,
                overlayWidth,
                overlayHeight,
                GraphicsUnit.Pixel);

            return returnBitmap;
        }
    }
}
