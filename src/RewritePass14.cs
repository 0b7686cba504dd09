/// <summary>
/// Steps of StartupRunner that no class of the code holds and whose work nothing in the code
/// describes (the other steps are joined to the existing passes). Each throws until it is written;
/// StartupRunner then reruns only the steps before it, and the final steps.
/// </summary>
internal class BuilderPass2
{
	internal static void Run(FlowGraphBuilder builder)
	{
		throw new System.NotImplementedException();
	}
}

internal class AnalysisPass2
{
	internal static void Run()
	{
		throw new System.NotImplementedException();
	}
}

internal class RewritePass14
{
	internal static void Run()
	{
		throw new System.NotImplementedException();
	}
}

internal class RewritePass15
{
	internal static void Run()
	{
		throw new System.NotImplementedException();
	}
}

internal class RewritePass17
{
	internal static void Run()
	{
		throw new System.NotImplementedException();
	}
}

internal class RewritePass18
{
	internal static void Run()
	{
		throw new System.NotImplementedException();
	}
}

internal class RewritePass19
{
	internal static void Run()
	{
		throw new System.NotImplementedException();
	}
}
