using System;
using System.Windows.Forms;

internal partial class ArrayTypeSpec : DataType
{
    /// <summary>
    /// Expressions being evaluated.
    /// </summary>
    internal DataType[] Elements;
    /// <summary>
    /// Set only by NormalizeFinal. Plain Normalize leaves it unchanged.
    /// </summary>
    internal bool isFinal;

    internal ArrayTypeSpec ()
    {
    }

    /// <summary>
    /// Public constructor providing initial values.
    /// </summary>
    internal ArrayTypeSpec (
        _426[]        kinds  , 
        DataType[]    elements  ) 
    {
        Elements = elements;
        // Kinds are kept separately from elements. Normalization never touches them.
        cax = kinds;
    }
    
    internal override NodeKind Type 
    {
        get{ return NodeKind._1; }     
    }

    /// <summary>
    /// Each element is decoded and normalized, and its slot is overwritten in place. A null
    /// Elements array throws.
    /// </summary>
    internal override DataType Normalize ()
    {
        for (int i=0; i<this.Elements.Length; i++)
        {
            DataType expTemp = DecodeState._2( this.Elements[i] );
            this.Elements[i] = expTemp.Normalize();
        }
        return this;
    }

    internal override DataType NormalizeFinal ()
    {
        isFinal = true;
        return Normalize();
    }
}
