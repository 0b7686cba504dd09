internal partial class TreeCleaner {
    // Flag
    private static bool changed;
    internal static void Run() {
	int x = 0;
	bool y = true;
	do {
	    // Each pass runs Clean over the pending list. The loop stops when a pass makes no change,
	    // or after 125 passes.
	    TreeCleaner.changed = false;
	    TreeCleaner.Clean(CacheRegistry.Pending);
	    if (!TreeCleaner.changed) {
		y = false;
	    }
	    x++;
	} while (y && x < 125);
    }

    private static void Clean(System.Collections.ArrayList nodes)
    {
        throw new System.NotImplementedException();
    }
}
