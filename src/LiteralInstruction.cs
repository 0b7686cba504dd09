/// <summary>
/// Caches emit items for integers, one ResourceName and one LiteralText per value, so repeated
/// numbers reuse the same object. Entries are added on first use and never removed.
/// </summary>
internal class LiteralInstruction {
    private static System.Collections.Hashtable textCache = new System.Collections.Hashtable();
    private static System.Collections.Hashtable labelCache = new System.Collections.Hashtable();
    internal static ResourceName GetText(int value) {
        object key = value;
        if (textCache.ContainsKey(key)) {
            return (ResourceName)textCache[key];
        }
        ResourceName text = new ResourceName(value.ToString());
        textCache.Add(key, text);
        return text;
    }
    internal static LiteralText GetLabel(int value) {
        object key = value;
        if (labelCache.ContainsKey(key)) {
            return (LiteralText)labelCache[key];
        }
        LiteralText label = new LiteralText(value.ToString());
        labelCache.Add(key, label);
        return label;
    }
    public LiteralInstruction() {
    }
}
