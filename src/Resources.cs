/// <summary>
/// Reads resources embedded in the assembly that defines the type named by typeName, as raw bytes,
/// a stream or bitmaps. Each method looks the assembly up again through Type.GetType. The list
/// overloads build one bitmap per name, prefixed by prefix, and rethrow any exception unchanged, so
/// a failure on one name ends the whole load.
/// </summary>
internal class Resources {
    private static string typeName = Strings.ResourceTypeName();
    internal static byte[] ReadBytes(string name) {
        System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly(System.Type.GetType(typeName));
        System.IO.Stream stream = assembly.GetManifestResourceStream(name);
        // The stream's full Length is read in one call, and the using block disposes the
        // InputStream when the read returns.
        using (InputStream input = new InputStream(stream))
            return input.ReadBytes((int)stream.Length);
    }
    internal static System.IO.Stream OpenStream(string name) {
        System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly(System.Type.GetType(typeName));
        // The stream is returned open, and the caller is responsible for closing it.
        return assembly.GetManifestResourceStream(name);
    }
    internal static System.Drawing.Bitmap LoadBitmap(string name) {
        System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly(System.Type.GetType(typeName));
        System.IO.Stream stream = assembly.GetManifestResourceStream(name);
        // The stream is not closed here; a Bitmap built from a stream needs that stream for as
        // long as the bitmap is in use.
        return new System.Drawing.Bitmap(stream);
    }
    internal static System.Drawing.Bitmap[] LoadBitmaps(string prefix, string[] names) {
        System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly(System.Type.GetType(typeName));
        System.Drawing.Bitmap[] bitmaps = new System.Drawing.Bitmap[names.Length];
        for (int i = 0; i < names.Length; i++) {
            try {
                System.IO.Stream stream = assembly.GetManifestResourceStream(prefix + names[i]);
                bitmaps[i] = new System.Drawing.Bitmap(stream);
            } catch {
                throw;
            }
        }
        return bitmaps;
    }
    internal static System.Drawing.Bitmap[] LoadBitmaps(string prefix, System.Collections.ArrayList names) {
        System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly(System.Type.GetType(typeName));
        System.Drawing.Bitmap[] bitmaps = new System.Drawing.Bitmap[names.Count];
        for (int i = 0; i < names.Count; i++) {
            string name = (string)names[i];
            try {
                System.IO.Stream stream = assembly.GetManifestResourceStream(prefix + name);
                bitmaps[i] = new System.Drawing.Bitmap(stream);
            } catch {
                throw;
            }
        }
        return bitmaps;
    }
    public Resources() {
    }
}
