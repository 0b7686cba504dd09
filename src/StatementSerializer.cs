/*
 * Saves and restores the pending statement list together with the node registry's cross
 * references. WriteAll resets the registry, stamps the statements, then writes a ushort count,
 * each statement and the secondary map. ReadAll reads them back in that order and links each
 * orphan holder to its target. If the secondary map has entries, it also calls Assign on every
 * statement, and it finally emits them all.
 */
using System;
using System.Windows.Forms;

partial class StatementSerializer
{
	internal static void WriteAll(Writer writer)
	{
		// The count is written as ushort, so only its low 16 bits are kept.
		CodeNode.NodeRegistry.Reset (); NullHolder.AssignStamps (CacheRegistry.Pending, 0); writer.Write ((ushort)(CacheRegistry.Pending.Count)); for (int i = 0; i < CacheRegistry.Pending.Count; ++ i)
		{
			CodeNode stmt = CacheRegistry.Pending[i] as CodeNode; stmt.Serialize(writer);
		}
		CodeNode.NodeRegistry.secondaryMap.WriteTo(writer);
	}

	internal static void ReadAll(CodeWriter writer, ByteReader reader)
	{
		CacheRegistry.Reset(); CodeNode.NodeRegistry.Reset (); ushort count = reader.ReadUInt16(); for (int i = 0; i < count; ++ i)
		{
			CodeNode stmt = NodeFactory.ReadStatement(reader); CacheRegistry.Pending.Add (stmt);
		}
		CodeNode.NodeRegistry.secondaryMap.ReadFrom(reader); for (int i = 0; i < CodeNode.NodeRegistry.orphans.Count; ++ i)
		{
			// Orphan i pairs with nodes[primaryMap[i]], so orphans and primaryMap must be filled
			// in matching order while statements are read.
			CodeNode holder = CodeNode.NodeRegistry.orphans[i] as CodeNode; CodeNode target = CodeNode.NodeRegistry.nodes[CodeNode.NodeRegistry.primaryMap[i]] as CodeNode; holder.OnDetach(target);
		}
		if (CodeNode.NodeRegistry.secondaryMap.Count > 0)
		{
			for (int i = 0; i < CacheRegistry.Pending.Count; ++ i)
			{
				CodeNode stmt = CacheRegistry.Pending[i] as CodeNode; stmt.Assign ();
			}
		}
		EmitAll(writer);
	}

	private static CodeWriter codeWriter = null;

	/// <summary>
	/// Writes the statements of CacheRegistry.Pending.
	/// </summary>
	internal static void EmitAll(CodeWriter writer)
	{
		// Keeps the last writer passed in for later use by this class.
		codeWriter = writer;
		for (int i = 0; i < CacheRegistry.Pending.Count; ++ i)
		{
			CodeNode stmt = CacheRegistry.Pending[i] as CodeNode; stmt.Emit(writer);
		}
	}
}
