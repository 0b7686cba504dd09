/*
 * Fills a static Hashtable that maps identifier strings to the IdentifierToken values Token00 to
 * Token25. Each key is a shared prefix followed by a name. The table is built once, in the static
 * constructor.
 */
using System.Collections;

internal class TokenIdentifierTable
{
  static TokenIdentifierTable()
  {
    // The prefix must be set before the first Add, which reads it. The hash already exists because
    // static field initializers run before the static constructor body.
    prefix = Strings._699();
    Add(Strings._591(), IdentifierToken.Token00);
    Add(Strings._628(), IdentifierToken.Token01);
    Add(Strings._89(), IdentifierToken.Token02);
    Add(Strings._854(), IdentifierToken.Token03);
    Add(Strings._410(), IdentifierToken.Token04);
    Add(Strings._182(), IdentifierToken.Token05);
    Add(Strings._155(), IdentifierToken.Token06);
    Add(Strings._346(), IdentifierToken.Token07);
    Add(Strings._396(), IdentifierToken.Token08);
    Add(Strings._589(), IdentifierToken.Token09);
    Add(Strings._251(), IdentifierToken.Token10);
    Add(Strings._441(), IdentifierToken.Token11);
    Add(Strings._634(), IdentifierToken.Token12);
    Add(Strings._490(), IdentifierToken.Token13);
    Add(Strings._606(), IdentifierToken.Token14);
    Add(Strings._514(), IdentifierToken.Token15);
    Add(Strings._775(), IdentifierToken.Token16);
    Add(Strings._19(), IdentifierToken.Token17);
    Add(Strings._748(), IdentifierToken.Token18);
    Add(Strings._659(), IdentifierToken.Token19);
    Add(Strings._616(), IdentifierToken.Token20);
    Add(Strings._432(), IdentifierToken.Token21);
    Add(Strings._153(), IdentifierToken.Token22);
    Add(Strings._391(), IdentifierToken.Token23);
    Add(Strings._184(), IdentifierToken.Token24);
    Add(Strings._439(), IdentifierToken.Token25);
  }

  #region private
  private static void Add(string name, IdentifierToken token)
  {
    // Hashtable.Add throws ArgumentException on a repeated key, so two equal prefixed names would
    // make the type's initialization fail.
    hash.Add(prefix + name, token);
  }

  private static Hashtable hash = new Hashtable (54, 0.5f);
  private static string prefix;

  #endregion
}
