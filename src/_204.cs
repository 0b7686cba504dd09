/// <summary>
/// A two-dimensional initializer read by ArgumentReader: its address, its element size and the
/// row and column counts (as _235 values).
/// </summary>
internal class _204
{
    internal uint _1;
    internal int xd;
    internal DataType xe;
    internal DataType _2;
}
