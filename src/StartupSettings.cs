/// <summary>
/// Switch for the optional step of StartupRunner (OptionalInitializer). Nothing in the program
/// turns it on, so the step stays off.
/// </summary>
internal class StartupSettings
{
	internal static bool Enabled;
}

/// <summary>
/// The optional step run by OptionalInitializer when StartupSettings.Enabled is set.
/// </summary>
internal class StartupTask
{
	/// <summary>
	/// Nothing turns the step on (StartupSettings), and nothing in the code shows what it would
	/// change; the statements stay as they are.
	/// </summary>
	internal static void Run()
	{
	}
}
