using System.Collections;

internal class TokenIdentifierTable
{
  /// <summary>
  /// Fills the lookup table once, mapping each prefixed string to its token. Add throws on a
  /// duplicate key, so every prefixed string must be distinct.
  /// </summary>
  static TokenIdentifierTable()
  {
    prefix = Strings._699();
    Add(Strings._591(), _532.Token00);
    Add(Strings._628(), _532.Token01);
    Add(Strings._89(), _532.Token02);
    Add(Strings._854(), _532.Token03);
    Add(Strings._410(), _532.Token04);
    Add(Strings._182(), _532.Token05);
    Add(Strings._155(), _532.Token06);
    Add(Strings._346(), _532.Token07);
    Add(Strings._396(), _532.Token08);
    Add(Strings._589(), _532.Token09);
    Add(Strings._251(), _532.Token10);
    Add(Strings._441(), _532.Token11);
    Add(Strings._634(), _532.Token12);
    Add(Strings._490(), _532.Token13);
    Add(Strings._606(), _532.Token14);
    Add(Strings._514(), _532.Token15);
    Add(Strings._775(), _532.Token16);
    Add(Strings._19(), _532.Token17);
    Add(Strings._748(), _532.Token18);
    Add(Strings._659(), _532.Token19);
    Add(Strings._616(), _532.Token20);
    Add(Strings._432(), _532.Token21);
    Add(Strings._153(), _532.Token22);
    Add(Strings._391(), _532.Token23);
    Add(Strings._184(), _532.Token24);
    Add(Strings._439(), _532.Token25);
  }

  #region internal

  #endregion

  #region private
  private static void Add(string x, _532 y)
  {
    hash.Add(prefix + x, y);
  }

  /// <summary>
  /// There are 26 entries and a load factor of 0.5. A capacity of 54 holds them all without
  /// rehashing.
  /// </summary>
  private static Hashtable hash = new Hashtable (54, (float)0.5);
  private static string prefix;

  #endregion
}
