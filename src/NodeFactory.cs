/// <summary>
/// Reading half of the node factory: rebuilds the serialized tree (EntryRecord.Tail) for display.
/// A DataType is stored as its NodeKind byte and its body; a CodeNode as its ElementKind byte,
/// its empty flag and its body (the flag is read by CodeNode.Deserialize).
/// </summary>
internal partial class NodeFactory
{
	/// <summary>
	/// Reads one statement node.
	/// </summary>
	internal static CodeNode ReadStatement(ByteReader reader)
	{
		// The tag byte is consumed first, so the reader sits at the start of the node's body when
		// Deserialize runs; a byte with no case in CreateNode throws after it has already been
		// read.
		ElementKind kind = (ElementKind)reader.ReadByte();
		CodeNode node = CreateNode(kind);
		// The new node reads the rest of its own record from the shared reader, leaving it at the
		// start of whatever follows.
		node.Deserialize(reader);
		return node;
	}

	/// <summary>
	/// Reads one expression node.
	/// </summary>
	internal static DataType ReadExpressionNode(ByteReader reader)
	{
		// Same two-step read as ReadStatement, but using the NodeKind table and DeserializeBody.
		// Casting a byte to the enum never fails, even for an unnamed value such as 62, so the
		// only range check is CreateType's switch.
		NodeKind kind = (NodeKind)reader.ReadByte();
		DataType node = CreateType(kind);
		node.DeserializeBody(reader);
		return node;
	}

	/// <summary>
	/// ReadNode, ReadDataType, ReadType and ReadExpression all forward to ReadExpressionNode, so
	/// types and expressions share one tag space and one record format, and a record written for
	/// any of them can be read through any other.
	/// </summary>
	internal static DataType ReadNode(ByteReader reader)
	{
		return ReadExpressionNode(reader);
	}

	internal static DataType ReadDataType(ByteReader reader)
	{
		return ReadExpressionNode(reader);
	}

	internal static DataType ReadType(ByteReader reader)
	{
		return ReadExpressionNode(reader);
	}

	internal static DataType ReadExpression(ByteReader reader)
	{
		return ReadExpressionNode(reader);
	}

	/// <summary>
	/// Maps a statement tag to a fresh, empty instance. The class is picked by the byte value
	/// alone, and a member's name does not predict it: Switch (35) yields a SequenceBlock and
	/// Sequence (32) a RawSwitchNode. Cases cover 1 to 45 except 41, so 0, 41 and 46 to 255 reach
	/// the throw.
	/// </summary>
	private static CodeNode CreateNode(ElementKind kind)
	{
		switch (kind)
		{
			case ElementKind.ArrayValue: return new ArrayValueNode();
			case ElementKind.Block: return new TryBlockNode();
			case ElementKind.Box: return new BoxNode();
			case ElementKind.branchDefeated: return new ChainedAssignment();
			case ElementKind.Call: return new CallNode();
			case ElementKind.CaseInformation: return new BoxedValueNode();
			case ElementKind.CIL_NewArr: return new PairExpression();
			case ElementKind.CIL_OpCode: return new CallAssignment();
			case ElementKind.Collapsed: return new CollapsedNode();
			case ElementKind.Collection: return new CollectionNode();
			case ElementKind.CompositeBlock: return new CompositeBlock();
			case ElementKind.Condition: return new ConditionNode();
			case ElementKind.Container: return new ContainerNode();
			case ElementKind.DoWhile: return new DoWhileStatement();
			case ElementKind.Expression: return new ExpressionStatement();
			case ElementKind.ExpressionPair: return new ExpressionPair();
			case ElementKind.FieldAssignment: return new AssignmentInstruction();
			case ElementKind.Goto: return new GotoStatement();
			case ElementKind.Group: return new GroupNode();
			case ElementKind.Identifier: return new JumpStatement();
			case ElementKind.If: return new IfStatement();
			case ElementKind.KeywordBlock: return new WhileStatement();
			case ElementKind.KeywordStatement: return new ContinueStatement();
			case ElementKind.List: return new ListNode();
			case ElementKind.PairList: return new PairListNode();
			case ElementKind.Resource: return new ResourceEmitter();
			case ElementKind.ResourceReference: return new ResourceRefNode();
			case ElementKind.Scoped: return new ScopedStatement();
			case ElementKind.Selected: return new SelectedEntry();
			case ElementKind.Sequence: return new RawSwitchNode();
			case ElementKind.SequentialStatementList: return new InfiniteLoopNode();
			case ElementKind.Store: return new StoreStatement();
			case ElementKind.Switch: return new SequenceBlock();
			case ElementKind.Wrapper: return new WrapperNode();
			case ElementKind.TypedBlock: return new TypedBlockNode();
			case ElementKind.CallStatement: return new CallStatement();
			case ElementKind.Lock: return new LockStatement();
			case ElementKind.StackValue: return new StackValueStatement();
			case ElementKind.Case: return new CaseStatement();
			case ElementKind.Chain: return new ChainNode();
			case ElementKind.Owner: return new OwnerNode();
			case ElementKind.Placeholder: return new PlaceholderNode();
			// Values 2 and 26 have no named member, so they are matched by cast; they must stay
			// distinct from every named value, or the compiler rejects the duplicate case label.
			case (ElementKind)2: return new BinaryNode();
			case (ElementKind)26: return new EmptyNode();
		}
		// Reached for any tag without a case, such as a stream carrying a value this table lacks;
		// no partly built node is returned.
		throw new System.IO.InvalidDataException();
	}

