using System.Windows.Forms;

internal partial class InstructionEmitter
{
    /// <summary>
    /// Emits one entry and closes its label scope. The prologue runs only when the entry's group is
    /// above zero. It must be written before the body, and the scope must close last.
    /// </summary>
    static internal void EmitWithPrologue(
        EntryItem                item ,
        CodeWriter               writer , 
        EntryTable.EntryRecord   entry)
	{
		if (entry.Group > 0)
		{
			ArgumentEmitter.Emit(writer, entry, 0);
		}
		EmitDeclaration(item, writer, entry);
        Guard.WriteGuardedBody(writer , entry);
		LabelScope.End();
	}
	
    /// <summary>
    /// Same body as EmitWithPrologue, but with no prologue. The closing step writes the raw
    /// body (Guard.WriteGuardedBodyChecked).
    /// </summary>
    static internal void EmitPlain(
        EntryItem                item , 
        CodeWriter               writer , 
        EntryTable.EntryRecord   entry)
	{
		EmitDeclaration(item, writer, entry);		
        Guard.WriteGuardedBodyChecked(writer , entry);
		LabelScope.End();
	}
	
	
    /// <summary>
    /// The item is registered with the command hub only when the writer's MarkerList is set. This happens
    /// before any body text is written.
    /// </summary>
    static internal void EmitWithSync(
        EntryItem                item , 
        CodeWriter               writer ,   
        EntryTable.EntryRecord   entry)
	{
		if (writer.MarkerList != null)
		{
			CommandHub.AddItem(item , writer);
		}
		EmitDeclaration(item, writer, entry);
        Guard.WriteGuardedBody(writer , entry);
		LabelScope.End();
	}	

    /// <summary>
    /// Tree text of the entry: written like a method's (MethodWriter.EmitHeader).
    /// </summary>
    static internal void Activate(
        EntryItem                item ,
        CodeWriter               writer ,
        EntryTable.EntryRecord   entry)
    {
        MethodWriter.EmitHeader(item, writer, entry);
    }

    /// <summary>
    /// Declaration of the entry, written like a method's: modifiers, return type, name and
    /// parameters. It opens the label scope that the callers close.
    /// </summary>
    static internal void EmitDeclaration(
        EntryItem                item ,
        CodeWriter               writer ,
        EntryTable.EntryRecord   entry)
    {
        MethodWriter.EmitCommon(item, writer, entry);
    }
}
