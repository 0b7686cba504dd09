class ConfigurableCommand : CommandBase
{
    /// <summary>
    /// The command is offered only while CommandHub.del._2() returns a target.
    /// </summary>
    protected override bool IsAvailable { get  { return CommandHub.del._2() != null; } }
}
