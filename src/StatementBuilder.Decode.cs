using System.Collections;

/// <summary>
/// Decoding half of StatementBuilder: one IL instruction at a time, values go on the value stack
/// and statements are emitted (EmitStatement) when an instruction stores, calls for its effect,
/// returns, throws or jumps. Instruction kinds are the Owner values of OpcodeTable.
/// </summary>
internal partial class StatementBuilder
{
    /// <summary>
    /// Jump targets met while the statement that begins at them was not emitted yet (a label on a
    /// nop): they resolve to the next emitted statement too.
    /// </summary>
    static ArrayList labels = new ArrayList();

    /// <summary>
    /// Instructions that begin a catch or filter handler (the exception is on the stack there).
    /// </summary>
    static Hashtable handlers = new Hashtable();

    /// <summary>
    /// The exception a catch or filter handler starts with; the statement that stores or drops it
    /// is kept as a StackValueStatement for StackTracker to take.
    /// </summary>
    static DataType caught;

    // How often each local is read (an address taken counts twice) and stored.
    static int[] loads = new int[0];
    static int[] stores = new int[0];

    static void CountLocals()
    {
        loads = new int[Constants.EntryCount];
        stores = new int[Constants.EntryCount];
        for (int i = 0; i < instructions.Count; i++)
        {
            BranchBase node = instructions[i] as BranchBase;
            int local = LocalOf(node);
            if (local < 0 || local >= loads.Length)
            {
                continue;
            }
            int op = (int)node.owner;
            if (IsLoad(op))
            {
                loads[local]++;
            }
            else if (op == 20 || op == 202)
            {
                loads[local] += 2;
            }
            else
            {
                stores[local]++;
            }
        }
    }

    // ldloc.0 to ldloc.3, ldloc.s, ldloc
    static bool IsLoad(int op)
    {
        return (op >= 8 && op <= 11) || op == 19 || op == 201;
    }

    /// <summary>
    /// The local an ldloc, ldloca or stloc instruction names; -1 for other instructions.
    /// </summary>
    static int LocalOf(BranchBase node)
    {
        int op = (int)node.owner;
        if (op >= 8 && op <= 11)
        {
            return op - 8;
        }
        if (op >= 12 && op <= 15)
        {
            return op - 12;
        }
        if (op == 19 || op == 20 || op == 21 || op == 201 || op == 202 || op == 203)
        {
            return (node as ShortOperandNode).Value;
        }
        return -1;
    }

    /// <summary>
    /// A local stored once and read once, right after the store, only carries a value from one
    /// instruction to the next (as compilers write a condition or a result): the value stays on
    /// the stack, the read is skipped, and the local is not declared.
    /// </summary>
    static bool CarriesValue(int local)
    {
        if (local >= loads.Length || loads[local] != 1 || stores[local] != 1)
        {
            return false;
        }
        BranchBase next = instructions[position + 1] as BranchBase;
        return IsLoad((int)next.owner) && LocalOf(next) == local && !next.IsReferenced && !handlers.ContainsKey(next);
    }

    static void StoreLocal(int local)
    {
        DataType value = PopValue();
        if (value != caught && CarriesValue(local))
        {
            PushValue(value);
            nextPosition = position + 2;
            Constants.IsWritten[local] = true;
            return;
        }
        EmitStore(Local(local), value);
    }

    static void MarkHandlers()
    {
        handlers.Clear();
        EntryTable.EntryRecord entry = AppGlobals.CurrentMethod;
        ArrayList ranges = ResourceTable.ClausesTable.entries;
        for (int i = 0; i < entry.Rank; i++)
        {
            RangeTable.RangeEntry range = ranges[entry.Limit + i] as RangeTable.RangeEntry;
            // Flags 0 is a catch, 1 a filter (CatchType then holds the filter's offset); finally (2)
            // and fault (4) handlers start with an empty stack.
            if (range.Flags == 0 || range.IsFilter())
            {
                MarkHandler(range.HandlerStart);
            }
            if (range.IsFilter())
            {
                MarkHandler((int)range.CatchType);
            }
        }
    }

    static void MarkHandler(int offset)
    {
        for (int i = 0; i < instructions.Count; i++)
        {
            BranchBase node = instructions[i] as BranchBase;
            if (node.offset == offset)
            {
                handlers[node] = null;
                return;
            }
        }
    }

