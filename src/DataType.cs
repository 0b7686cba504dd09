using System.IO;

/// <summary>
/// Comparison part of DataType.
/// </summary>
abstract partial class DataType
{
	/// <summary>
	/// Two expressions match when they have the same shape and values, that is when they
	/// serialize to the same bytes.
	/// </summary>
	internal bool Matches(DataType other)
	{
		if (other == null)
			return false;
		if (other == this)
			return true;

		byte[] first = ToBytes(this);
		byte[] second = ToBytes(other);
		if (first.Length != second.Length)
			return false;
		for (int i = 0; i < first.Length; i++)
		{
			if (first[i] != second[i])
				return false;
		}
		return true;
	}

	private static byte[] ToBytes(DataType node)
	{
		MemoryStream stream = new MemoryStream();
		Writer writer = new Writer(stream);
		node.Serialize(writer);
		writer.Flush();
		return stream.ToArray();
	}
}
