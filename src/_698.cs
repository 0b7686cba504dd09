/// <summary>
/// The method bodies of one module, as the background decompiler walks them. _1 queues the module
/// for the background decompiler again.
/// </summary>
internal class _698
{
    private ModuleContext2 module;

    internal _698(ModuleContext2 module)
    {
        this.module = module;
    }

    internal EntryTable Entries
    {
        get { return module.symbols.Methods; }
    }

    internal void _1()
    {
        AppComponents.WorkPump.Enqueue(module);
    }
}
