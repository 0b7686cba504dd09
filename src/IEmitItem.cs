internal abstract class IEmitItem
{
    internal abstract int Length { get; }

    internal virtual int Padding => 3;

    internal virtual bool IsOptional => false;

    /// <summary>
    /// Whether the code view may rename this item in place (InlineEditor).
    /// </summary>
    internal virtual bool IsEditable => false;

    /// <summary>
    /// Colour profile number (ColorSettings.GetColor) the item is drawn with; 3 is the default colour.
    /// </summary>
    internal virtual int SegmentKind => 3;

    /// <summary>
    /// Marks the change tracker only when ValidateValue accepts value; otherwise shows an error and applies
    /// nothing.
    /// </summary>
    internal void Apply(ProjectModule module, string value)
    {
        if (ValidateValue(value))
        {
            ApplyEdit(value);
            module.changeTracker.IsSet = true;
        }
        else
        {
            IdentifierValidator.ShowError(value);
        }
    }

    protected virtual void ApplyEdit(string value)
    {
    }

    /// <summary>
    /// By default accepts only identifiers; subclasses can override the rule.
    /// </summary>
    protected virtual bool ValidateValue(string value)
    {
        return IdentifierValidator.IsIdentifier(value);
    }
}
