/*
 * Static GDI+ and Win32 drawing helpers for a Windows Forms UI: an upside-down string, one-pixel
 * 3D borders, three-pixel beveled frames and tab edges, separators, and drag outlines painted
 * straight onto a device context. The border, frame, tab and separator methods build their pens
 * from the colors passed in and dispose them before returning, so they keep nothing between calls.
 * The drag path is the only one with state. DrawDragRectangle forwards to DrawDragRectangles,
 * which builds native regions through CreateInsetRegion. It paints with the single checker brush
 * that CreateCheckerBrush creates on first use and stores in checkerBrush.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

internal class GraphicsHelper
{
    /// <summary>
    /// Translating by (2*Left+Width, 2*Top+Height) and then rotating 180 degrees maps each point
    /// (x, y) to (2*Left+Width-x, 2*Top+Height-y). This turns rect upside down onto its own area,
    /// so DrawString into rect lands in the same place, rotated. For example, with rect at (10, 20)
    /// sized 100 by 30, the corner (10, 20) maps to (100, 30).
    /// </summary>
    public static void DrawRotatedString(Graphics gr, string text, Font font, Rectangle rect, Brush brush, StringFormat sf)
    {
        System.Drawing.Drawing2D.GraphicsContainer gc = gr.BeginContainer();
        gr.TranslateTransform(rect.Left * 2 + rect.Width, rect.Top * 2 + rect.Height);
        gr.RotateTransform(180);
        gr.DrawString(text, font, brush, rect, sf);
        // EndContainer restores the transform that BeginContainer saved, so the caller's Graphics
        // is left as it was.
        gr.EndContainer(gc);
    }

    /// <summary>
    /// Draws a one-pixel outline with the lightest tint of color on the left and top and the
    /// darkest shade on the right and bottom, which reads as raised. The right and bottom lines run
    /// along rect.Right and rect.Bottom, so the outline covers Width+1 by Height+1 pixels.
    /// </summary>
    public static void DrawRaisedBorder(Graphics gr, Rectangle rect, System.Drawing.Color color)
    {
        using (System.Drawing.Pen lightPen = new System.Drawing.Pen(System.Windows.Forms.ControlPaint.LightLight(color)))
        {
            using (System.Drawing.Pen darkPen = new System.Drawing.Pen(System.Windows.Forms.ControlPaint.DarkDark(color)))
            {
                // Draw outer rectangle
                gr.DrawLine(lightPen, rect.Left, rect.Bottom, rect.Left, rect.Top);
                gr.DrawLine(lightPen, rect.Left, rect.Top, rect.Right, rect.Top);
                gr.DrawLine(darkPen, rect.Right, rect.Top, rect.Right, rect.Bottom);
                gr.DrawLine(darkPen, rect.Right, rect.Bottom, rect.Left, rect.Bottom);
            }
        }
    }

    /// <summary>
    /// Same four lines as DrawRaisedBorder with the pens swapped: dark on the left and top, light
    /// on the right and bottom.
    /// </summary>
    public static void DrawSunkenBorder(Graphics gr, Rectangle rect, System.Drawing.Color color)
    {
        using (System.Drawing.Pen lightPen = new System.Drawing.Pen(System.Windows.Forms.ControlPaint.LightLight(color)))
        {
            using (System.Drawing.Pen darkPen = new System.Drawing.Pen(System.Windows.Forms.ControlPaint.DarkDark(color)))
            {
                // Draw outer rectangle
                gr.DrawLine(darkPen, rect.Left, rect.Bottom, rect.Left, rect.Top);
                gr.DrawLine(darkPen, rect.Left, rect.Top, rect.Right, rect.Top);
                gr.DrawLine(lightPen, rect.Right, rect.Top, rect.Right, rect.Bottom);
                gr.DrawLine(lightPen, rect.Right, rect.Bottom, rect.Left, rect.Bottom);
            }
        }
    }

    /// <summary>
    /// Draws three nested one-pixel bands on each side, each band one pixel further in than the
    /// last. Nothing is drawn unless width and height are both at least 3.
    /// </summary>
    public static void DrawRaisedFrame(Graphics gr, Rectangle rect, System.Drawing.Color gradientTopTabColor, System.Drawing.Color colorTopLight, System.Drawing.Color colorBottomDark, System.Drawing.Color gradientBottomTabColor)
    {
        // Ensure we we have a real rectangle to draw
        if ((rect.Width > 2) && (rect.Height > 2))
        {
            using (System.Drawing.Pen topTabPen = new System.Drawing.Pen(gradientTopTabColor))
            {
                using (System.Drawing.Pen topLightPen = new System.Drawing.Pen(colorTopLight))
                {
                    using (System.Drawing.Pen bottomDarkPen = new System.Drawing.Pen(colorBottomDark))
                    {
                        using (System.Drawing.Pen bottomTabPen = new System.Drawing.Pen(gradientBottomTabColor))
                        {
                            int LeftX = rect.Left;
                            int TopY = rect.Top;
                            int RightX = rect.Right;
                            int BottomY = rect.Bottom;

                            // Top side
                            gr.DrawLine(topLightPen, RightX - 1, TopY, LeftX, TopY);
                            // With Left=0, Top=0, Right=10 and Bottom=10, the three top rows run
                            // from x 9 to 0 at y 0, from 8 to 1 at y 1 and from 7 to 2 at y 2, so
                            // each row starts where the matching left column does.
                            gr.DrawLine(topTabPen, RightX - 2, TopY + 1, LeftX + 1, TopY + 1);
                            gr.DrawLine(topLightPen, RightX - 3, TopY + 2, LeftX + 2, TopY + 2);
                            
                            // Left side
                            gr.DrawLine(topLightPen, LeftX, TopY, LeftX, BottomY - 1);
                            gr.DrawLine(topTabPen, LeftX + 1, TopY + 1, LeftX + 1, BottomY - 2);
                            gr.DrawLine(topLightPen, LeftX + 2, TopY + 2, LeftX + 2, BottomY - 3);

                            // Right side
                            gr.DrawLine(bottomTabPen, RightX - 1, TopY + 1, RightX - 1, BottomY - 1);
                            gr.DrawLine(bottomDarkPen, RightX - 2, TopY + 2, RightX - 2, BottomY - 2);
                            gr.DrawLine(topLightPen, RightX - 3, TopY + 3, RightX - 3, BottomY - 3);

                            // Bottom side
                            gr.DrawLine(bottomTabPen, RightX - 1, BottomY - 1, LeftX, BottomY - 1);
                            gr.DrawLine(bottomDarkPen, RightX - 2, BottomY - 2, LeftX + 1, BottomY - 2);
                            gr.DrawLine(topLightPen, RightX - 3, BottomY - 3, LeftX + 2, BottomY - 3);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Draws only three full-width horizontal rows and no sides: the top three rows when first is
    /// true, otherwise the bottom three. The size check is the same as in DrawRaisedFrame.
    /// </summary>
    public static void DrawRaisedTab(Graphics gr, Rectangle rect, System.Drawing.Color gradientTopTabColor, System.Drawing.Color colorTopLight, System.Drawing.Color colorBottomDark, System.Drawing.Color gradientBottomTabColor, bool first)
    {
        // Ensure we we have a real rectangle to draw
        if ((rect.Width > 2) && (rect.Height > 2))
        {
            using (System.Drawing.Pen topTabPen = new System.Drawing.Pen(gradientTopTabColor))
            {
                using (System.Drawing.Pen topLightPen = new System.Drawing.Pen(colorTopLight))
                {
                    using (System.Drawing.Pen bottomDarkPen = new System.Drawing.Pen(colorBottomDark))
                    {
                        using (System.Drawing.Pen bottomTabPen = new System.Drawing.Pen(gradientBottomTabColor))
                        {
                            int LeftX = rect.Left;
                            int TopY = rect.Top;
                            int RightX = rect.Right;
                            int BottomY = rect.Bottom;

                            if (first)
                            {
                                gr.DrawLine(topLightPen, RightX - 1, TopY, LeftX, TopY);
                                gr.DrawLine(topTabPen, RightX - 1, TopY + 1, LeftX, TopY + 1);
                                gr.DrawLine(topLightPen, RightX - 1, TopY + 2, LeftX, TopY + 2);
                            }
                            else
                            {
                                // From the edge inward the bottom rows are bottomTab, bottomDark
                                // and topLight, the same order as the bottom of DrawRaisedFrame
                                // but spanning the full width.
                                gr.DrawLine(bottomTabPen, RightX - 1, BottomY - 1, LeftX, BottomY - 1);
                                gr.DrawLine(bottomDarkPen, RightX - 1, BottomY - 2, LeftX, BottomY - 2);
                                gr.DrawLine(topLightPen, RightX - 1, BottomY - 3, LeftX, BottomY - 3);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Mirror of DrawRaisedFrame. Top and left use bottomDarkPen and bottomTabPen, while right and bottom use topTabPen,
    /// so the shading looks pushed in.
    /// </summary>
    public static void DrawSunkenFrame(Graphics gr, Rectangle rect, System.Drawing.Color gradientTopTabColor, System.Drawing.Color colorTopLight, System.Drawing.Color colorBottomDark, System.Drawing.Color gradientBottomTabColor)
    {
        // Ensure we we have a real rectangle to draw
        if ((rect.Width > 2) && (rect.Height > 2))
        {
            using (System.Drawing.Pen topTabPen = new System.Drawing.Pen(gradientTopTabColor))
            {
                using (System.Drawing.Pen topLightPen = new System.Drawing.Pen(colorTopLight))
                {
                    using (System.Drawing.Pen bottomDarkPen = new System.Drawing.Pen(colorBottomDark))
                    {
                        using (System.Drawing.Pen bottomTabPen = new System.Drawing.Pen(gradientBottomTabColor))
                        {
                            int LeftX = rect.Left;
                            int TopY = rect.Top;
                            int RightX = rect.Right;
                            int BottomY = rect.Bottom;

                            // Top side
                            gr.DrawLine(bottomDarkPen, RightX - 1, TopY, LeftX, TopY);
                            gr.DrawLine(bottomTabPen, RightX - 2, TopY + 1, LeftX + 1, TopY + 1);
                            gr.DrawLine(topLightPen, RightX - 3, TopY + 2, LeftX + 2, TopY + 2);

                            // Left side
                            gr.DrawLine(bottomDarkPen, LeftX, TopY, LeftX, BottomY - 1);
                            gr.DrawLine(bottomTabPen, LeftX + 1, TopY + 1, LeftX + 1, BottomY - 2);
                            gr.DrawLine(topLightPen, LeftX + 2, TopY + 2, LeftX + 2, BottomY - 3);

                            // Right side
                            gr.DrawLine(topTabPen, RightX - 1, TopY + 1, RightX - 1, BottomY - 1);
                            // Only the outermost right and bottom bands use topTabPen; the two
                            // inner bands on those sides both use topLightPen.
                            gr.DrawLine(topLightPen, RightX - 2, TopY + 2, RightX - 2, BottomY - 2);
                            gr.DrawLine(topLightPen, RightX - 3, TopY + 3, RightX - 3, BottomY - 3);

                            // Bottom side
                            gr.DrawLine(topTabPen, RightX - 1, BottomY - 1, LeftX, BottomY - 1);
                            gr.DrawLine(topLightPen, RightX - 2, BottomY - 2, LeftX + 1, BottomY - 2);
                            gr.DrawLine(topLightPen, RightX - 3, BottomY - 3, LeftX + 2, BottomY - 3);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sunken counterpart of DrawRaisedTab. With first set, the top rows run bottomDark, bottomTab,
    /// topLight from the edge inward; otherwise the bottom rows run topTab, topLight, topLight.
    /// </summary>
    public static void DrawSunkenTab(Graphics gr, Rectangle rect, System.Drawing.Color gradientTopTabColor, System.Drawing.Color colorTopLight, System.Drawing.Color colorBottomDark, System.Drawing.Color gradientBottomTabColor, bool first)
    {
        // Ensure we we have a real rectangle to draw
        if ((rect.Width > 2) && (rect.Height > 2))
        {
            using (System.Drawing.Pen topTabPen = new System.Drawing.Pen(gradientTopTabColor))
            {
                using (System.Drawing.Pen topLightPen = new System.Drawing.Pen(colorTopLight))
                {
                    using (System.Drawing.Pen bottomDarkPen = new System.Drawing.Pen(colorBottomDark))
                    {
                        using (System.Drawing.Pen bottomTabPen = new System.Drawing.Pen(gradientBottomTabColor))
                        {
                            int LeftX = rect.Left;
                            int TopY = rect.Top;
                            int RightX = rect.Right;
                            int BottomY = rect.Bottom;

                            if (first)
                            {
                                gr.DrawLine(bottomDarkPen, RightX - 1, TopY, LeftX, TopY);
                                gr.DrawLine(bottomTabPen, RightX - 1, TopY + 1, LeftX, TopY + 1);
                                gr.DrawLine(topLightPen, RightX - 1, TopY + 2, LeftX, TopY + 2);
                            }
                            else
                            {
                                gr.DrawLine(topTabPen, RightX - 1, BottomY - 1, LeftX, BottomY - 1);
                                gr.DrawLine(topLightPen, RightX - 1, BottomY - 2, LeftX, BottomY - 2);
                                gr.DrawLine(topLightPen, RightX - 1, BottomY - 3, LeftX, BottomY - 3);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// With VisualStyle.IDE the separator is one line in a dark shade of baseColor. Any other style
    /// adds a lightest-tint line beside it for an etched look. Direction.Horizontal draws a
    /// vertical line down rect.Left and Direction.Vertical draws a horizontal line along rect.Top.
    /// Any other direction value draws nothing.
    /// </summary>
    public static void DrawSeparator(Graphics gr, Crownwood.Magic.Common.VisualStyle style, Crownwood.Magic.Common.Direction direction, Rectangle rect, System.Drawing.Color baseColor)
    {
        if (style == Crownwood.Magic.Common.VisualStyle.IDE)
        {
            using (System.Drawing.Pen darkPen = new System.Drawing.Pen(System.Windows.Forms.ControlPaint.Dark(baseColor)))
            {
                switch (direction)
                {
                    case Crownwood.Magic.Common.Direction.Horizontal:
                        gr.DrawLine(darkPen, rect.Left, rect.Top, rect.Left, rect.Bottom - 1);
                        break;
                    case Crownwood.Magic.Common.Direction.Vertical:
                        gr.DrawLine(darkPen, rect.Left, rect.Top, rect.Right - 1, rect.Top);
                        break;
                }
            }
        }
        else
        {
            using (System.Drawing.Pen darkPen = new System.Drawing.Pen(System.Windows.Forms.ControlPaint.Dark(baseColor)))
            {
                using (System.Drawing.Pen lightPen = new System.Drawing.Pen(System.Windows.Forms.ControlPaint.LightLight(baseColor)))
                {
                    switch (direction)
                    {
                        case Crownwood.Magic.Common.Direction.Horizontal:
                            gr.DrawLine(darkPen, rect.Left, rect.Top, rect.Left, rect.Bottom - 1);
                            // The light line sits one pixel right of the dark one, so the pair
                            // needs a rect at least 2 pixels wide to stay inside it.
                            gr.DrawLine(lightPen, rect.Left + 1, rect.Top, rect.Left + 1, rect.Bottom - 1);
                            break;
                        case Crownwood.Magic.Common.Direction.Vertical:
                            gr.DrawLine(darkPen, rect.Left, rect.Top, rect.Right - 1, rect.Top);
                            gr.DrawLine(lightPen, rect.Left, rect.Top + 1, rect.Right - 1, rect.Top + 1);
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Wraps one rectangle in an array so the single and multiple cases share one path.
    /// </summary>
    public static void DrawDragRectangle(Rectangle rect, int width)
    {
        Rectangle[] rects = new Rectangle[1];
        rects[0] = rect;
        DrawDragRectangles(rects, width);
    }

    public static void DrawDragRectangles(Rectangle[] rects, int width)
    {
        // An empty array draws nothing. Each rectangle becomes a frame width pixels thick, or a
        // solid area when width does not fit. All of them are merged into complexRgn with
        // CombineRgn mode 3, and each temporary region is deleted right after it is merged.
        if (rects.Length > 0)
        {
            System.IntPtr complexRgn = CreateInsetRegion(rects[0], width);

            for (int r = 1; r < rects.Length; r++)
            {
                System.IntPtr newRgn = CreateInsetRegion(rects[r], width);
                NativeGdi.CombineRgn(complexRgn, complexRgn, newRgn, 3);
                NativeGdi.DeleteObject(newRgn);
            }

            // Drawing goes to the DC returned for a zero window handle rather than through a
            // Graphics object, so the rectangles are treated as coordinates on that DC.
            System.IntPtr hDC = NativeMethods.GetDC(System.IntPtr.Zero);

            NativeGdi.SelectClipRgn(hDC, complexRgn);
            NativeRect clipRect = new NativeRect();
            // GetClipBox gives the bounding box of the selected region. PatBlt covers that box
            // with raster code 5898313, while the clip region limits the painted pixels to the
            // region itself.
            NativeGdi.GetClipBox(hDC, ref clipRect);

            System.IntPtr hEvenBrush = CreateCheckerBrush();
            System.IntPtr oldBrush = NativeGdi.SelectObject(hDC, hEvenBrush);
            NativeGdi.PatBlt(hDC, clipRect.Left, clipRect.Top, clipRect.Right - clipRect.Left, clipRect.Bottom - clipRect.Top, 5898313);
            // The old brush goes back first, then the clip is cleared and the region deleted, and
            // the DC is released last. The checker brush is kept because it is cached for the next
            // call.
            NativeGdi.SelectObject(hDC, oldBrush);
            NativeGdi.SelectClipRgn(hDC, System.IntPtr.Zero);
            NativeGdi.DeleteObject(complexRgn);
            NativeMethods.ReleaseDC(System.IntPtr.Zero, hDC);
        }
    }

    /// <summary>
    /// Returns a frame-shaped region that is inset pixels thick. If inset is not positive, or the
    /// rectangle is not larger than inset, it returns the whole rectangle instead. The caller owns
    /// the returned handle.
    /// </summary>
    protected static System.IntPtr CreateInsetRegion(Rectangle masterRect, int inset)
    {
        NativeRect baseRect = new NativeRect();
        baseRect.Left = masterRect.Left;
        baseRect.Top = masterRect.Top;
        baseRect.Right = masterRect.Right;
        baseRect.Bottom = masterRect.Bottom;

        System.IntPtr bodyRegion = NativeGdi.CreateRectRgnIndirect(ref baseRect);

        if ((inset > 0) && (masterRect.Width > inset) && (masterRect.Height > inset))
        {
            // Example: masterRect (0, 0, 100, 50) with inset 4 gives an inner rectangle of (4, 4,
            // 96, 46). Combining it with the outer rectangle yields the frame.
            baseRect.Left = baseRect.Left + inset;
            baseRect.Top = baseRect.Top + inset;
            baseRect.Right = baseRect.Right - inset;
            baseRect.Bottom = baseRect.Bottom - inset;

            System.IntPtr insetRegion = NativeGdi.CreateRectRgnIndirect(ref baseRect);

            NativeRect nullRect = new NativeRect();
            nullRect.Left = 0;
            nullRect.Top = 0;
            nullRect.Right = 0;
            nullRect.Bottom = 0;

            // This empty region serves only as the destination that CombineRgn writes into.
            System.IntPtr frameRegion = NativeGdi.CreateRectRgnIndirect(ref nullRect);
            NativeGdi.CombineRgn(frameRegion, bodyRegion, insetRegion, 3);

            // Both source regions are deleted once combined, so only the returned handle is left
            // for the caller to free.
            NativeGdi.DeleteObject(bodyRegion);
            NativeGdi.DeleteObject(insetRegion);

            return frameRegion;
        }

        return bodyRegion;
    }

    protected static System.IntPtr CreateCheckerBrush()
    {
        // Builds the brush only while checkerBrush is zero and returns the cached handle on every
        // later call.
        if (checkerBrush == System.IntPtr.Zero)
        {
            System.Drawing.Bitmap patternBmp = new System.Drawing.Bitmap(8, 8, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            System.Drawing.Color white = System.Drawing.Color.FromArgb(255, 255, 255, 255);
            System.Drawing.Color black = System.Drawing.Color.FromArgb(255, 0, 0, 0);

            bool first = true;

            // first flips after every pixel and once more after each column, so each column starts
            // on the opposite color from the one before. Pixel (x, y) is therefore white when x +
            // y is even: (0,0) and (1,1) are white, (1,0) is black.
            for (int outer = 0; outer < 8; outer++)
            {
                for (int inner = 0; inner < 8; inner++)
                {
                    patternBmp.SetPixel(outer, inner, first ? white : black);
                    first = !first;
                }

                first = !first;
            }

            System.IntPtr hBmp = patternBmp.GetHbitmap();
            NativeBitmapInfo brushInfo = new NativeBitmapInfo();
            // Pattern-brush description: style 3, with the bitmap handle stored in Hatch.
            brushInfo.Style = 3;
            brushInfo.Hatch = (uint)(int)hBmp;
            checkerBrush = NativeGdi.CreateBrushIndirect(ref brushInfo);
        }

        return checkerBrush;
    }

    /// <summary>
    /// Zero means not yet created. Once set, the same brush handle serves every drag drawing.
    /// </summary>
    protected static System.IntPtr checkerBrush = System.IntPtr.Zero;
}
