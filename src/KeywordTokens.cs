/*
 * Provides sixty-four shared ResourceName values, each built once from a string returned by the
 * Strings class when KeywordTokens is first used. The fields are static and writable, so every
 * caller sees the same instance, and assigning a new ResourceName to one of them changes it for
 * every later reader. The numbered names follow declaration order from Keyword02 to Keyword64,
 * with PrimaryKeyword in the first place.
 */
using System.Windows.Forms;

/// <summary>
/// Every member is a static field, so no instance of this class is ever needed to reach them.
/// </summary>
internal class KeywordTokens
{
    /// <summary>
    /// The first keyword resource; unlike the rest it carries a descriptive name instead of a
    /// number.
    /// </summary>
    internal static ResourceName PrimaryKeyword  = new ResourceName( Strings._726() );
    /// <summary>
    /// From here the names are numbered consecutively with no gaps; the number gives only the
    /// position in this list and has no link to the number of the Strings accessor used.
    /// </summary>
    internal static ResourceName Keyword02  = new ResourceName( Strings._820() );
    /// <summary>
    /// Static initializers run top to bottom when the class is first touched, so an exception from
    /// any Strings accessor stops type initialization and leaves every field of this class
    /// unusable, not only the one that failed.
    /// </summary>
    internal static ResourceName Keyword03  = new ResourceName( Strings._252() );
    internal static ResourceName Keyword04  = new ResourceName( Strings._78() );
    internal static ResourceName Keyword05  = new ResourceName( Strings._2() );
    internal static ResourceName Keyword06  = new ResourceName( Strings._552() );
    internal static ResourceName Keyword07  = new ResourceName( Strings._361() );
    internal static ResourceName Keyword08  = new ResourceName( Strings._515() );
    internal static ResourceName Keyword09  = new ResourceName( Strings._157() );
    internal static ResourceName Keyword10 = new ResourceName( Strings._502() );
    internal static ResourceName Keyword11 = new ResourceName( Strings._246() );
    internal static ResourceName Keyword12 = new ResourceName( Strings._274() );
    internal static ResourceName Keyword13 = new ResourceName( Strings._693() );
    internal static ResourceName Keyword14 = new ResourceName( Strings._729() );
    internal static ResourceName Keyword15 = new ResourceName( Strings._637() );
    internal static ResourceName Keyword16 = new ResourceName( Strings._602() );
    internal static ResourceName Keyword17 = new ResourceName( Strings._715() );
    internal static ResourceName Keyword18 = new ResourceName( Strings._384() );
    internal static ResourceName Keyword19 = new ResourceName( Strings._160() );
    internal static ResourceName Keyword20 = new ResourceName( Strings._630() );
    internal static ResourceName Keyword21 = new ResourceName( Strings._695() );
    internal static ResourceName Keyword22 = new ResourceName( Strings._407() );
    internal static ResourceName Keyword23 = new ResourceName( Strings._194() );
    internal static ResourceName Keyword24 = new ResourceName( Strings._142() );
    internal static ResourceName Keyword25 = new ResourceName( Strings._84() );
    internal static ResourceName Keyword26 = new ResourceName( Strings._678() );
    internal static ResourceName Keyword27 = new ResourceName( Strings._842() );
    internal static ResourceName Keyword28 = new ResourceName( Strings._753() );
    internal static ResourceName Keyword29 = new ResourceName( Strings._373() );
    internal static ResourceName Keyword30 = new ResourceName( Strings._265() );
    internal static ResourceName Keyword31 = new ResourceName( Strings._187() );
    internal static ResourceName Keyword32 = new ResourceName( Strings._548() );
    internal static ResourceName Keyword33 = new ResourceName( Strings._77() );
    internal static ResourceName Keyword34 = new ResourceName( Strings._638() );
    internal static ResourceName Keyword35 = new ResourceName( Strings._816() );
    internal static ResourceName Keyword36 = new ResourceName( Strings._655() );
    internal static ResourceName Keyword37 = new ResourceName( Strings._222() );
    internal static ResourceName Keyword38 = new ResourceName( Strings._647() );
    /// <summary>
    /// The only entry whose text comes from Strings.dcb instead of a numbered accessor; it is still
    /// fetched once, during the same type initialization as the others.
    /// </summary>
    internal static ResourceName Keyword39 = new ResourceName( Strings.dcb() );
    internal static ResourceName Keyword40 = new ResourceName( Strings._492() );
    internal static ResourceName Keyword41 = new ResourceName( Strings._783() );
    internal static ResourceName Keyword42 = new ResourceName( Strings._539() );
    internal static ResourceName Keyword43 = new ResourceName( Strings._442() );
    internal static ResourceName Keyword44 = new ResourceName( Strings._807() );
    internal static ResourceName Keyword45 = new ResourceName( Strings._140() );
    internal static ResourceName Keyword46 = new ResourceName( Strings._692() );
    internal static ResourceName Keyword47 = new ResourceName( Strings._141() );
    internal static ResourceName Keyword48 = new ResourceName( Strings._457() );
    internal static ResourceName Keyword49 = new ResourceName( Strings._569() );
    internal static ResourceName Keyword50 = new ResourceName( Strings._814() );
    internal static ResourceName Keyword51 = new ResourceName( Strings._444() );
    internal static ResourceName Keyword52 = new ResourceName( Strings._481() );
    internal static ResourceName Keyword53 = new ResourceName( Strings._537() );
    internal static ResourceName Keyword54 = new ResourceName( Strings._459() );
    internal static ResourceName Keyword55 = new ResourceName( Strings._279() );
    internal static ResourceName Keyword56 = new ResourceName( Strings._401() );
    internal static ResourceName Keyword57 = new ResourceName( Strings._607() );
    internal static ResourceName Keyword58 = new ResourceName( Strings._797() );
    internal static ResourceName Keyword59 = new ResourceName( Strings._169() );
    internal static ResourceName Keyword60 = new ResourceName( Strings._624() );
    internal static ResourceName Keyword61 = new ResourceName( Strings._623() );
    internal static ResourceName Keyword62 = new ResourceName( Strings._150() );
    internal static ResourceName Keyword63 = new ResourceName( Strings._376() );
    /// <summary>
    /// Last of the sixty-four; a new keyword needs a new field here, and its string is then fetched
    /// as part of the same one-time initialization.
    /// </summary>
    internal static ResourceName Keyword64 = new ResourceName( Strings._256() );
}
