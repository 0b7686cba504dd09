using System.Windows.Forms;

internal partial class InstructionEmitter
{
    /// <summary>
    /// Emits one entry and closes its label scope. The prologue runs only when the entry's group is
    /// above zero. It must be written before the body, and the scope must close last.
    /// </summary>
    static internal void EmitWithPrologue(
        _342                     item ,
        CodeWriter               writer , 
        EntryTable.EntryRecord   entry)
	{
		if (entry.Group > 0)
		{
			ArgumentEmitter._1(writer, entry, 0);
		}
		_2(item, writer, entry);
        Guard._2(writer , entry);
		LabelScope.End();
	}
	
    /// <summary>
    /// Same body as EmitWithPrologue, but with no prologue. The closing step goes through Guard._3
    /// instead of Guard._2.
    /// </summary>
    static internal void EmitPlain(
        _342                     item , 
        CodeWriter               writer , 
        EntryTable.EntryRecord   entry)
	{
		_2(item, writer, entry);		
        Guard._3(writer , entry);
		LabelScope.End();
	}
	
	
    /// <summary>
    /// The item is registered with the command hub only when the writer's sl is set. This happens
    /// before any body text is written.
    /// </summary>
    static internal void EmitWithSync(
        _342                     item , 
        CodeWriter               writer ,   
        EntryTable.EntryRecord   entry)
	{
		if (writer.sl != null)
		{
			CommandHub.AddItem((TreeItem)item , writer);
		}
		_2(item, writer, entry);
        Guard._4(writer , entry);
		LabelScope.End();
	}	
}
