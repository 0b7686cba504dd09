/// <summary>
/// A two-dimensional initializer read by ArgumentReader: its address, its element size and the
/// row and column counts (as _235 values).
/// </summary>
internal class TwoDimensionalInitializer
{
    internal uint ElementTypeKind;
    internal int ElementTypeRow;
    internal DataType RowCount;
    internal DataType ColumnCount;
}