    /// <summary>
    /// A jump target begins a new statement; no value may cross it.
    /// </summary>
    static void StartLabel()
    {
        if (stacked.Count > 0)
        {
            throw new DecompileException();
        }
        if (merges.Count > 0 || mergedLabels.ContainsKey(current))
        {
            // Inside a value chosen by a condition only its own labels may be reached.
            MergeFrame frame = merges.Count > 0 ? merges.Peek() as MergeFrame : null;
            if (mergedLabels.ContainsKey(current) || (frame.Else == current && current.refCount == frame.Jumps && valueStack.Count == frame.Depth))
            {
                return;
            }
            throw new DecompileException();
        }
        if (valueStack.Count > 0)
        {
            throw new DecompileException();
        }
        if (anchorSet)
        {
            labels.Add(current);
        }
        else
        {
            anchor = current;
            anchorSet = true;
        }
    }

    /// <summary>
    /// A value chosen by a condition (c ? a : b, and as values a &amp;&amp; b, a || b): the jumps
    /// to the other value were emitted as statements, the first value is on the stack when the
    /// jump over the other value comes. The jumps are taken back and the two values joined when
    /// the decoding reaches the end label (EndMerge).
    /// </summary>
    class MergeFrame
    {
        internal DataType Condition;
        internal DataType Then;
        internal BranchBase Else;
        internal BranchBase End;
        internal int Depth;
        internal int Count;
        internal int Jumps;
        // Labels inside the condition, which lead to jumps taken back.
        internal ArrayList Inside;
    }

    static Stack merges = new Stack();

    // Labels of the values already joined: they are no statement's beginning.
    static Hashtable mergedLabels = new Hashtable();

    static void BeginMerge()
    {
        LinkedNode jump = current as LinkedNode;
        BranchBase other = instructions[position + 1] as BranchBase;
        DataType then = PopValue();
        ArrayList pending = CacheRegistry.Pending;
        // The jumps taken back: each leads to the other value or to a later one of them.
        int first = pending.Count;
        while (first > 0)
        {
            SelectedEntry entry = pending[first - 1] as SelectedEntry;
            LinkedNode branch = entry == null ? null : CacheRegistry.Aliases[entry] as LinkedNode;
            int depth = entry != null && stacked.ContainsKey(entry) ? (int)stacked[entry] : 0;
            if (branch == null || depth != valueStack.Count || (branch.Target != other && JumpIndex(branch.Target, first) == -1))
            {
                break;
            }
            first--;
        }
        if (first == pending.Count || jump.Target == other)
        {
            throw new DecompileException();
        }
        BranchBase start = CacheRegistry.Defined[pending[first]] as BranchBase;
        // Nothing but those jumps may lead into the condition or the first value.
        ArrayList inside = new ArrayList();
        for (int i = instructions.IndexOf(start) + 1; i <= position; i++)
        {
            BranchBase node = instructions[i] as BranchBase;
            if (node.IsReferenced && !mergedLabels.ContainsKey(node))
            {
                if (JumpIndex(node, first) == -1 || node.refCount != JumpsTo(node, first))
                {
                    throw new DecompileException();
                }
                inside.Add(node);
            }
        }
        // The first value is reached when the jumps fall through (StrandMerger joins them).
        NodeSelection.Reset();
        for (int i = first; i < pending.Count; i++)
        {
            SelectedEntry entry = pending[i] as SelectedEntry;
            int target = JumpIndex((CacheRegistry.Aliases[entry] as LinkedNode).Target, first);
            NodeSelection.PushWithInfo(entry, target == -1 ? SelectionLinkKind.Nested : SelectionLinkKind.From, target == -1 ? 0 : target - first);
        }
        MergeFrame frame = new MergeFrame();
        frame.Inside = inside;
        frame.Jumps = JumpsTo(other, first);
        frame.Condition = StrandMerger.BuildOr(false);
        if (frame.Condition == null)
        {
            throw new DecompileException();
        }
        for (int i = first; i < pending.Count; i++)
        {
            SelectedEntry entry = pending[i] as SelectedEntry;
            CacheRegistry.Aliases.Remove(entry);
            CacheRegistry.Defined.Remove(entry);
            stacked.Remove(entry);
            ArrayList keys = new ArrayList(CacheRegistry.Resolved.Keys);
            for (int j = 0; j < keys.Count; j++)
            {
                if (CacheRegistry.Resolved[keys[j]] == entry)
                {
                    CacheRegistry.Resolved.Remove(keys[j]);
                    labels.Add(keys[j]);
                }
            }
        }
        NodeUtil.RemoveFrom(pending, first);
        // The statement that uses the value begins where the jumps began.
        labels.Remove(start);
        anchor = start;
        anchorSet = true;
        frame.Then = then;
        frame.Else = other;
        frame.End = jump.Target;
        frame.Depth = valueStack.Count;
        frame.Count = pending.Count;
        merges.Push(frame);
    }

