using System.Windows.Forms;

internal class TypeSignatureResolver : SignatureCallExpression
{
	/// <summary>
	/// Constructor.
	/// </summary>
	internal TypeSignatureResolver (
        uint         signature ,
        DataType[]   parameters  ) 
	{
		this.MethodToken = signature;
		Arguments = parameters;
	}

    /// <summary>
    /// This rebinds each parameter using the signature decoded from MethodToken, then normalizes it.
    /// The array is updated in place, and a null array leaves the object unchanged.
    /// </summary>
    internal override DataType ResolveSignature ()
    {
        if (Arguments != null)
        {
            int signature = DecodeState.GetSignatureIndex(MethodToken);
            BlockKind kind = DecodeState.CurrentKind;

            for (int i=0; i<Arguments.Length; i++)
            {
                DataType argument;

                // Each slot gets its own binding index i. Slots are not interchangeable.
                argument = Arguments[i].Rebind( DecodeState.GetArgumentType( kind , signature , i ) );

                argument = DecodeState.Simplify(argument);

                Arguments[i] = argument.NormalizeFinal();
            }
        }
        return this;
    }

}
