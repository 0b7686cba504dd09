/*
 * Caches System.Type objects in static fields, which the static constructor fills once on first
 * use of the class. The first 28 come from typeof over the built-in primitives, string and object,
 * and over one-dimensional arrays of each. The other 21 are looked up by name in one assembly
 * loaded through Assembly.LoadWithPartialName, with every name built from Strings lookups. Callers
 * read the fields directly and never trigger further loading.
 */
using System;
using System.Reflection;

internal class TypeRegistry
{
    /// <summary>
    /// The fields are writable statics. Inside this class, only the static constructor assigns
    /// them.
    /// </summary>
    internal static System.Type BoolType;
    internal static System.Type CharType;
    internal static System.Type SByteType;
    internal static System.Type ByteType;
    internal static System.Type ShortType;
    internal static System.Type UShortType;
    internal static System.Type IntType;
    internal static System.Type UIntType;
    internal static System.Type LongType;
    internal static System.Type ULongType;
    internal static System.Type FloatType;
    internal static System.Type DoubleType;
    internal static System.Type StringType;
    internal static System.Type ObjectType;
    internal static System.Type BoolArrayType;
    internal static System.Type CharArrayType;
    internal static System.Type SByteArrayType;
    internal static System.Type ByteArrayType;
    internal static System.Type ShortArrayType;
    internal static System.Type UShortArrayType;
    internal static System.Type IntArrayType;
    internal static System.Type UIntArrayType;
    internal static System.Type LongArrayType;
    internal static System.Type ULongArrayType;
    internal static System.Type FloatArrayType;
    internal static System.Type DoubleArrayType;
    internal static System.Type StringArrayType;
    internal static System.Type ObjectArrayType;
    internal static System.Type DecimalType;
    internal static System.Type DateTimeType;
    internal static System.Type GuidType;
    internal static System.Type EncodingType;
    internal static System.Type StreamType;
    internal static System.Type RegexType;
    internal static System.Type UriType;
    internal static System.Type VersionType;
    internal static System.Type ExceptionType;
    internal static System.Type HashtableType;
    internal static System.Type ArrayListType;
    internal static System.Type ColorType;
    internal static System.Type PlainType;
    internal static System.Type SimpleTypeAlt;
    internal static System.Type NestedTypeA;
    internal static System.Type NestedTypeB;
    internal static System.Type NestedTypeC;
    internal static System.Type NestedTypeD;
    internal static System.Type NestedTypeE;
    internal static System.Type NestedTypeF;
    internal static System.Type NestedTypeG;

    static TypeRegistry()
    {
        // typeof is resolved without any name lookup. If the static constructor later throws,
        // however, these fields become unreachable too, because every later access to the class
        // throws TypeInitializationException.
        BoolType = typeof(bool);
        CharType = typeof(char);
        SByteType = typeof(sbyte);
        ByteType = typeof(byte);
        ShortType = typeof(short);
        UShortType = typeof(ushort);
        IntType = typeof(int);
        UIntType = typeof(uint);
        LongType = typeof(long);
        ULongType = typeof(ulong);
        FloatType = typeof(float);
        DoubleType = typeof(double);
        StringType = typeof(string);
        ObjectType = typeof(object);
        BoolArrayType = typeof(bool[]);
        CharArrayType = typeof(char[]);
        SByteArrayType = typeof(sbyte[]);
        ByteArrayType = typeof(byte[]);
        ShortArrayType = typeof(short[]);
        UShortArrayType = typeof(ushort[]);
        IntArrayType = typeof(int[]);
        UIntArrayType = typeof(uint[]);
        LongArrayType = typeof(long[]);
        ULongArrayType = typeof(ulong[]);
        FloatArrayType = typeof(float[]);
        DoubleArrayType = typeof(double[]);
        StringArrayType = typeof(string[]);
        ObjectArrayType = typeof(object[]);

        // LoadWithPartialName returns null when no assembly matches. The GetType calls below would
        // then throw, and the static constructor would fail as a whole.
        System.Reflection.Assembly asm = System.Reflection.Assembly.LoadWithPartialName(Strings._586());
        // suffix is added to many of the lookup names below.
        string suffix = Strings._681();

        // Assembly.GetType(string) returns null rather than throwing when a name is not found, so
        // a missing type leaves only its own field null and the later lookups still run.
        DecimalType = asm.GetType(Strings._725() + suffix);
        DateTimeType = asm.GetType(Strings._118() + suffix);
        GuidType = asm.GetType(Strings._530() + suffix);
        EncodingType = asm.GetType(Strings._686() + suffix);
        StreamType = asm.GetType(Strings._254() + suffix);
        RegexType = asm.GetType(Strings._776() + suffix);
        UriType = asm.GetType(Strings._632() + suffix);
        VersionType = asm.GetType(Strings._238() + suffix);
        ExceptionType = asm.GetType(Strings._795() + suffix);
        HashtableType = asm.GetType(Strings._661() + suffix);
        ArrayListType = asm.GetType(Strings._188() + suffix);
        ColorType = asm.GetType(Strings._743() + suffix);

        // The three base names are fetched once and reused, since each appears in three lookups
        // below.
        string firstName = Strings._68();
        string secondName = Strings._379();
        string thirdName = Strings._857();
        // The two parts are joined once here and then appended to every base name in the second
        // group of lookups.
        string combinedSuffix = Strings._674() + Strings._625();

        // Three base names are each looked up alone, then with combinedSuffix, then with suffix, giving nine
        // fields.
        PlainType = asm.GetType(firstName);
        SimpleTypeAlt = asm.GetType(secondName);
        NestedTypeA = asm.GetType(thirdName);
        NestedTypeB = asm.GetType(firstName + combinedSuffix);
        NestedTypeC = asm.GetType(secondName + combinedSuffix);
        NestedTypeD = asm.GetType(thirdName + combinedSuffix);
        NestedTypeE = asm.GetType(firstName + suffix);
        NestedTypeF = asm.GetType(secondName + suffix);
        NestedTypeG = asm.GetType(thirdName + suffix);
    }
}
