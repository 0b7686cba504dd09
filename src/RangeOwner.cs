/// <summary>
/// Kind of a layout group (FlowGraphBuilder.BuildGroups): 0 plain, 1 try, 2 handler, 3 finally.
/// </summary>
internal enum RangeOwner : byte
{
	None = 0,
	Try = 1,
	Handler = 2,
	Finally = 3
}