	/// <summary>
	/// Maps an expression or type tag to a fresh, empty instance. Every value from 0 to 61 has a
	/// case (0, 7, 49 and 53 by cast), so only 62 to 255 throw. Names again do not predict the
	/// class: IntegerLiteral (30) builds a StringLiteralNode and StaticMemberReference (22) builds
	/// a UIntLiteral.
	/// </summary>
	private static DataType CreateType(NodeKind kind)
	{
		switch (kind)
		{
			case NodeKind.AssignmentChain: return new ArrayTypeSpec();
			case NodeKind.ArrayElement: return new ArrayElementNode();
			case NodeKind.ArrayIndex: return new ConcatNode();
			case NodeKind.MemberAccess: return new MemberAccess();
			case NodeKind.ArrayInitializer: return new ArrayInitializer();
			case NodeKind.Address: return new AddressExpression();
			case NodeKind.Bool: return new BoolLiteral();
			case NodeKind.BracketedPair: return new BracketedPair();
			case NodeKind.ByRef: return new ByRefType();
			case NodeKind.ArrayInitializer2D: return new CallSiteType();
			case NodeKind.ByReference: return new ForwardingNode();
			case NodeKind.Call: return new CallExpression();
			case NodeKind.CheckedConversion: return new TypedValueNode();
			case NodeKind.CIL_Ldc_I4: return new CharConstant();
			case NodeKind.CIL_Ldobj: return new ReferenceExpression();
			case NodeKind.CIL_Ldobj_NoRet: return new ManagedReferenceExpression();
			case NodeKind.CIL_Unaligned: return new WrapperExpression();
			case NodeKind.Coercion: return new CoercionNode();
			case NodeKind.Conditional: return new ConditionalExpression();
			case NodeKind.Double: return new DoubleLiteral();
			case NodeKind.StaticMemberReference: return new UIntLiteral();
			case NodeKind.WrappedExpression: return new WrappedExpression();
			case NodeKind.ConditionalSelect: return new ConditionalSelect();
			case NodeKind.NullConstant: return new NullConstant();
			case NodeKind.FieldAccess: return new ScopedReference();
			case NodeKind.HexNaturalMnemonic: return new UnsignedLongConstant();
			case NodeKind.Index: return new IndexNode();
			case NodeKind.IntConstant: return new IntConstant();
			case NodeKind.IntegerLiteral: return new StringLiteralNode();
			case NodeKind.Invocation: return new CompositeValue();
			case NodeKind.LocalRef: return new LocalRefNode();
			case NodeKind.LongLiteral: return new LongLiteralNode();
			case NodeKind.LongOperand: return new LongOperand();
			case NodeKind.MethodCall: return new MethodCallNode();
			case NodeKind.NewObject: return new NewObjectNode();
			case NodeKind.NumericZeroRef: return new NumericNodeZeroRef();
			case NodeKind.Pair: return new PairType();
			case NodeKind.Pointer: return new PointerType();
			case NodeKind.Reference: return new ReferenceNode();
			case NodeKind.Scoped: return new ScopedNode();
			case NodeKind.ScopedUShort: return new ScopedUShortLiteral();
			case NodeKind.SeparatedPair: return new SeparatedPair();
			case NodeKind.Sequence: return new LogicalChainExpression();
			case NodeKind.Ternary: return new TernaryExpression();
			case NodeKind.Token: return new TokenExpression();
			case NodeKind.TypeToken: return new TypeTokenLiteral();
			case NodeKind.UInt: return new UInt32Literal();
			case NodeKind.UIntConstant: return new UintConstant();
			case NodeKind.UnsignedLiteral: return new UnsignedLiteralNode();
			case NodeKind.UShort: return new UShortLiteral();
			case NodeKind.ValueWrap: return new ValueWrapper();
			case NodeKind.Wrapped: return new ArrayLengthExpression();
			case NodeKind.ElementAccess: return new PairNode();
			case NodeKind.UnaryOperator: return new WrappedType();
			case NodeKind.Signature: return new SignatureCallExpression();
			case NodeKind.RecordValue: return new InitializedArrayExpression();
			case NodeKind.DefaultValue: return new DefaultValue();
			case NodeKind.IntLiteral: return new IntLiteral();
			// Each read allocates with new, so no node instance is shared between two positions in
			// the rebuilt tree.
			case (NodeKind)0: return new UnaryNode();
			case (NodeKind)7: return new SequenceNode();
			case (NodeKind)49: return new BlockNode();
			case (NodeKind)53: return new ConstantNode();
		}
		// Like CreateNode, this throws for an unknown tag instead of returning null, so
		// ReadExpressionNode never calls DeserializeBody on a missing node.
		throw new System.IO.InvalidDataException();
	}
}
