using System;

/// <summary>
/// Statement list: the else part that follows a condition node (NodeReplacer), written as the
/// else keyword and its statements in braces. (A plain scope list, StackTracker, is put in place of
/// its node before anything is written, RegistryRefresher.)
/// </summary>
internal class ListNode : CodeNode
{
    private System.Collections.ArrayList statements;

    internal ListNode() { }

    internal override ElementKind Type { get { return ElementKind.List; } }

    internal override System.Collections.ArrayList ChildNodes { get { return statements; } }

    internal override void AddSubNode(CodeNode node)
    {
        if (statements == null)
        {
            statements = new System.Collections.ArrayList();
        }
        statements.Add(node);
    }

    internal override void EmitBody(CodeWriter writer)
    {
        writer.WriteLine(Keywords.Else);
        writer.WriteLine(SyntaxTokens.BlockOpen);
        if (statements != null)
        {
            writer.Indent++;
            for (int index = 0; index < statements.Count; index++)
            {
                CodeNode statement = statements[index] as CodeNode;
                statement.Emit(writer);
            }
            writer.Indent--;
        }
        writer.WriteLine(SyntaxTokens.BlockClose);
    }

    /// <summary>
    /// Marker byte, ushort count, then the statements. Null writes only marker 0, while an empty
    /// list writes 1 and count 0, so null and empty stay distinct.
    /// </summary>
    internal override void SerializeBody(Writer writer)
    {
        if (statements != null)
        {
            writer.Write((byte)1);

            // write out the statement count
            writer.Write((ushort)statements.Count);

            // write out the statements
            for (int index = 0; index < statements.Count; index++)
            {
                CodeNode statement = statements[index] as CodeNode;
                statement.Serialize(writer);
            }
        }
        else
        {
            writer.Write((byte)0);
        }
    }

    internal override void DeserializeBody(ByteReader reader)
    {
        byte marker = reader.ReadByte();
        if (marker == 1)
        {
            statements = new System.Collections.ArrayList();

            int count = reader.ReadUInt16();
            for (int index = 0; index < count; index++)
            {
                CodeNode statement = NodeFactory.ReadStatement(reader);
                statements.Add(statement);
            }
        }
    }
}
