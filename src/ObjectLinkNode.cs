using System;
using System.ComponentModel;

/// <summary>
/// Tree item that points at one string-pool entry; its display name is stored by that entry's
/// offset, not on the node.
/// </summary>
class ObjectLinkNode : TreeItem
{
	internal StringPool.StringEntry Target;

	internal override string Name
	{
		get
		{
			return AppGlobals.NamePool.GetAt( Target.Offset );
		}
		set
		{
			AppGlobals.NamePool.SetAt( Target.Offset, value );
		}
	}

	internal override TreeItemKind Kind { get { return TreeItemKind.Link; } }

	internal override int ImageIndex { get { return Icons.NamespaceImage; } }

	internal override ItemCategory Category { get { return ItemCategory.None; } }

	internal override void Save( Writer writer )
	{
		// Saved as the entry's position in NamespacesTable, so Load only resolves it if the
		// table is rebuilt in the same order.
		writer.Write( ResourceTable.NamespacesTable.entries.IndexOf( Target ) );
	}

	internal override void Load( InputStream reader )
	{
		int index = reader.ReadInt32();
		// An index outside the table throws here.
		Target = ResourceTable.NamespacesTable.entries[ index ] as StringPool.StringEntry;
		( ( RecordItem ) Target ).Node = this;
	}
}
