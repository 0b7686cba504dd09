/// <summary>
/// Static state shared between Begin and End for one method. Begin records the last line and its
/// item count, and End inserts Keywords._131 at that point if the current method has flag 1024 or
/// isEmitted was set in between.
/// </summary>
internal class LabelScope
{
	internal static bool isEmitted;
	private static bool active;
	private static TextBuilderList builder;
	private static int insertIndex;
	internal static void Begin(CodeWriter writer, EntryTable.EntryRecord entry)
	{
		if (entry.HasFlag1024())
		{
			LabelScope.active = false;
			return;
		}
		LabelScope.active = true;
		LabelScope.isEmitted = false;
		LabelScope.builder = writer.GetLast();
		LabelScope.insertIndex = LabelScope.builder.ItemCount();
	}
	internal static void End()
	{
		if (LabelScope.active)
		{
			if (AppGlobals.CurrentMethod.HasFlag1024() || LabelScope.isEmitted)
			{
				LabelScope.builder.InsertAt(LabelScope.insertIndex, Keywords._131);
			}
		}
	}
}
