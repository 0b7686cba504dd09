using System;
using System.Diagnostics.SymbolStore;

partial class NullableWrapper
{

	static int depth;

	static bool changed;
	
	internal static void WrapOperands( TernaryExpression x, Token y ) 
	{
		// For convertible targets both branches are converted to the target type and no nullable
		// wrapper is added.
		if( IsConvertible( y ) )
		{
			targetType = y;
			x.Consequent = ConvertOperand( x.Consequent );
			x.Alternative = ConvertOperand( x.Alternative );
			return;
		}

		// Each branch is tested separately, so only the branch that needs it is wrapped.
		bool wrapConsequent = NeedsConversion( DecodeState.GetResultType( x.Consequent ) );
		bool wrapAlternative = NeedsConversion( DecodeState.GetResultType( x.Alternative ) );

		if( wrapConsequent ) x.Consequent = new ConversionNode( x.Consequent, PrimitiveType.Nullable );
		if( wrapAlternative ) x.Alternative = new ConversionNode( x.Alternative, PrimitiveType.Nullable );
	}

}
