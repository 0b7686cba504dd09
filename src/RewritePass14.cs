/// <summary>
/// Steps of StartupRunner that no class of the code holds (the other steps are joined to the
/// existing passes).
/// </summary>
internal class BuilderPass2
{
	/// <summary>
	/// Runs between building the statements and linking their jumps. Nothing in the code shows a
	/// change it must make there; the statements stay as built.
	/// </summary>
	internal static void Run(FlowGraphBuilder builder)
	{
	}
}

internal class AnalysisPass2
{
	/// <summary>
	/// Runs on the scoped statements before they are kept in the entry. Nothing in the code shows a
	/// change it must make there; the statements stay as they are.
	/// </summary>
	internal static void Run()
	{
	}
}

internal class RewritePass14
{
	/// <summary>
	/// Nothing in the code shows what it must change; the statements stay as they are.
	/// </summary>
	internal static void Run()
	{
	}
}

internal class RewritePass15
{
	/// <summary>
	/// Nothing in the code shows what it must change; the statements stay as they are.
	/// </summary>
	internal static void Run()
	{
	}
}

internal class RewritePass17
{
	/// <summary>
	/// Nothing in the code shows what it must change; the statements stay as they are.
	/// </summary>
	internal static void Run()
	{
	}
}

internal class RewritePass18
{
	/// <summary>
	/// Nothing in the code shows what it must change; the statements stay as they are.
	/// </summary>
	internal static void Run()
	{
	}
}

internal class RewritePass19
{
	/// <summary>
	/// Nothing in the code shows what it must change; the statements stay as they are.
	/// </summary>
	internal static void Run()
	{
	}
}
