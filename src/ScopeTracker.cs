partial class ScopeTracker
{
	/// <summary>
	/// Tracks open loops as a stack of ids and levels, checking slots against it.
	/// </summary>
	internal static bool IsActive;

	static int[] levels;
	static int[] ids;
	static int capacity;
	static int depth;
	static int nextId;
	
	static int slotCapacity;
	internal static Slot[] slots;

	static ScopeTracker()
	{
		levels = new int[40];
		ids = new int[40];
		capacity = 40;
		slots = new Slot[100];
		slotCapacity = 100;
	}

	/// <summary>
	/// Ids start at 1 on every pass, so ids from an earlier pass must not be compared.
	/// </summary>
	internal static void Begin()
	{
		ResetSlots();
		
		depth = 0;
		nextId = 1;
	}
	
	internal static void Push() // otvoril sa cyklus
	{
		// The stack doubles when full, e.g. 40 to 80; only the live part is copied.
		if( depth == capacity )
		{
			int newCapacity = capacity * 2;
			int[] newIds = new int[newCapacity];
			int[] newLevels = new int[newCapacity];
			for( int n = 0; n < depth; n++ )
			{
				newIds[n] = ids[n];
				newLevels[n] = levels[n];
			}
			ids = newIds;
			levels = newLevels;
			capacity = newCapacity;
		}
		ids[depth] = nextId;
		depth++;
		nextId++;
	}

	internal static void Pop() // zatvoril sa cyklus
	{
		// Nothing stops depth from going below zero if Pop is called with no matching Push.
		depth--;
	}

	/// <summary>
	/// Sets the level of the innermost open loop; needs depth of at least 1.
	/// </summary>
	internal static void SetLevel( int level )
	{
		levels[depth - 1] = level;
	}

	static void ResetSlots()
	{
		// The array only grows, and only the first Constants.EntryCount entries are cleared.
		int count = Constants.EntryCount;
		if( count > slotCapacity )
		{
			slots = new Slot[count];
			slotCapacity = count;
		}
		for( int n = 0; n < count; n++ )
		{
			slots[n].State = 0;
		}
	}

	/// <summary>
	/// State 3 marks a slot whose loop is not open at its level or deeper.
	/// </summary>
	static void CheckWithin( int index )
	{
		int id = slots[index].Id;
		for( int n = 0; n < depth; n++ )
		{
			if( ids[n] == id && slots[index].Level <= levels[n] )
			{
				return;
			}
		}
		slots[index].State = 3;
	}

	/// <summary>
	/// Like CheckWithin, but the level has to match exactly.
	/// </summary>
	static void CheckExact( int index )
	{
		int id = slots[index].Id;
		for( int n = 0; n < depth; n++ )
		{
			if( ids[n] == id && slots[index].Level == levels[n] )
			{
				return;
			}
		}
		slots[index].State = 3;
	}

	

	/// <summary>
	/// A use of local variable index, in the statement the normalization walk is at
	/// (RewriteState). The first use records its scope and statement; a later use outside that scope,
	/// or before the first use's place in it, marks the local as one declared with the method.
	/// </summary>
	internal static void RecordLocalUse( ushort index )
	{
		if( index >= Constants.EntryCount || depth == 0 )
		{
			return;
		}
		if( slots[index].State == 0 )
		{
			slots[index].State = 1;
			slots[index].Id = ids[depth - 1];
			slots[index].Level = levels[depth - 1];
			slots[index].Node = RewriteState.Nodes[RewriteState.Index] as CodeNode;
		}
		else if( slots[index].State == 1 )
		{
			CheckWithin( index );
		}
	}

	/// <summary>
	/// After the walk: a local used in one scope only, first by an assignment to it, is declared by
	/// that assignment (its target becomes a declaration, and the local is marked written); a local
	/// the statements never use is not declared at all.
	/// </summary>
	internal static void DeclareLocals()
	{
		for( int n = 0; n < Constants.EntryCount; n++ )
		{
			if( slots[n].State == 0 )
			{
				Constants.IsWritten[n] = true;
			}
			if( slots[n].State != 1 || Constants.IsWritten[n] )
			{
				continue;
			}
			ExpressionPair store = slots[n].Node as ExpressionPair;
			IndexNode target = store == null ? null : store.Head as IndexNode;
			if( target != null && target.Value == n )
			{
				AttributeTable.AttributeEntry local = ResourceTable.AttributesTable.entries[Constants.BaseIndex + n] as AttributeTable.AttributeEntry;
				store.Head = new LocalRefNode( local.Kind, local.TypeRow, local.Modifiers, (ushort)n );
				Constants.IsWritten[n] = true;
			}
		}
	}
}
