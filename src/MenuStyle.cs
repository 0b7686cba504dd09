/// <summary>
/// How the menus are drawn, as chosen in the options dialog.
/// </summary>
internal enum MenuStyle
{
    IDE,
    Plain
}
