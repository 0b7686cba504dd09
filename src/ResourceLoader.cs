/// <summary>
/// Loads cursors, icons, bitmaps and image lists from the manifest resources of the assembly that
/// defines a given type. Every loader opens the named resource with GetManifestResourceStream and
/// builds the object from that stream. The bitmap and image-list loaders share a core that can make
/// one color transparent, taking the color from a chosen pixel of the loaded image.
/// </summary>
internal class ResourceLoader {
	public static System.Windows.Forms.Cursor LoadCursor(System.Type type, string name) {
		System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly(type);
		// The name must match an embedded resource name exactly; GetManifestResourceStream returns
		// null when none does.
		System.IO.Stream stream = assembly.GetManifestResourceStream(name);
		return new System.Windows.Forms.Cursor(stream);
	}
	public static System.Drawing.Icon LoadIcon(System.Type type, string name) {
		System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly(type);
		System.IO.Stream stream = assembly.GetManifestResourceStream(name);
		return new System.Drawing.Icon(stream);
	}
	public static System.Drawing.Icon LoadIconSized(System.Type type, string name, System.Drawing.Size size) {
		// The Icon(Icon, Size) constructor picks the image closest to size, and the loaded icon is
		// disposed once the new one is made.
		using (System.Drawing.Icon icon = ResourceLoader.LoadIcon(type, name))
			return new System.Drawing.Icon(icon, size);
	}
	public static System.Drawing.Bitmap LoadBitmap(System.Type type, string name) {
		// The point is ignored when no transparency is asked for.
		return ResourceLoader.LoadBitmapCore(type, name, false, new System.Drawing.Point(0, 0));
	}
	public static System.Drawing.Bitmap LoadBitmapTransparent(System.Type type, string name, System.Drawing.Point transparentPixel) {
		return ResourceLoader.LoadBitmapCore(type, name, true, transparentPixel);
	}
	public static System.Windows.Forms.ImageList LoadImageList(System.Type type, string name, System.Drawing.Size size) {
		return ResourceLoader.LoadImageListCore(type, name, size, false, new System.Drawing.Point(0, 0));
	}
	public static System.Windows.Forms.ImageList LoadImageListTransparent(System.Type type, string name, System.Drawing.Size size, System.Drawing.Point transparentPixel) {
		return ResourceLoader.LoadImageListCore(type, name, size, true, transparentPixel);
	}
	protected static System.Drawing.Bitmap LoadBitmapCore(System.Type type, string name, bool makeTransparent, System.Drawing.Point transparentPixel) {
		System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly(type);
		System.IO.Stream stream = assembly.GetManifestResourceStream(name);
		System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(stream);
		if (makeTransparent) {
			// The pixel must lie inside the bitmap; every pixel of its color becomes transparent,
			// so Point(0, 0) keys on the top-left color.
			System.Drawing.Color color = bitmap.GetPixel(transparentPixel.X, transparentPixel.Y);
			bitmap.MakeTransparent(color);
		}
		return bitmap;
	}
	protected static System.Windows.Forms.ImageList LoadImageListCore(System.Type type, string name, System.Drawing.Size size, bool makeTransparent, System.Drawing.Point transparentPixel) {
		System.Windows.Forms.ImageList imageList = new System.Windows.Forms.ImageList();
		imageList.ImageSize = size;
		System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly(type);
		System.IO.Stream stream = assembly.GetManifestResourceStream(name);
		System.Drawing.Bitmap strip = new System.Drawing.Bitmap(stream);
		if (makeTransparent) {
			System.Drawing.Color color = strip.GetPixel(transparentPixel.X, transparentPixel.Y);
			strip.MakeTransparent(color);
		}
		// AddStrip cuts the strip into images of ImageSize, which is why that size is set first: a
		// 160 by 16 strip with a 16 by 16 size gives 10 images.
		imageList.Images.AddStrip(strip);
		return imageList;
	}
}