    /// <summary>
    /// The index in Pending, from first on, of the jump that begins at instruction target; -1 when
    /// none does.
    /// </summary>
    static int JumpIndex(BranchBase target, int first)
    {
        for (int i = first; i < CacheRegistry.Pending.Count; i++)
        {
            if (CacheRegistry.Defined[CacheRegistry.Pending[i]] == target)
            {
                return i;
            }
        }
        return -1;
    }

    static int JumpsTo(BranchBase target, int first)
    {
        int count = 0;
        for (int i = first; i < CacheRegistry.Pending.Count; i++)
        {
            LinkedNode branch = CacheRegistry.Aliases[CacheRegistry.Pending[i]] as LinkedNode;
            if (branch != null && branch.Target == target)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// At the end label: the second value is on the stack, and no statement came between.
    /// </summary>
    static void EndMerges()
    {
        int joined = 0;
        while (merges.Count > 0 && (merges.Peek() as MergeFrame).End == current)
        {
            MergeFrame frame = merges.Pop() as MergeFrame;
            if (valueStack.Count != frame.Depth + 1 || CacheRegistry.Pending.Count != frame.Count)
            {
                throw new DecompileException();
            }
            DataType other = PopValue();
            PushValue(Choose(frame.Condition, frame.Then, other));
            mergedLabels[frame.Else] = null;
            for (int i = 0; i < frame.Inside.Count; i++)
            {
                mergedLabels[frame.Inside[i]] = null;
            }
            joined++;
        }
        if (joined > 0)
        {
            if (current.refCount != joined)
            {
                throw new DecompileException();
            }
            mergedLabels[current] = null;
        }
    }

    /// <summary>
    /// condition ? then : other, as an and or an or when one value is a boolean constant and the
    /// other a boolean.
    /// </summary>
    static DataType Choose(DataType condition, DataType then, DataType other)
    {
        IntLiteral constant = other as IntLiteral;
        if (constant != null && (constant.Value == 0 || constant.Value == 1) && DecodeState.GetToken(then) == Token.Bool)
        {
            if (constant.Value == 0)
            {
                return new LogicalChainExpression(SeparatorKind.LogicalAnd, new DataType[] { condition, then });
            }
            return new LogicalChainExpression(SeparatorKind.LogicalOr, new DataType[] { TreeNavigator.Negate(condition, true), then });
        }
        return new ConditionalExpression(condition, other, then);
    }

    /// <summary>
    /// Statements that use a value still on the stack (dup) that is not a variable: they wait for
    /// the statement that stores the value, and then read it from where it was stored (an object
    /// made, then set up by its fields or a call: x = new T(); x.f = 1;).
    /// </summary>
    static ArrayList deferred = new ArrayList();
    static DataType deferredValue;

    static bool Defer(CodeNode statement, DataType shared)
    {
        if (valueStack.Count == 0 || PeekValue() != shared || IsVariable(shared) || (deferred.Count > 0 && shared != deferredValue))
        {
            return false;
        }
        BranchBase first = anchor;
        bool started = anchorSet;
        deferred.Add(statement);
        deferredValue = shared;
        anchor = first;
        anchorSet = started;
        return true;
    }

    /// <summary>
    /// Where a statement stores the deferred value; null when it does not.
    /// </summary>
    static DataType StoredAt(CodeNode statement)
    {
        ExpressionPair store = statement as ExpressionPair;
        if (store != null && store.Tail == deferredValue)
        {
            return store.Head;
        }
        ResourceRefNode staticField = statement as ResourceRefNode;
        if (staticField != null && staticField.Inner == deferredValue)
        {
            return new UIntLiteral(staticField.Id);
        }
        AssignmentInstruction field = statement as AssignmentInstruction;
        if (field != null && field.Value == deferredValue && !(field.Target == deferredValue))
        {
            return new ScopedReference(field.Target, field.Scope);
        }
        return null;
    }

    static void Replace(DataType[] values, DataType stored)
    {
        for (int i = 0; values != null && i < values.Length; i++)
        {
            if (values[i] == deferredValue)
            {
                values[i] = stored;
            }
        }
    }

    /// <summary>
    /// The deferred statements, reading the value from where it was stored (or, when it was not,
    /// as it is).
    /// </summary>
    static void EmitDeferred(ArrayList statements, DataType stored)
    {
        for (int i = 0; i < statements.Count; i++)
        {
            CodeNode statement = statements[i] as CodeNode;
            ExpressionStatement call = statement as ExpressionStatement;
            AssignmentInstruction field = statement as AssignmentInstruction;
            if (stored != null && call != null && call.Target is CompositeValue)
            {
                Replace((call.Target as CompositeValue).Elements, stored);
            }
            if (stored != null && call != null && call.Target is CallExpression)
            {
                CallExpression instance = call.Target as CallExpression;
                Replace(instance.Arguments, stored);
                if (instance.Owner == deferredValue)
                {
                    instance.Owner = stored;
                }
            }
            if (stored != null && field != null && field.Target == deferredValue)
            {
                field.Target = stored;
            }
            Emit(statement);
        }
    }

    static void Emit(CodeNode statement)
    {
        if (deferred.Count > 0)
        {
            DataType stored = StoredAt(statement);
            ArrayList waiting = new ArrayList(deferred);
            deferred.Clear();
            if (stored != null)
            {
                Emit(statement);
            }
            EmitDeferred(waiting, stored);
            if (stored != null)
            {
                return;
            }
        }
        EmitStatement(statement);
        for (int i = 0; i < labels.Count; i++)
        {
            CacheRegistry.Resolved[labels[i]] = statement;
        }
        labels.Clear();
    }

    /// <summary>
    /// A store of a value that is still on the stack (dup) is held back, and the copy left on the
    /// stack reads the stored target instead, so the value is computed once.
    /// </summary>
    static void EmitStore(DataType target, DataType value)
    {
        if (value == caught)
        {
            Emit(new StackValueStatement(target));
            return;
        }
        if (valueStack.Count > 0 && PeekValue() == value && IsVariable(target))
        {
            PopValue();
            BranchBase first = anchor;
            QueueStatement(new ExpressionPair(target, value));
            anchor = first;
            anchorSet = true;
            PushValue(target);
            return;
        }
        Emit(new ExpressionPair(target, value));
    }

    static bool IsVariable(DataType value)
    {
        return value is IndexNode || value is UShortLiteral || value is UIntLiteral;
    }

    static DataType[] PopArguments(int count)
    {
        DataType[] arguments = new DataType[count];
        for (int i = count - 1; i >= 0; i--)
        {
            arguments[i] = PopValue();
        }
        return arguments;
    }

    /// <summary>
    /// A method token's parameter count, whether it takes an instance, and whether it returns a
    /// value: a method of this module (its signature) or a referenced one.
    /// </summary>
    static void GetCallInfo(uint token, out int count, out bool hasThis, out bool returns)
    {
        object method = DecodeState.GetMethod(token);
        EntryTable.EntryRecord definition = method as EntryTable.EntryRecord;
        if (definition != null)
        {
            count = definition.Layer;
            // Calling convention bit 0x20 is HASTHIS.
            hasThis = (definition.CallingConvention & 32) != 0;
            returns = definition.ReturnKind != Token.Other;
            return;
        }
        ModifierTable.ModifierEntry reference = method as ModifierTable.ModifierEntry;
        if (reference != null)
        {
            count = reference.Rank;
            hasThis = !reference.IsStatic();
            returns = reference.ValueKind != Token.Other;
            return;
        }
        throw new DecompileException();
    }

    static DataType Argument(int index)
    {
        return new UShortLiteral((ushort)index);
    }

    static DataType Local(int index)
    {
        return new IndexNode((ushort)index);
    }

    /// <summary>
    /// The value an address points to: the variable itself when the address was taken of one.
    /// </summary>
    static DataType Dereference(DataType address)
    {
        ForwardingNode reference = address as ForwardingNode;
        if (reference != null)
        {
            return reference.Inner;
        }
        return new WrapperExpression(address);
    }

    /// <summary>
    /// brtrue and brfalse test a number against zero and a reference against null; a boolean (or
    /// a value of unknown type) is its own test.
    /// </summary>
    static DataType Truth(DataType value)
    {
        DataType test = value.Rebind(Token.Condition);
        if (test != value)
        {
            return test;
        }
        Token type = DecodeState.GetToken(value);
        if (type == Token.Bool || type == Token.Unknown)
        {
            return value;
        }
        if (type >= Token.Char && type <= Token.Double)
        {
            return new PairType(new IntLiteral(0), value, PairOperator.NotEqual);
        }
        return new PairType(new NullConstant(), value, PairOperator.NotEqual);
    }

    /// <summary>
    /// The object a field or method is reached through: a value type is reached through its
    /// address, which code writes as the value itself.
    /// </summary>
    static DataType Instance(DataType value)
    {
        ForwardingNode reference = value as ForwardingNode;
        return reference != null ? reference.Inner : value;
    }

    static uint Operand()
    {
        return (current as OpcodeInstruction).Value;
    }

    /// <summary>
    /// The two values on top of the stack joined by op.
    /// </summary>
    static DataType PopPair(PairOperator op)
    {
        DataType right = PopValue();
        DataType left = PopValue();
        // PairType takes its operands the other way round.
        return new PairType(right, left, op);
    }

    static void Binary(PairOperator op)
    {
        PushValue(PopPair(op));
    }

    static void Convert(PrimitiveType type, bool isChecked)
    {
        DataType value = PopValue();
        if (isChecked)
        {
            PushValue(new TypedValueNode(value, type));
        }
        else
        {
            PushValue(new CoercionNode(value, type));
        }
    }

    /// <summary>
    /// A conditional jump: if (condition) goto target.
    /// </summary>
    static void Branch(DataType condition)
    {
        lastBranch = current;
        SelectedEntry entry = new SelectedEntry(condition, EntryMode.ConditionalJump);
        // A jump with values on the stack can only be part of a value chosen by a condition
        // (BeginMerge), which takes it back.
        if (valueStack.Count > 0)
        {
            stacked[entry] = valueStack.Count;
        }
        Emit(entry);
    }

    // The jumps made with values on the stack, with the stack's depth.
    static Hashtable stacked = new Hashtable();

    static void Compare(PairOperator op)
    {
        Branch(PopPair(op));
    }

    /// <summary>
    /// The unsigned forms compare signed integers as unsigned ones: both are cast.
    /// </summary>
    static void CompareUnsigned(PairOperator op, bool branch)
    {
        DataType right = PopValue();
        DataType left = PopValue();
        Token type = DecodeState.GetToken(left);
        if (type == Token.Int || type == Token.Short || type == Token.SByte || type == Token.Long)
        {
            PrimitiveType cast = type == Token.Long ? PrimitiveType.UInt64 : PrimitiveType.UInt32;
            left = new CoercionNode(left, cast);
            right = new CoercionNode(right, cast);
        }
        if (branch)
        {
            Branch(new PairType(right, left, op));
        }
        else
        {
            PushValue(new PairType(right, left, op));
        }
    }

    static void Call(bool isVirtual)
    {
        uint token = Operand();
        int count;
        bool hasThis;
        bool returns;
        GetCallInfo(token, out count, out hasThis, out returns);
        DataType[] arguments = PopArguments(count);
        DataType call;
        if (hasThis || isVirtual)
        {
            call = new CallExpression(Instance(PopValue()), token, arguments);
        }
        else
        {
            call = new CompositeValue(token, arguments);
        }
        if (returns)
        {
            PushValue(call);
            return;
        }
        ExpressionStatement statement = new ExpressionStatement(call);
        for (int i = 0; i < arguments.Length; i++)
        {
            if (Defer(statement, arguments[i]))
            {
                return;
            }
        }
        CallExpression instance = call as CallExpression;
        if (instance == null || !Defer(statement, instance.Owner))
        {
            Emit(statement);
        }
    }

    static void NewObject()
    {
        uint token = Operand();
        int count;
        bool hasThis;
        bool returns;
        GetCallInfo(token, out count, out hasThis, out returns);
        DataType[] arguments = PopArguments(count);
        // A delegate is made from an object and a method pointer (ldftn): new D(object.Method).
        MemberAccess method = count == 2 ? arguments[1] as MemberAccess : null;
        if (method != null && method.Element == null)
        {
            DataType target;
            if (arguments[0] is NullConstant)
            {
                target = new UIntLiteral(method.TokenValue);
            }
            else
            {
                target = new MemberAccess(arguments[0], method.TokenValue);
            }
            arguments = new DataType[] { target };
        }
        PushValue(new NewObjectNode(token, arguments));
    }

    static void LoadToken()
    {
        uint token = Operand();
        OpcodeInstruction next = instructions[position + 1] as OpcodeInstruction;
        // ldtoken followed by the call that turns a type handle into a type (typeof) or fills an
        // array from a field's data.
        if (next != null && (next.Value == AppGlobals.Session.FinalSeed || next.Value == AppGlobals.Session.MidSeed))
        {
            HandleComparison();
            nextPosition = position + 1;
            return;
        }
        PushValue(new TypeTokenLiteral(token));
    }

    /// <summary>
    /// Decodes the instruction at position.
    /// </summary>
    static void Decode()
    {
        int op = (int)current.owner;
        DataType value;
        DataType index;
        DataType array;
        switch (op)
        {
            // nop, break, and the prefixes unaligned., volatile., tail.
            case 2:
            case 3:
            case 206:
            case 207:
            case 208:
                return;
            // ldarg.0 to ldarg.3
            case 4:
            case 5:
            case 6:
            case 7:
                PushValue(Argument(op - 4));
                return;
            // ldloc.0 to ldloc.3
            case 8:
            case 9:
            case 10:
            case 11:
                PushValue(Local(op - 8));
                return;
            // stloc.0 to stloc.3
            case 12:
            case 13:
            case 14:
            case 15:
                StoreLocal(op - 12);
                return;
            // ldarg.s, ldarg
            case 16:
            case 198:
                PushValue(Argument((current as JumpBranch).targetOffset));
                return;
            // ldarga.s, ldarga
            case 17:
            case 199:
                PushValue(new ForwardingNode(Argument((current as JumpBranch).targetOffset)));
                return;
            // starg.s, starg
            case 18:
            case 200:
                EmitStore(Argument((current as JumpBranch).targetOffset), PopValue());
                return;
            // ldloc.s, ldloc
            case 19:
            case 201:
                PushValue(Local((current as ShortOperandNode).Value));
                return;
            // ldloca.s, ldloca
            case 20:
            case 202:
                PushValue(new ForwardingNode(Local((current as ShortOperandNode).Value)));
                return;
            // stloc.s, stloc
            case 21:
            case 203:
                StoreLocal((current as ShortOperandNode).Value);
                return;
            // ldnull
            case 22:
                PushValue(new NullConstant());
                return;
            // ldc.i4.m1 to ldc.i4.8
            case 23:
            case 24:
            case 25:
            case 26:
            case 27:
            case 28:
            case 29:
            case 30:
            case 31:
            case 32:
                PushValue(new IntLiteral(op - 24));
                return;
            // ldc.i4.s
            case 33:
                PushValue(new IntLiteral((current as SignedByteLiteral).Value));
                return;
            // ldc.i4
            case 34:
                PushValue(new IntLiteral((current as NumericLiteral).Value));
                return;
            // ldc.i8
            case 35:
                PushValue(new LongLiteralNode((current as IntegerLiteralNode).Value));
                return;
            // ldc.r4
            case 36:
                PushValue(new DoubleLiteral((current as FloatOperandNode).Value));
                return;
            // ldc.r8
            case 37:
                PushValue(new DoubleLiteral((current as DoubleOperand).Value));
                return;
            // dup: the same value twice; a store of it is then held back (EmitStore)
            case 38:
                PushValue(PeekValue());
                return;
            // pop
            case 39:
                value = PopValue();
                if (value == caught)
                {
                    Emit(new StackValueStatement(value));
                }
                else
                {
                    Emit(new ExpressionStatement(value));
                }
                return;
            // call
            case 41:
                Call(false);
                return;
            // callvirt
            case 112:
                Call(true);
                return;
            // ret
            case 43:
                value = valueStack.Count > 0 ? PopValue() : null;
                Emit(new BoxNode(value));
                return;
            // br.s, br
            case 44:
            case 57:
                if (valueStack.Count > 0)
                {
                    BeginMerge();
                    return;
                }
                if (!(current as SkipBranchNode).Suppressed)
                {
                    lastBranch = current;
                    Emit(new GotoStatement());
                }
                return;
            // leave, leave.s
            case 186:
            case 187:
                // Leaving a protected block empties the stack; it is a jump like br (StackTracker
                // drops the one that ends a block).
                valueStack.Clear();
                sourceStack.Clear();
                goto case 44;
            // brfalse.s, brfalse
            case 45:
            case 58:
                Branch(TreeNavigator.Negate(Truth(PopValue()), true));
                return;
            // brtrue.s, brtrue
            case 46:
            case 59:
                Branch(Truth(PopValue()));
                return;
            // beq, bge, bgt, ble, blt and their unsigned forms
            case 47:
            case 60:
                Compare(PairOperator.Equal);
                return;
            case 48:
            case 61:
                Compare(PairOperator.GreaterOrEqual);
                return;
            case 49:
            case 62:
                Compare(PairOperator.Greater);
                return;
            case 50:
            case 63:
                Compare(PairOperator.LessOrEqual);
                return;
            case 51:
            case 64:
                Compare(PairOperator.Less);
                return;
            case 53:
            case 66:
                CompareUnsigned(PairOperator.GreaterOrEqual, true);
                return;
            case 54:
            case 67:
                CompareUnsigned(PairOperator.Greater, true);
                return;
            case 55:
            case 68:
                CompareUnsigned(PairOperator.LessOrEqual, true);
                return;
            case 56:
            case 69:
                CompareUnsigned(PairOperator.Less, true);
                return;
            case 52:
            case 65:
                Compare(PairOperator.NotEqual);
                return;
            // switch
            case (int)Owner.Switch:
                value = PopValue();
                if (valueStack.Count > 0)
                {
                    throw new DecompileException();
                }
                lastBranch = current;
                Emit(new RawSwitchNode(value));
                return;
            // ldind.* and ldobj
            case 71:
            case 72:
            case 73:
            case 74:
            case 75:
            case 76:
            case 77:
            case 78:
            case 79:
            case 80:
            case 81:
            case 114:
                PushValue(Dereference(PopValue()));
                return;
            // stind.* and stobj
            case 82:
            case 83:
            case 84:
            case 85:
            case 86:
            case 87:
            case 88:
            case 128:
            case 188:
                value = PopValue();
                EmitStore(Dereference(PopValue()), value);
                return;
            // add, sub, mul, div, rem, and, or, xor, shl, shr (checked and unsigned forms alike)
            case 89:
            case 179:
            case 180:
                Binary(PairOperator.Add);
                return;
            case 90:
            case 183:
            case 184:
                Binary(PairOperator.Subtract);
                return;
            case 91:
            case 181:
            case 182:
                Binary(PairOperator.Multiply);
                return;
            case 92:
            case 93:
                Binary(PairOperator.Divide);
                return;
            case 94:
            case 95:
                Binary(PairOperator.Remainder);
                return;
            case 96:
                Binary(PairOperator.And);
                return;
            case 97:
                Binary(PairOperator.Or);
                return;
            case 98:
                Binary(PairOperator.Xor);
                return;
            case 99:
                Binary(PairOperator.ShiftLeft);
                return;
            case 100:
            case 101:
                Binary(PairOperator.ShiftRight);
                return;
            // neg, not
            case 102:
                PushValue(new WrappedType(PopValue(), WrapOperator.Negate));
                return;
            case 103:
                PushValue(new WrappedType(PopValue(), WrapOperator.Complement));
                return;
            // conv.*
            case 104:
                Convert(PrimitiveType.SByte, false);
                return;
            case 105:
                Convert(PrimitiveType.Int16, false);
                return;
            case 106:
                Convert(PrimitiveType.Int32, false);
                return;
            case 107:
                Convert(PrimitiveType.Int64, false);
                return;
            case 108:
                Convert(PrimitiveType.Single, false);
                return;
            case 109:
            case 119:
                Convert(PrimitiveType.Double, false);
                return;
            case 110:
                Convert(PrimitiveType.UInt32, false);
                return;
            case 111:
                Convert(PrimitiveType.UInt64, false);
                return;
            case 174:
                Convert(PrimitiveType.UInt16, false);
                return;
            case 175:
                Convert(PrimitiveType.Byte, false);
                return;
            // conv.i, conv.u: native sizes, written without a cast
            case 176:
            case 189:
                return;
            // conv.ovf.*.un and conv.ovf.*
            case 129:
            case 162:
                Convert(PrimitiveType.SByte, true);
                return;
            case 130:
            case 164:
                Convert(PrimitiveType.Int16, true);
                return;
            case 131:
            case 166:
                Convert(PrimitiveType.Int32, true);
                return;
            case 132:
            case 168:
                Convert(PrimitiveType.Int64, true);
                return;
            case 133:
            case 163:
                Convert(PrimitiveType.Byte, true);
                return;
            case 134:
            case 165:
                Convert(PrimitiveType.UInt16, true);
                return;
            case 135:
            case 167:
                Convert(PrimitiveType.UInt32, true);
                return;
            case 136:
            case 169:
                Convert(PrimitiveType.UInt64, true);
                return;
            case 137:
            case 138:
            case 177:
            case 178:
                return;
            // ldstr: the loader keeps the string's index in the name table
            case 115:
                PushValue(new StringLiteralNode((int)(Operand() & 0xFFFFFF)));
                return;
            // newobj
            case 116:
                NewObject();
                return;
            // castclass, unbox, unbox.any
            case 117:
            case 120:
                PushValue(new ValueWrapper(PopValue(), Operand()));
                return;
            // isinst
            case 118:
                PushValue(new ReferenceNode(PopValue(), Operand()));
                return;
            // throw
            case 121:
                Emit(new WrapperNode(PopValue()));
                return;
            // ldfld, ldflda, stfld
            case 122:
                PushValue(new ScopedReference(Instance(PopValue()), Operand()));
                return;
            case 123:
                PushValue(new ForwardingNode(new ScopedReference(Instance(PopValue()), Operand())));
                return;
            case 124:
                value = PopValue();
                array = Instance(PopValue());
                CodeNode assignment = new AssignmentInstruction(array, Operand(), value);
                if (!Defer(assignment, array))
                {
                    Emit(assignment);
                }
                return;
            // ldsfld, ldsflda, stsfld
            case 125:
                PushValue(new UIntLiteral(Operand()));
                return;
            case 126:
                PushValue(new ForwardingNode(new UIntLiteral(Operand())));
                return;
            case 127:
                value = PopValue();
                if (valueStack.Count > 0 && PeekValue() == value)
                {
                    EmitStore(new UIntLiteral(Operand()), value);
                }
                else
                {
                    Emit(new ResourceRefNode(Operand(), value));
                }
                return;
            // box: the value itself
            case 139:
                return;
            // newarr
            case 140:
                PushValue(new AddressExpression(Operand(), PopValue()));
                return;
            // ldlen
            case 141:
                PushValue(new ArrayLengthExpression(PopValue()));
                return;
            // ldelema, ldelem.*
            case 142:
                index = PopValue();
                PushValue(new ForwardingNode(new BracketedPair(PopValue(), index)));
                return;
            case 143:
            case 144:
            case 145:
            case 146:
            case 147:
            case 148:
            case 149:
            case 150:
            case 151:
            case 152:
            case 153:
                index = PopValue();
                PushValue(new BracketedPair(PopValue(), index));
                return;
            // stelem.*
            case 154:
            case 155:
            case 156:
            case 157:
            case 158:
            case 159:
            case 160:
            case 161:
                value = PopValue();
                index = PopValue();
                array = PopValue();
                EmitStore(new BracketedPair(array, index), value);
                return;
            // ldtoken
            case 173:
                LoadToken();
                return;
            // endfinally, endfilter: the end of a handler; a jump to it needs a statement there
            case 185:
            case 205:
                if (op == 205)
                {
                    PopValue();
                }
                if (anchorSet)
                {
                    Emit(new PlaceholderNode());
                }
                return;
            // ceq, cgt, cgt.un, clt, clt.un
            case 191:
                Binary(PairOperator.Equal);
                return;
            case 192:
                Binary(PairOperator.Greater);
                return;
            case 193:
                // x != null compiles to cgt.un against null.
                if (PeekValue() is NullConstant)
                {
                    Binary(PairOperator.NotEqual);
                }
                else
                {
                    CompareUnsigned(PairOperator.Greater, false);
                }
                return;
            case 194:
                Binary(PairOperator.Less);
                return;
            case 195:
                CompareUnsigned(PairOperator.Less, false);
                return;
            // ldftn, ldvirtftn: the method of a delegate; newobj puts it together
            case 196:
                PushValue(new MemberAccess(null, Operand()));
                return;
            case 197:
                PopValue();
                PushValue(new MemberAccess(null, Operand()));
                return;
            // rethrow
            case 212:
                Emit(new WrapperNode(null));
                return;
            // initobj: the value at the address is set to its default
            case 209:
                Emit(new StoreStatement(Dereference(PopValue()), Operand()));
                return;
        }
        // jmp, calli, cpobj, the typed-reference, block and stack allocation instructions,
        // arglist and sizeof are not decompiled.
        throw new DecompileException();
    }
}

