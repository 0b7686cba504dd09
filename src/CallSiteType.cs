using System;
using System.Windows.Forms;
using System.Collections;

internal partial class CallSiteType : DataType
{
    /// <summary>
    /// Method index.
    /// </summary>
    internal int methodIndex;
    /// <summary>
    /// Token of the element type.
    /// </summary>
    internal Token elementType;
    /// <summary>
    /// ArrayList of DataType[] of Method Parameters
    /// </summary>
    internal ArrayList parameterLists;

    internal CallSiteType()
    {}

    /// <summary>
    /// Public constructor providing initial values.
    /// </summary>
    internal CallSiteType (
        Token        token  ,
        int          index  ,
        ArrayList    parameters )
    {
        // elementType holds the token. It is written and read back as a single byte.
        this.elementType  = token;
        methodIndex = index;
        parameterLists = parameters;
    }
    
    internal override NodeKind Type 
    {
        get{ return NodeKind.ArrayInitializer2D; }     
    }

    /// <summary>
    /// Writes expression text form.
    /// </summary>
    internal override void Emit( CodeWriter writer )
    {
        writer.Add(Keywords.NewOperator);
        Flags.WriteElementType( writer , this.elementType , methodIndex );

        writer.Add( SyntaxTokens.BracketOpen );
        writer.Add( SyntaxTokens.ListSeparator );
        writer.Add( SyntaxTokens.BracketClose );
        writer.Add( KnownNames.NoneValue );
        writer.Add( SyntaxTokens.BlockOpenTrailingSpace );

        // spacing...
        int prevIndentSpacing = writer.GetLast().TextLength() + 1;

        // for commas
        int max = parameterLists.Count - 1;

        // print each param list w/ commas separating
        for (int i=0; i<parameterLists.Count ; i++)
        {
            writer.LineBreak( prevIndentSpacing );       // set indent

            writer.Add( SyntaxTokens.BlockOpen );
            DataType[] parList = parameterLists[i] as DataType[];

            // commas separate parms
            for (int p=0; p<parList.Length ; p++)
            {
                if (p > 0)
                    writer.Add( SyntaxTokens.ListSeparatorTrailingSpace );

                parList[p].Emit( writer );
            }

            writer.Add( SyntaxTokens.BlockClose );

            if (i < max)
                writer.Add( SyntaxTokens.ListSeparator );
        }

        // After the lists, indentation returns to two columns less than the list indent, before
        // the closing token.
        writer.LineBreak( prevIndentSpacing - 2 );
        writer.Add( SyntaxTokens.BlockClose );
    }

    /// <summary>
    /// Writes binary form.
    /// </summary>
    internal override void SerializeBody( Writer outbuf )
    {
        outbuf.Write( (byte) this.elementType );
        outbuf.Write( methodIndex );
        // Layout: the token, the index, a ushort list count, then one ushort parameter count
        // shared by all lists. The count is taken from the first list.
        outbuf.Write( (ushort) parameterLists.Count );
        // With no lists, a zero parameter count is still written, so the reader always finds two
        // ushorts.
        if (parameterLists.Count == 0)
            outbuf.Write( (ushort) 0 );

        for (int i=0; i<parameterLists.Count ; i++)
        {
            DataType[] parList = parameterLists[i] as DataType[];
            // Only the first list's length is stored. Every list is assumed to have the same
            // parameter count when read back.
            if (i == 0)
                outbuf.Write( (ushort) parList.Length );

            for (int p=0; p<parList.Length ; p++)
                parList[p].Serialize( outbuf );
        }
    }

    /// <summary>
    /// Initializes from binary form.
    /// </summary>
    internal override void DeserializeBody( ByteReader stream )
    {
        this.elementType = (Token) stream.ReadByte();
        methodIndex = stream.ReadInt32();
        int listCount = stream.ReadUInt16();
        // The parameter count read here applies to every list. For example, 2 lists of 3
        // parameters each read 6 nodes.
        int paramCount = stream.ReadUInt16();

        parameterLists = new ArrayList();
        for (int i=0; i<listCount ; i++)
        {
            DataType[] parList = new DataType[paramCount];
            for (int p=0; p<paramCount ; p++)
                parList[p] = NodeFactory.ReadExpressionNode( stream );

            parameterLists.Add( parList );
        }
    }

    /// <summary>
    /// Call sites are left unnormalized. Their parameter lists stay exactly as given.
    /// </summary>
    internal override DataType Normalize ()
    {
        return this;
    }
}
