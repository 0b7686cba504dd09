using System.Collections;

internal partial class StatementBuilder
{
    static System.Collections.ArrayList instructions;
    static int position = 0;
    static int nextPosition = 0;
    // Instruction currently being decompiled.
    static BranchBase current;
    static BranchBase anchor = null;
    // Is 'anchor' actually set.
    static bool anchorSet = false;
    static Hashtable origins = new Hashtable(100);
    static ArrayList queued = new ArrayList(250);
    static BranchBase lastBranch = null;
    static DataType currentValue = null;
    static bool emitPending;
    static Stack valueStack = new Stack(64);
    static Stack sourceStack = new Stack(64);
    static Stack spareStack = new Stack(64);

    static void PushValue(DataType value)
    {
        valueStack.Push(value);
        object origin;
        // A value pushed right after a pop takes the popped value as its source and inherits that
        // value's origin instruction. Otherwise it is its own source and originates at the current
        // instruction.
        if (currentValue == null)
        {
            sourceStack.Push(value);
            origin = current;
        }
        else
        {
            sourceStack.Push(currentValue);
            origin = origins[currentValue] as BranchBase;
        }

        currentValue = null;

        // The first origin recorded for a node is kept when the same node is pushed again.
        if (!origins.ContainsKey(value))
        {
            origins.Add(value, origin);
        }

        // Only the first push since the last statement sets anchor.
        if (!anchorSet)
        {
            anchor = current;
        }
        anchorSet = true;
        emitPending = true;
    }

    static DataType PopValue()
    {
        sourceStack.Pop();
        // The popped value stays in currentValue so the next PushValue can trace its origin; a
        // push or an emit clears it.
        currentValue = valueStack.Pop() as DataType;
        return currentValue;
    }

    static DataType PeekValue()
    {
        return valueStack.Peek() as DataType;
    }

    // Outputs high-level instruction
    static void EmitStatement(CodeNode statement)
    {
        if (queued.Count > 0)
        {
            statement = MergeQueued(statement);
            queued.Clear();
        }
        // With no push since the last statement, the anchor is the current instruction.
        anchor = anchorSet ? anchor : current;
        CacheRegistry.Pending.Add(statement);
        CacheRegistry.Aliases.Add(statement, current);
        // A later statement at the same anchor replaces the earlier one in Resolved.
        if (CacheRegistry.Resolved.ContainsKey(anchor))
        {
            CacheRegistry.Resolved[anchor] = statement;
        }
        else
        {
            CacheRegistry.Resolved.Add(anchor, statement);
        }
        CacheRegistry.Defined.Add(statement, anchor);
        anchorSet = false;
        currentValue = null;
        emitPending = false;
    }

    static void QueueStatement(CodeNode statement)
    {
        // A queued statement waits for the next EmitStatement, which merges it or emits it first.
        queued.Add(statement);
        anchorSet = false;
    }

    static object LastStatement()
    {
        // Pending must not be empty.
        return CacheRegistry.Pending[CacheRegistry.Pending.Count - 1];
    }

    static void UndoStatement()
    {
        // Undo emit.
        CacheRegistry.Pending.RemoveAt(CacheRegistry.Pending.Count - 1);
    }

    static void HandleComparison()
    {
        uint operand = (current as OpcodeInstruction).Value;
        // The following instruction is read as a second opcode that decides the shape of the
        // result.
        position++;
        OpcodeInstruction next = instructions[position] as OpcodeInstruction;
        if (next != null)
        {
            uint op = next.Value;
            // With FinalSeed, the operand alone becomes a token expression. With MidSeed, two
            // values are popped and the right one is combined with the operand. Any other opcode,
            // or a next node that is not an opcode, throws.
            if (op == AppGlobals.Session.FinalSeed)
            {
                PushValue(new TokenExpression(operand));
            }
            else if (op == AppGlobals.Session.MidSeed)
            {
                DataType right = PopValue();
                DataType left = PopValue();
                // The left value is pushed back only when it does not match the right one.
                if (!left.Matches(right))
                {
                    PushValue(left);
                }
                PushValue(ArgumentReader.Combine(right, operand));
            }
            else
            {
                throw new DecompileException();
            }
        }
        else
        {
            throw new DecompileException();
        }
    }

