/// <summary>
/// A two-dimensional initializer read by ArgumentReader: its element type kind (a Token), its
/// element type row and the row and column counts (as IntLiteral values).
/// </summary>
internal class TwoDimensionalInitializer
{
    internal uint ElementTypeKind;
    internal int ElementTypeRow;
    internal DataType RowCount;
    internal DataType ColumnCount;
}
