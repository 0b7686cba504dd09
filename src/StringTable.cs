/*
 * Index-addressed string list with a placeholder at index 0, so interned strings start at index 1.
 */
using System.Collections.Specialized;
using System.Reflection;
[DefaultMember("Item")]
internal class StringTable
{
	private StringCollection strings = new StringCollection();
	internal StringTable()
	{
		this.strings.Add(string.Empty);
	}
	[System.Runtime.CompilerServices.SpecialName]
	internal int Count()
	{
		return this.strings.Count;
	}
	[System.Runtime.CompilerServices.SpecialName]
	internal string GetAt(int index)
	{
		return this.strings[index];
	}
	[System.Runtime.CompilerServices.SpecialName]
	internal void SetAt(int index, string value)
	{
		this.strings[index] = value;
	}
	internal int Intern(string value)
	{
		// Intern always appends, even a string already present. The first call returns 1, and
		// interning the same text twice gives two indexes.
		this.strings.Add(value);
		return this.strings.Count - 1;
	}
}