    // Case comparison chain.
    static void EmitCase(DataType value, DataType label)
    {
        EmitStatement(new CaseStatement(value, label));
    }

    // Default case.
    static void EmitDefaultCase()
    {
        position++;
        // The next instruction's value becomes the target of a composite whose only argument is a
        // DefaultValue.
        OpcodeInstruction casedef = instructions[position] as OpcodeInstruction;
        if (casedef != null)
        {
            DataType value = PopValue();
            DataType[] args = new DataType[1];
            args[0] = new DefaultValue();
            DataType val = new CompositeValue(casedef.Value, args);
            EmitStatement(new CaseStatement(value, val));
        }
        else
        {
            throw new DecompileException();
        }
    }

    /// <summary>
    /// Turns the parsed instructions of the builder into statements (CacheRegistry.Pending, with
    /// their Aliases, Resolved and Defined maps).
    /// </summary>
    internal static void Build(FlowGraphBuilder builder)
    {
        instructions = builder.Nodes;
        valueStack.Clear();
        sourceStack.Clear();
        spareStack.Clear();
        origins.Clear();
        queued.Clear();
        labels.Clear();
        merges.Clear();
        mergedLabels.Clear();
        deferred.Clear();
        stacked.Clear();
        anchorSet = false;
        currentValue = null;
        emitPending = false;
        lastBranch = null;
        // A run of StartupRunner that is retried starts with no local declared by a statement.
        for (int i = 0; i < Constants.EntryCount; i++)
        {
            Constants.IsWritten[i] = false;
        }
        // Handlers and locals are worked out before any instruction is decoded.
        MarkHandlers();
        CountLocals();
        // The last node is the end marker at the code length; it holds no instruction.
        for (position = 0; position < instructions.Count - 1; position = nextPosition)
        {
            current = instructions[position] as BranchBase;
            nextPosition = position + 1;
            EndMerges();
            // A referenced instruction or the start of a handler begins a label.
            if (current.IsReferenced || handlers.ContainsKey(current))
            {
                StartLabel();
            }
            if (handlers.ContainsKey(current))
            {
                // A catch or filter handler starts with the exception on the stack.
                caught = new DefaultValue();
                PushValue(caught);
            }
            Decode();
        }
        // Anything left on a stack or in a pending list means the instructions did not reduce to
        // complete statements.
        if (valueStack.Count > 0 || labels.Count > 0 || merges.Count > 0 || deferred.Count > 0 || stacked.Count > 0)
        {
            throw new DecompileException();
        }
    }

    /// <summary>
    /// The queued statements are stores of a value that stayed on the stack (dup), which was then
    /// read back from the store's target. A statement that stores that target again becomes one
    /// chained assignment (a = b = value); any other statement follows the queued stores.
    /// </summary>
    static CodeNode MergeQueued(CodeNode statement)
    {
        ExpressionPair last = statement as ExpressionPair;
        bool chained = last != null;
        DataType value = chained ? last.Tail : null;
        // Queued stores are checked newest first, each target against the value left so far. For
        // example, with queued x = v and the statement y = x, x matches the store's target, giving
        // y = x = v.
        for (int i = queued.Count - 1; chained && i >= 0; i--)
        {
            ExpressionPair store = queued[i] as ExpressionPair;
            chained = store != null && value.Matches(store.Head);
            if (chained)
            {
                value = store.Tail;
            }
        }
        if (chained)
        {
            DataType[] targets = new DataType[queued.Count + 1];
            targets[0] = last.Head;
            for (int i = 0; i < queued.Count; i++)
            {
                targets[i + 1] = (queued[queued.Count - 1 - i] as ExpressionPair).Head;
            }
            return new ChainedAssignment(targets, value);
        }
        // The queue is copied and cleared first; otherwise EmitStatement would call MergeQueued
        // again with the same items.
        ArrayList stores = new ArrayList(queued);
        queued.Clear();
        for (int i = 0; i < stores.Count; i++)
        {
            EmitStatement(stores[i] as CodeNode);
        }
        return statement;
    }
}
