internal abstract class IEmitItem
{
    internal abstract int Length { get; }

    internal virtual int Padding => 3;

    internal virtual bool IsOptional => false;

    /// <summary>
    /// Marks the change tracker only when CanApply accepts y; otherwise shows an error and applies
    /// nothing.
    /// </summary>
    internal void Apply(ModuleContext2 x, string y)
    {
        if (CanApply(y))
        {
            OnApply(y);
            x.changeTracker._1 = true;
        }
        else
        {
            IdentifierValidator.ShowError(y);
        }
    }

    protected virtual void OnApply(string x)
    {
    }

    /// <summary>
    /// By default accepts only identifiers; subclasses can override the rule.
    /// </summary>
    protected virtual bool CanApply(string x)
    {
        return IdentifierValidator.IsIdentifier(x);
    }
}
