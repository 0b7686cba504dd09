internal partial class TreeCleaner {
    private static bool changed;
    internal static void Run() {
	int passes = 0;
	bool again = true;
	do {
	    // Each pass runs Clean over the pending list. The loop stops when a pass makes no change,
	    // or after 125 passes.
	    TreeCleaner.changed = false;
	    TreeCleaner.Clean(CacheRegistry.Pending);
	    if (!TreeCleaner.changed) {
		again = false;
	    }
	    passes++;
	} while (again && passes < 125);
    }

    /// <summary>
    /// An assignment of an operation on its own target becomes a compound assignment (x = x + y
    /// to x += y): to a variable or an element (BinaryNode), to a field of an object
    /// (PairExpression) or to a static field (BoxedValueNode).
    /// </summary>
    private static void Clean(System.Collections.ArrayList nodes)
    {
        for (int i = 0; i < nodes.Count; i++)
        {
            CodeNode node = nodes[i] as CodeNode;
            CodeNode replacement = null;
            ExpressionPair store = node as ExpressionPair;
            AssignmentInstruction field = node as AssignmentInstruction;
            ResourceRefNode staticField = node as ResourceRefNode;
            PairType value;
            if (store != null && (value = store.Tail as PairType) != null && IsCompound(value) && store.Head.Matches(value.first))
            {
                replacement = new BinaryNode(store.Head, value.second, Compound(value.opCode));
            }
            else if (field != null && (value = field.Value as PairType) != null && IsCompound(value) && new ScopedReference(field.Target, field.Scope).Matches(value.first))
            {
                replacement = new PairExpression(field.Target, field.Scope, value.second, Compound(value.opCode));
            }
            else if (staticField != null && (value = staticField.Inner as PairType) != null && IsCompound(value) && new UIntLiteral(staticField.Id).Matches(value.first))
            {
                replacement = new BoxedValueNode(staticField.Id, value.second, Compound(value.opCode));
            }
            if (replacement != null)
            {
                NodeUtil.MoveChildren(node, replacement);
                replacement.isEmpty = node.isEmpty;
                nodes[i] = replacement;
                TreeCleaner.changed = true;
            }
            System.Collections.ArrayList children = (nodes[i] as CodeNode).ChildNodes;
            if (children != null)
            {
                Clean(children);
            }
        }
    }

    private static bool IsCompound(PairType value)
    {
        return value.opCode <= PairOperator.ShiftRight;
    }

    /// <summary>
    /// Add to ShiftRight map in order onto AddAssign to ShiftRightAssign.
    /// </summary>
    private static BinaryOperator Compound(PairOperator op)
    {
        return (BinaryOperator)((int)op + 1);
    }
}
