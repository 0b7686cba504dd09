class ConfigurableCommand : CommandBase
{
    /// <summary>
    /// The command is offered only while CommandHub.Tabs.SelectedView() returns a target.
    /// </summary>
    protected override bool IsAvailable { get  { return CommandHub.Tabs.SelectedView() != null; } }
}
