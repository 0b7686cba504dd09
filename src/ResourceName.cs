/// <summary>
/// Emit item that wraps one string, reported by both Length and ToString.
/// </summary>
internal class ResourceName : IEmitItem {
    protected string text;
    internal ResourceName() {
    }
    internal ResourceName(string value) {
        this.text = value;
    }
    internal override int Length {
        get {
            return this.text.Length;
        }
    }
    public override string ToString() {
        return this.text;
    }
}
