/// <summary>
/// Argument that stands for the default value of its parameter.
/// </summary>
internal class DefaultValue : DataType
{
	internal DefaultValue()
	{
	}

	internal override NodeKind Type
	{
		get { return NodeKind.DefaultValue; }
	}

	internal override void Emit(CodeWriter writer)
	{
		writer.Write(Keywords.Default);
	}
}
