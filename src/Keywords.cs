/// <summary>
/// Keyword texts of the emitted code, each built once from the string table when the class is
/// first used. Keywords are drawn in the keyword colour (IdentifierText, segment kind 4).
/// </summary>
internal class Keywords
{
    /// <summary>
    /// Each field is its own IdentifierText over one string-table entry. The fields are initialized
    /// in the order written here, once, before the first use of any Keywords member.
    /// </summary>
    internal static IdentifierText _2 = new IdentifierText(Strings.Keyword_2());
    internal static IdentifierText _4 = new IdentifierText(Strings.Keyword_4());
    internal static IdentifierText _5 = new IdentifierText(Strings.Keyword_5());
    /// <summary>
    /// If any Strings call throws during that initialization, the runtime reports a
    /// TypeInitializationException. Every later access to Keywords then fails the same way.
    /// </summary>
    internal static IdentifierText Break = new IdentifierText(Strings.Keyword_9());
    internal static IdentifierText _10 = new IdentifierText(Strings.Keyword_10());
    internal static IdentifierText Continue = new IdentifierText(Strings.Keyword_23());
    internal static IdentifierText Do = new IdentifierText(Strings.Keyword_29());
    internal static IdentifierText _41 = new IdentifierText(Strings.Keyword_41());
    internal static IdentifierText False = new IdentifierText(Strings.Keyword_42());
    internal static IdentifierText _45 = new IdentifierText(Strings.Keyword_45());
    internal static IdentifierText _49 = new IdentifierText(Strings.Keyword_49());
    /// <summary>
    /// Goto starts the line of both GotoStatement and JumpStatement, ahead of the target's header.
    /// </summary>
    internal static IdentifierText Goto = new IdentifierText(Strings.Keyword_54());
    internal static IdentifierText Internal = new IdentifierText(Strings.Keyword_66());
    internal static IdentifierText _68 = new IdentifierText(Strings.Keyword_68());
    internal static IdentifierText _71 = new IdentifierText(Strings.Keyword_71());
    /// <summary>
    /// InitializedArrayExpression writes NewOperator first, then the element type and the braced
    /// elements.
    /// </summary>
    internal static IdentifierText NewOperator = new IdentifierText(Strings.Keyword_76());
    internal static IdentifierText Null = new IdentifierText(Strings.Keyword_77());
    internal static IdentifierText _78 = new IdentifierText(Strings.Keyword_78());
    /// <summary>
    /// FieldEmitter writes either _83 or _97 before a parameter's type when the parameter's first
    /// flag is set. It writes _83 if the second flag is also set, and _97 otherwise.
    /// </summary>
    internal static IdentifierText _83 = new IdentifierText(Strings.Keyword_83());
    internal static IdentifierText _85 = new IdentifierText(Strings.Keyword_85());
    internal static IdentifierText Private = new IdentifierText(Strings.Keyword_89());
    internal static IdentifierText Protected = new IdentifierText(Strings.Keyword_91());
    internal static IdentifierText Public = new IdentifierText(Strings.Keyword_93());
    internal static IdentifierText _97 = new IdentifierText(Strings.Keyword_97());
    internal static IdentifierText _101 = new IdentifierText(Strings.Keyword_101());
    internal static IdentifierText _104 = new IdentifierText(Strings.Keyword_104());
    internal static IdentifierText _106 = new IdentifierText(Strings.Keyword_106());
    internal static IdentifierText TypeOf = new IdentifierText(Strings.Keyword_108());
    internal static IdentifierText Static = new IdentifierText(Strings.Keyword_112());
    internal static IdentifierText Class = new IdentifierText(Strings.Keyword_116());
    internal static IdentifierText IndexerThis = new IdentifierText(Strings.Keyword_119());
    internal static IdentifierText Throw = new IdentifierText(Strings.Keyword_121());
    /// <summary>
    /// InfiniteLoopNode writes True as the condition inside the parentheses that follow While.
    /// </summary>
    internal static IdentifierText True = new IdentifierText(Strings.Keyword_122());
    internal static IdentifierText _125 = new IdentifierText(Strings.Keyword_125());
    internal static IdentifierText _127 = new IdentifierText(Strings.Keyword_127());
    internal static IdentifierText _131 = new IdentifierText(Strings.Keyword_131());
    internal static IdentifierText _132 = new IdentifierText(Strings.Keyword_132());
    internal static IdentifierText _135 = new IdentifierText(Strings.Keyword_135());
    internal static IdentifierText _137 = new IdentifierText(Strings.Keyword_137());
    /// <summary>
    /// While opens the head line that InfiniteLoopNode writes for its loop.
    /// </summary>
    internal static IdentifierText While = new IdentifierText(Strings.Keyword_143());
    /// <summary>
    /// BoolTypeName through UShortTypeName come from the numbered entries, and Bool through UShort
    /// further down come from the named ones. These are two separate sets of items, so which set an
    /// emitter reads decides the text that appears.
    /// </summary>
    internal static IdentifierText BoolTypeName = new IdentifierText(Strings.Keyword007());
    internal static IdentifierText ByteTypeName = new IdentifierText(Strings.Keyword010());
    internal static IdentifierText CharTypeName = new IdentifierText(Strings.Keyword016());
    /// <summary>
    /// Strings methods with an underscore (Keyword_125) and without one (Keyword125) are different
    /// entries. So _125 and UIntTypeName are unrelated items although their numbers match; the same
    /// holds for _71 and LongTypeName, _127 and ULongTypeName, _132 and UShortTypeName, and _135
    /// and Using. Keyword024 and Keyword24 are likewise two entries.
    /// </summary>
    internal static IdentifierText Keyword024 = new IdentifierText(Strings.Keyword024());
    internal static IdentifierText Keyword24 = new IdentifierText(Strings.Keyword24());
    internal static IdentifierText Keyword25 = new IdentifierText(Strings.Keyword25());
    internal static IdentifierText DoubleTypeName = new IdentifierText(Strings.Keyword030());
    internal static IdentifierText Else = new IdentifierText(Strings.Keyword33());
    internal static IdentifierText Keyword35 = new IdentifierText(Strings.Keyword35());
    internal static IdentifierText Try = new IdentifierText(Strings.Keyword43());
    internal static IdentifierText FloatTypeName = new IdentifierText(Strings.Keyword046());
    internal static IdentifierText Catch = new IdentifierText(Strings.Keyword51());
    /// <summary>
    /// ConditionalGoto reads Keyword54 while Goto reads Keyword_54. They are two different entries
    /// and two distinct items.
    /// </summary>
    internal static IdentifierText ConditionalGoto = new IdentifierText(Strings.Keyword54());
    internal static IdentifierText If = new IdentifierText(Strings.Keyword56());
    internal static IdentifierText Keyword60 = new IdentifierText(Strings.Keyword60());
    internal static IdentifierText IntTypeName = new IdentifierText(Strings.Keyword061());
    internal static IdentifierText Keyword64 = new IdentifierText(Strings.Keyword64());
    internal static IdentifierText LongTypeName = new IdentifierText(Strings.Keyword071());
    internal static IdentifierText Namespace = new IdentifierText(Strings.Keyword74());
    internal static IdentifierText ObjectTypeName = new IdentifierText(Strings.Keyword078());
    internal static IdentifierText SByteTypeName = new IdentifierText(Strings.Keyword101());
    internal static IdentifierText ShortTypeName = new IdentifierText(Strings.Keyword106());
    internal static IdentifierText StringTypeName = new IdentifierText(Strings.Keyword113());
    internal static IdentifierText RawSwitch = new IdentifierText(Strings.Keyword118());
    internal static IdentifierText Finally = new IdentifierText(Strings.Keyword123());
    internal static IdentifierText Keyword124 = new IdentifierText(Strings.Keyword124());
    internal static IdentifierText UIntTypeName = new IdentifierText(Strings.Keyword125());
    internal static IdentifierText ULongTypeName = new IdentifierText(Strings.Keyword127());
    internal static IdentifierText UShortTypeName = new IdentifierText(Strings.Keyword132());
    internal static IdentifierText Using = new IdentifierText(Strings.Keyword135());
    /// <summary>
    /// This named group comes from entries other than the TypeName fields above. An emitter that
    /// writes Int, say, does not produce the IntTypeName item.
    /// </summary>
    internal static IdentifierText Bool = new IdentifierText(Strings.KeywordBool());
    internal static IdentifierText Byte = new IdentifierText(Strings.KeywordByte());
    internal static IdentifierText Char = new IdentifierText(Strings.KeywordChar());
    internal static IdentifierText Checked = new IdentifierText(Strings.KeywordChecked());
    internal static IdentifierText Double = new IdentifierText(Strings.KeywordDouble());
    internal static IdentifierText Float = new IdentifierText(Strings.KeywordFloat());
    internal static IdentifierText Int = new IdentifierText(Strings.KeywordInt());
    internal static IdentifierText Long = new IdentifierText(Strings.KeywordLong());
    /// <summary>
    /// New is a separate item from NewOperator, which array creation writes.
    /// </summary>
    internal static IdentifierText New = new IdentifierText(Strings.KeywordNew());
    internal static IdentifierText Object = new IdentifierText(Strings.KeywordObject());
    internal static IdentifierText Return = new IdentifierText(Strings.KeywordReturn());
    internal static IdentifierText SByte = new IdentifierText(Strings.KeywordSByte());
    internal static IdentifierText Scope = new IdentifierText(Strings.KeywordScope());
    internal static IdentifierText Short = new IdentifierText(Strings.KeywordShort());
    internal static IdentifierText String = new IdentifierText(Strings.KeywordString());
    internal static IdentifierText Switch = new IdentifierText(Strings.KeywordSwitch());
    internal static IdentifierText UInt = new IdentifierText(Strings.KeywordUInt());
    internal static IdentifierText ULong = new IdentifierText(Strings.KeywordULong());
    internal static IdentifierText UShort = new IdentifierText(Strings.KeywordUShort());

