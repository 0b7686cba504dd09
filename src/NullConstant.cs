/// <summary>
/// Expression node for a null literal; Emit writes only the Null keyword.
/// </summary>
class NullConstant : DataType
{
    internal NullConstant()
    {
    }

    internal override NodeKind Type { get  { return NodeKind.NullConstant; } }

    internal override void Emit(CodeWriter writer)
    {
        writer.Add(Keywords.Null);
    }
}
