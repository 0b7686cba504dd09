/// <summary>
/// Lists the assembly references one per line: the name padded to one column past the longest name,
/// then the four version parts joined by dots. A suffix is added when the reference is not loaded.
/// Entry 0 of the references table is skipped, and names gets an empty placeholder there so its
/// indexes match the table's. The finished writer goes to CommandHub.AddNode under the references
/// item.
/// </summary>
internal class ExportListCommand : ProtectedCommand {
    internal override void Execute(object parameter) {
        if (CommandHub.IsEmpty()) {
            return;
        }
        CodeWriter writer = new CodeWriter();
        names.Clear();
        names.Add(string.Empty);
        System.Collections.ArrayList references = ResourceTable.AssemblyRefsTable.entries;
        int index;
        ProjectData.ReferenceInfo reference;
        for (index = 1; index < references.Count; index++) {
            reference = references[index] as ProjectData.ReferenceInfo;
            names.Add(AppGlobals.NamePool.GetAt(reference.NameIndex));
        }
        int width = 0;
        for (int i = 1; i < references.Count; i++) {
            if (names[i].Length > width) {
                width = names[i].Length;
            }
        }
        // width is the longest name plus one. Names of 6 and 10 characters get width 11, so they
        // are followed by 5 and 1 spaces.
        width++;
        for (int i = 1; i < references.Count; i++) {
            ProjectData.ReferenceInfo info = references[i] as ProjectData.ReferenceInfo;
            builder.Length = 0;
            builder.Append(names[i]);
            for (int pad = 0; pad < width - names[i].Length; pad++) {
                builder.Append(' ');
            }
            // Writes MajorVersion.MinorVersion.BuildNumber.RevisionNumber, separated by dots.
            builder.Append(info.MajorVersion);
            builder.Append('.');
            builder.Append(info.MinorVersion);
            builder.Append('.');
            builder.Append(info.BuildNumber);
            builder.Append('.');
            builder.Append(info.RevisionNumber);
            // The suffix is added only to entries that are not loaded.
            if (!info.IsLoaded) {
                builder.Append(suffix);
            }
            writer.StartLine(new ResourceName(builder.ToString()));
        }
        writer.NewLine();
        CommandHub.AddNode(writer, AppGlobals.Project.referencesItem, Strings.ReferencesTitle(), Options.Listing);
    }
    /// <summary>
    /// Shared static buffers: names is cleared on each run and builder before each line.
    /// </summary>
    private static System.Text.StringBuilder builder = new System.Text.StringBuilder(50);
    private static System.Collections.Specialized.StringCollection names = new System.Collections.Specialized.StringCollection();
    private static string suffix = Strings.ReferenceSuffix();
    public ExportListCommand() {
    }
}
