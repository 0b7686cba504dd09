/// <summary>
/// The method bodies of one module, as the background decompiler walks them. Requeue queues the module
/// for the background decompiler again.
/// </summary>
internal class ModuleMethodBodies
{
    private ProjectModule module;

    internal ModuleMethodBodies(ProjectModule module)
    {
        this.module = module;
    }

    internal EntryTable Entries
    {
        get { return module.records.Methods; }
    }

    internal void Requeue()
    {
        AppComponents.WorkPump.Enqueue(module);
    }
}
