/// <summary>
/// Annotations the rewrite attaches to types, methods, fields and parameters.
/// </summary>
internal class AnnotationList
{
    internal class Annotation
    {
        internal AnnotationKind Kind;
        // For UnmanagedBlob: the row in the layouts table.
        internal int Index;

        internal Annotation()
        {
        }
    }
}
