/// <summary>
/// Tokens that TokenIdentifierTable maps its prefixed names to.
/// </summary>
internal enum IdentifierToken : byte
{
    Token00, Token01, Token02, Token03, Token04, Token05, Token06, Token07, Token08, Token09,
    Token10, Token11, Token12, Token13, Token14, Token15, Token16, Token17, Token18, Token19,
    Token20, Token21, Token22, Token23, Token24, Token25
}
