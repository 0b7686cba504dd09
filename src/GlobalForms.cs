/*
 * Three forms, created once when the class is first used and shared by the whole program.
 */
using DisSharp;
internal class GlobalForms
{
	internal static OptionsForm Options = new OptionsForm();
	internal static ListForm ListWindow = new ListForm();
	internal static RegisterForm RegisterWindow = new RegisterForm();
}
