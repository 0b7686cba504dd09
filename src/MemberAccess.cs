using System;
using System.Windows.Forms;

/// <summary>
/// Member access: the element, the member separator, then the member named by the token.
/// IsReference is always true.
/// </summary>
internal class MemberAccess : DataType
{
    /// <summary>
    /// Expression being indirected.
    /// </summary>
    internal DataType Element;
	internal uint TokenValue;

    internal MemberAccess ()
    {
    }

    /// <summary>
    /// Public constructor providing initial values.
    /// </summary>
    internal MemberAccess (
        DataType   element ,
        uint       token  ) 
    {
        // The element passes through MemberNameCache with the token before it is stored. It may
        // not be the same object the caller passed in.
        Element = MemberNameCache.GetMemberTarget( element , token );
        TokenValue = token;
    }
    
    internal override NodeKind Type 
    {
        get{ return NodeKind.MemberAccess; }     
    }

    internal override bool IsReference { get { return true; } }

    /// <summary>
    /// Writes expression text form.
    /// </summary>
    internal override void Emit (
        CodeWriter  writer)
    {
        this.Element.Emit( writer );

        // The element is written before the marker and the token, so the reference suffix follows
        // the type text.
        writer.Add( SyntaxTokens.SyntaxToken13 );       
        SessionState.WriteMethodName( writer , TokenValue );
    }

    /// <summary>
    /// Writes binary form.
    /// </summary>
    internal override void SerializeBody (
        Writer  outbuf)
    {
        // Serialization writes the element first, then a 4-byte token. DeserializeBody must read
        // back in the same order.
        this.Element.Serialize (outbuf);
        outbuf.Write(TokenValue);
    }

    /// <summary>
    /// Initializes from binary form.
    /// </summary>
    internal override void DeserializeBody (
        ByteReader   stream)
    {
        this.Element = NodeFactory.ReadExpressionNode(stream);
        TokenValue = stream.ReadUInt32();
    }
    
    /// <summary>
    /// Only the element is normalized. The token stays as it is.
    /// </summary>
    internal override DataType Normalize ()
    {
        this.Element = this.Element.Normalize();
        return this;
    }
}
