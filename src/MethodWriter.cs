/*
 * Writes the text of a method-like entry from the entry table: EmitHeader gives a compact form
 * with the name, return type and parameter types only, and EmitCommon the full declaration with
 * modifiers and named parameters. EmitFull, EmitShort and EmitSynced each call EmitCommon, which
 * opens a label scope, then write either a statement end for abstract or P/Invoke entries or a
 * guarded body, and close the scope with LabelScope.End. Parameters come from a shared table as
 * the Layer records starting at the entry's Start index.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;

internal class MethodWriter
{
    internal static void EmitHeader(
        TreeItem               item,
        CodeWriter             writer,
        EntryTable.EntryRecord entry )
    {
        // A ProxyNode takes its parent's name; any other item looks up the entry's name in the
        // shared name pool by ResourceId.
        writer.Add
        (
            new ResourceName
            ( item is ProxyNode ? item.Parent.Name :
                         AppGlobals.NamePool.GetAt(entry.ResourceId) )
        );
        writer.Add( SyntaxTokens.SyntaxToken18 );
        
        // Proxy nodes print no return type, here or in EmitCommon.
        if (!(item is ProxyNode))
        {
            IlWriter.WriteDeclarationType
            (
                writer ,
                entry.ReturnKind ,
                entry.Size ,
                (int) entry.Priority
            );
        }

        writer.Add( SyntaxTokens.ParenOpenTrailingSpace );

        // Parameter records come from the global ParamsTable, not from the entry, so that table
        // must already hold the records from Start through Start plus Layer minus one; with Layer
        // 0 the loop is skipped and only the parentheses appear.
        ArrayList parameters = ResourceTable.ParamsTable.entries;
        // lastIndex is the last index that needs a trailing separator. For example, with Layer 3,
        // separators follow entries 0 and 1 only.
        int lastIndex = entry.Layer - 1;
        int start = entry.Start;
        for (int i=0 ; i<entry.Layer ; i++)
        {
            FlagRecordCollection.FlagRecord parameter = parameters[start+i] as FlagRecordCollection.FlagRecord;

            // Only the parameter type is written here; parameter names appear only in EmitCommon.
            IlWriter.WriteDeclarationType( writer , parameter.Category , parameter.Length , (int) parameter.Mode );
            
            // comma if more are following
            if (i<lastIndex) writer.Add( SyntaxTokens.ListSeparatorTrailingSpace );
        }

        writer.Add( SyntaxTokens.ParenClose );
    }

    /// <summary>
    /// Common routine to handle the next three functions.
    /// </summary>
    internal static void EmitCommon (
        TreeItem                item ,
        CodeWriter              writer ,
        EntryTable.EntryRecord  entry 
    )
    {
        // AppGlobals.CurrentLine is captured from the writer before any flag text is written.
        writer.LineBreak();

        AppGlobals.CurrentLine = writer.GetLast();

        #region --- write flags ---

        // Entries with flag 2097152 write only a short declaration and return early. The label
        // scope opens here too, as every caller closes it with LabelScope.End.
        if (entry.IsMethodImplBody())
        {
            LabelScope.Begin( writer , entry );
            writer.Add( SyntaxTokens.SyntaxToken21 );
            writer.Add( new ClassNameSegment(item.Parent) );
            writer.Add( KnownNames.AssemblyName );
            return;
        }
        else
        {
            // Modifier keywords are written only when the parent is not a NullNode and Category is
            // 0; an entry with a nonzero Category gets an explicit interface prefix further down
            // instead.
            if (!(item.Parent is NullNode) &&
                 entry.Category == 0)
            {
                // Proxy nodes drop the access keywords when the entry is static; every other item
                // gets them.
                if (!(item is ProxyNode) ||
                      !entry.IsStatic())
                {
                    if (entry.IsPublic()) { writer.Add( Keywords.Public ); }
                    if (entry.IsPrivate()) { writer.Add( Keywords.Private ); }
                    if (entry.IsFamily()) { writer.Add( Keywords.Protected ); }
                    if (entry.IsAssembly()) { writer.Add( Keywords.Internal ); }
                }
                if (entry.IsStatic()) { writer.Add( Keywords.Static ); }
                if (entry.IsPInvoke()){ writer.Add( Keywords._41 ); }
                // The final keyword is skipped for P/Invoke entries, whose own keyword was written
                // just before.
                if (entry.IsFinal() &&
                    !entry.IsPInvoke()){ writer.Add( Keywords._104 ); }

                // Abstract wins over virtual; a virtual entry gets one of two keywords depending
                // on IsOverride, and an entry that is neither gets no keyword here.
                if (entry.IsAbstract()) {  writer.Add( Keywords._2 );}
                else if (entry.IsVirtual ())
                {
                    if (entry.IsOverride()) {  writer.Add( Keywords._85 );}
                    else           {  writer.Add( Keywords._137 );}
                }

                if (entry.HasFlag1024()){ writer.Add( Keywords._131 ); }
            }
        }
        #endregion

        #region --- write header fields ---

        // The scope opened here stays open through the body and is closed by the caller's
        // LabelScope.End.
        LabelScope.Begin( writer , entry );

        if (!(item is ProxyNode))
        {
            IlWriter.WriteDeclarationType
            (
                writer ,
                entry.ReturnKind ,
                entry.Size ,
                (int) entry.Priority
            );
        }

        // The explicit interface prefix goes between the return type and the name and is built
        // from Category and the parent definition.
        if (!(item.Parent is NullNode) && entry.Category > 0)
            OperandWriter.WriteExplicitInterface( writer , entry.Category , item.Parent as DefinitionNode);
        #endregion

        #region --- write entries ---

        writer.Add( new TypeNameSegment(item) );
        writer.Add( SyntaxTokens.ParenOpen );

        ArrayList parameters = ResourceTable.ParamsTable.entries;
        int lastIndex = entry.Layer - 1;

        int start = entry.Start;
        for (int i=0 ; i<entry.Layer ; i++)
        {
            FlagRecordCollection.FlagRecord  parameter = parameters[start+i] as FlagRecordCollection.FlagRecord;

            // A parameter with Priority above 0 gets ArgumentEmitter output before its keywords
            // and type.
            if (parameter.Priority > 0) ArgumentEmitter.Emit( writer , parameter , DefinitionStyle.Parameter );

            // Without the first flag no keyword is written; with it, the second flag picks which
            // of the two keywords appears.
            if (parameter.HasFirstFlag())
            {
                if (parameter.HasSecondFlag())
                     writer.Add( Keywords._83 );
                else
                     writer.Add( Keywords._97 );
            }
            
            IlWriter.WriteDeclarationType
            (
                writer ,
                parameter.Category ,
                parameter.Length ,
                (int) parameter.Mode
            );

            // Unlike EmitHeader, each parameter's name follows its type.
            writer.Add( new ControlNameSegment(parameter) );


            // comma if more are following
            if (i<lastIndex)  writer.Add( SyntaxTokens.ListSeparatorTrailingSpace );
        }

        writer.Add( SyntaxTokens.ParenClose );

        #endregion
    }

    internal static void EmitFull (
        TreeItem                item ,
        CodeWriter              writer ,
        EntryTable.EntryRecord  entry )
    {
        // Items under a delegate (ContentBlock) produce no output at all, not even the prologue.
        if (item.Parent is ContentBlock)
            return;

        // Only EmitFull writes this prologue; EmitShort and EmitSynced go straight to EmitCommon.
        if (entry.Group > 0)
        {
            ArgumentEmitter.Emit( writer , entry , 0 );
        }
        EmitCommon(item , writer , entry);

        // Abstract and P/Invoke entries have no body: the declaration ends with a statement end
        // and the entry becomes the active one in AppGlobals.
        if (entry.IsAbstract() || entry.IsPInvoke())
        {
            writer.Add( SyntaxTokens.StatementEnd );

            AppGlobals.SetActiveEntry( entry );
        }
        else
        {
            Guard.WriteGuardedBody( writer , entry );

        }

        LabelScope.End();
    }

    /// <summary>
    /// Works like EmitFull without the ContentBlock check and the Group prologue, and writes the
    /// body with WriteGuardedBodyChecked instead of WriteGuardedBody.
    /// </summary>
    internal static void EmitShort (
        TreeItem                item ,
        CodeWriter              writer ,
        EntryTable.EntryRecord  entry )
	{
		EmitCommon(item , writer , entry);

        if (entry.IsAbstract() || entry.IsPInvoke())
        {
            writer.Add( SyntaxTokens.StatementEnd );

            AppGlobals.SetActiveEntry( entry );
        }
        else
        {
            Guard.WriteGuardedBodyChecked( writer , entry );

        }

		LabelScope.End();
	}

	
	/// <summary>
	/// Registering with the command hub, when MarkerList is set, must happen before EmitCommon writes any
	/// text.
	/// </summary>
	internal static void EmitSynced(
        TreeItem                item , 
        CodeWriter              writer , 
        EntryTable.EntryRecord  entry )
	{		
		if (writer.MarkerList != null)
		{
			CommandHub.AddItem(item , writer);
		}
		EmitCommon(item , writer , entry);

        if (entry.IsAbstract() || entry.IsPInvoke())
        {
            writer.Add( SyntaxTokens.StatementEnd );

            AppGlobals.SetActiveEntry( entry );
        }
        else
        {
            Guard.WriteGuardedBody( writer , entry );

        }


		LabelScope.End();
	}
}
