using System;
using System.Diagnostics.SymbolStore;

partial class NullableWrapper
{

	static int depth;

	static bool changed;

	/// <summary>
	/// Type the branches are converted to when it is a primitive value type.
	/// </summary>
	static Token targetType;

	/// <summary>
	/// True for the primitive value types (bool up to double), which a literal branch can be
	/// rebound to.
	/// </summary>
	static bool IsConvertible( Token type )
	{
		return type >= Token.Bool && type <= Token.Double;
	}

	/// <summary>
	/// Rebinds the branch to targetType, so literals take that type's form.
	/// </summary>
	static DataType ConvertOperand( DataType operand )
	{
		return DecodeState.Simplify( operand.Rebind( targetType ) );
	}

	/// <summary>
	/// A branch of a primitive value type cannot stand beside null, so it gets the nullable cast.
	/// </summary>
	static bool NeedsConversion( object resultType )
	{
		return resultType is Token && IsConvertible( (Token) resultType );
	}
	
	internal static void WrapOperands( TernaryExpression ternary, Token type ) 
	{
		// For convertible targets both branches are converted to the target type and no nullable
		// wrapper is added.
		if( IsConvertible( type ) )
		{
			targetType = type;
			ternary.Consequent = ConvertOperand( ternary.Consequent );
			ternary.Alternative = ConvertOperand( ternary.Alternative );
			return;
		}

		// Each branch is tested separately, so only the branch that needs it is wrapped.
		bool wrapConsequent = NeedsConversion( DecodeState.GetResultType( ternary.Consequent ) );
		bool wrapAlternative = NeedsConversion( DecodeState.GetResultType( ternary.Alternative ) );

		if( wrapConsequent ) ternary.Consequent = new CoercionNode( ternary.Consequent, PrimitiveType.Nullable );
		if( wrapAlternative ) ternary.Alternative = new CoercionNode( ternary.Alternative, PrimitiveType.Nullable );
	}

}
