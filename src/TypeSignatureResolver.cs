using System.Windows.Forms;

internal class TypeSignatureResolver : _153
{
	/// <summary>
	/// Constructor.
	/// </summary>
	internal TypeSignatureResolver (
        uint         signature ,
        DataType[]   parameters  ) 
	{
		this._1 = signature;
		si = parameters;
	}

    /// <summary>
    /// This rebinds each parameter using the depth decoded from the signature, then normalizes it.
    /// The array is updated in place, and a null array leaves the object unchanged.
    /// </summary>
    internal override DataType ResolveSignature ()
    {
        if (si != null)
        {
            int depth = DecodeState.GetSignatureIndex(_1);
            BlockKind opTypesDepth = DecodeState.CurrentKind;

            for (int i=0; i<si.Length; i++)
            {
                DataType expTemp;

                // Each slot gets its own binding index i. Slots are not interchangeable.
                expTemp = si[i].Rebind( DecodeState.GetArgumentType( opTypesDepth , depth , i ) );

                expTemp = DecodeState.Simplify(expTemp);

                si[i] = expTemp.NormalizeFinal();
            }
        }
        return this;
    }

}
