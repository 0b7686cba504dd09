/// <summary>
/// Type tag of a DataType node. DataType.Serialize writes it as the first byte and
/// NodeFactory.ReadExpressionNode reads it back to pick the class, so every serialized class needs its own value.
/// </summary>
internal enum NodeKind : byte
{
	// 0 is UnaryNode, 7 SequenceNode, 49 BlockNode and 53 ConstantNode (they return the bare number).
	AssignmentChain = 1,
	ArrayElement = 2,
	ArrayIndex = 3,
	MemberAccess = 4,
	ArrayInitializer = 5,
	Address = 6,
	Bool = 8,
	BracketedPair = 9,
	ByRef = 10,
	ArrayInitializer2D = 11,
	ByReference = 12,
	Call = 13,
	CheckedConversion = 14,
	CIL_Ldc_I4 = 15,
	CIL_Ldobj = 16,
	CIL_Ldobj_NoRet = 17,
	CIL_Unaligned = 18,
	Coercion = 19,
	Conditional = 20,
	Double = 21,
	StaticMemberReference = 22,
	WrappedExpression = 23,
	ConditionalSelect = 24,
	NullConstant = 25,
	FieldAccess = 26,
	HexNaturalMnemonic = 27,
	Index = 28,
	IntConstant = 29,
	IntegerLiteral = 30,
	Invocation = 31,
	LocalRef = 32,
	LongLiteral = 33,
	LongOperand = 34,
	MethodCall = 35,
	NewObject = 36,
	NumericZeroRef = 37,
	Pair = 38,
	Pointer = 39,
	Reference = 40,
	Scoped = 41,
	ScopedUShort = 42,
	SeparatedPair = 43,
	Sequence = 44,
	Ternary = 45,
	Token = 46,
	TypeToken = 47,
	UInt = 48,
	UIntConstant = 50,
	UnsignedLiteral = 51,
	UShort = 52,
	ValueWrap = 54,
	Wrapped = 55,
	ElementAccess = 56,
	UnaryOperator = 57,
	Signature = 58,
	RecordValue = 59,
	DefaultValue = 60,
	IntLiteral = 61,
}

/// <summary>
/// Type tag of a CodeNode (statement). CodeNode.Serialize writes it first and NodeFactory.ReadStatement
/// reads it back to pick the class.
/// </summary>
internal enum ElementKind : byte
{
	// 2 is BinaryNode and 26 EmptyNode (they return the bare number).
	ArrayValue = 1,
	Block = 3,
	Box = 4,
	branchDefeated = 5,
	Call = 6,
	CaseInformation = 7,
	CIL_NewArr = 8,
	CIL_OpCode = 9,
	Collapsed = 10,
	Collection = 11,
	CompositeBlock = 12,
	Condition = 13,
	Container = 14,
	DoWhile = 15,
	Expression = 16,
	ExpressionPair = 17,
	FieldAssignment = 18,
	Goto = 19,
	Group = 20,
	Identifier = 21,
	If = 22,
	KeywordBlock = 23,
	KeywordStatement = 24,
	List = 25,
	PairList = 27,
	Resource = 28,
	ResourceReference = 29,
	Scoped = 30,
	Selected = 31,
	Sequence = 32,
	SequentialStatementList = 33,
	Store = 34,
	Switch = 35,
	Wrapper = 36,
	TypedBlock = 37,
	CallStatement = 38,
	Lock = 39,
	StackValue = 40,
	Case = 42,
	Chain = 43,
	Owner = 44,
	Placeholder = 45,
}

/// <summary>
/// How a SelectedEntry was made; stored as one byte.
/// </summary>
internal enum EntryMode : byte
{
	ConditionalJump = 1,
	MergedCondition = 2,
}

/// <summary>
/// Assignment operator of a statement or of a parenthesized assignment; stored as one byte.
/// BinaryNode.WriteOperator writes it.
/// </summary>
internal enum BinaryOperator : byte
{
	Assign = 0,
	AddAssign = 1,
	SubtractAssign = 2,
	MultiplyAssign = 3,
	DivideAssign = 4,
	RemainderAssign = 5,
	AndAssign = 6,
	OrAssign = 7,
	XorAssign = 8,
	ShiftLeftAssign = 9,
	ShiftRightAssign = 10,
}

/// <summary>
/// Operator of a binary expression (PairType); stored as one byte.
/// </summary>
internal enum PairOperator : byte
{
	Add = 0,
	Subtract = 1,
	Multiply = 2,
	Divide = 3,
	Remainder = 4,
	And = 5,
	Or = 6,
	Xor = 7,
	ShiftLeft = 8,
	ShiftRight = 9,
	Equal = 10,
	NotEqual = 11,
	Less = 12,
	LessOrEqual = 13,
	Greater = 14,
	GreaterOrEqual = 15,
	LogicalAnd = 16,
	LogicalOr = 17,
}

/// <summary>
/// Prefix operator of a unary expression (WrappedType); stored as one byte.
/// </summary>
internal enum WrapOperator : byte
{
	Negate = 0,
	Not = 1,
	Complement = 2,
}

/// <summary>
/// Joins the items of a LogicalChainExpression. The decoder uses 1 for a chain whose entries branch
/// differently (or) and 8 for entries that all branch the same way (and).
/// </summary>
internal enum SeparatorKind : byte
{
	LogicalOr = 1,
	LogicalAnd = 8,
}

/// <summary>
/// Target type of a primitive cast (CoercionNode, TypedValueNode). The numbers follow the
/// metadata element types; Nullable makes a branch able to hold null.
/// </summary>
internal enum PrimitiveType : byte
{
	Boolean = 2,
	Char = 3,
	SByte = 4,
	Byte = 5,
	Int16 = 6,
	UInt16 = 7,
	Int32 = 8,
	UInt32 = 9,
	Int64 = 10,
	UInt64 = 11,
	Single = 12,
	Double = 13,
	String = 14,
	Object = 28,
	Nullable = 100,
}

/// <summary>
/// Options of a CollectionNode; stored as one byte.
/// </summary>
[System.Flags]
internal enum CollectionFlags : byte
{
	None = 0,
	// The section also carries the default label.
	Default = 1,
}

/// <summary>
/// Layout of a CollectionNode; stored as one byte.
/// </summary>
internal enum CollectionMode : byte
{
	// The last statement leaves the section by itself (return, goto, throw).
	None = 0,
	// The section ends with a break.
	Break = 1,
}