    // Declaration keywords of the items whose emitters were missing (struct, delegate, event).
    internal static IdentifierText Struct = new IdentifierText(Strings.KeywordStruct());
    /// <summary>
    /// FieldEmitter writes Delegate after the modifiers. The invoke method's return type follows,
    /// or the bare class name and statement end when the invoke child is missing.
    /// </summary>
    internal static IdentifierText Delegate = new IdentifierText(Strings.KeywordDelegate());
    internal static IdentifierText Event = new IdentifierText(Strings.KeywordEvent());
    // The return type of a method that returns nothing (a signature's void, kept as Token.Other).
    internal static IdentifierText Void = new IdentifierText(Strings.KeywordVoid());
    // Field modifiers (const, readonly).
    internal static IdentifierText Const = new IdentifierText(Strings.KeywordConst());
    internal static IdentifierText ReadOnly = new IdentifierText(Strings.KeywordReadOnly());
    /// <summary>
    /// Case, Default and Lock are built from their own named entries, like the other named fields.
    /// </summary>
    internal static IdentifierText Case = new IdentifierText(Strings.KeywordCase());
    internal static IdentifierText Default = new IdentifierText(Strings.KeywordDefault());
    internal static IdentifierText Lock = new IdentifierText(Strings.KeywordLock());
    // The instance a method runs on (argument 0 of an instance method, UShortLiteral).
    internal static IdentifierText This = new IdentifierText(Strings.KeywordThis());

    /// <summary>
    /// Rebuilds a keyword item from its saved text (KnownTypeTable.Load).
    /// </summary>
    internal static IEmitItem FromText(string text)
    {
        // A new IdentifierText is built on every call, even when the text equals that of a field
        // above. The result is therefore never the same object as any field of this class.
        return new IdentifierText(text);
    }
}
