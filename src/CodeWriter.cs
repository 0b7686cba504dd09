/// <summary>
/// Collects emitted output as a list of lines, each a TextBuilderList of items. Append adds to the
/// last line, and NewLine or StartLine opens a new one, so a line must exist before the first
/// Append. IndentLevel indents a line when its first item arrives, and SuppressNextBreak makes the
/// next Append or StartLine do nothing at all. The finished lines go to a stream, a highlighting
/// buffer or a rich text box, and CopyTo gives each marker its character offset on the way. The
/// second group of members only forwards other names to these.
/// </summary>
internal class CodeWriter {
    /// <summary>
    /// Null unless the writer was built with withMarkers true. CopyTo matches the entries in list
    /// order against rising line numbers, so they must be sorted by index for every one to be
    /// reached.
    /// </summary>
    internal System.Collections.ArrayList Markers;
    internal int IndentLevel = 0;
    /// <summary>
    /// When set, the next Append or StartLine call returns at once without adding anything, and the
    /// flag is cleared; NewLine is not affected.
    /// </summary>
    internal bool SuppressNextBreak = false;
    private System.Collections.ArrayList lines = new System.Collections.ArrayList();
    internal CodeWriter() {
    }
    internal CodeWriter(bool withMarkers) {
        if (withMarkers) {
            Markers = new System.Collections.ArrayList();
        }
    }
    internal TextBuilderList this[int index] {
        get {
            return lines[index] as TextBuilderList;
        }
        set {
            lines[index] = value;
        }
    }
    internal int this[TextBuilderList line] {
        get {
            return lines.IndexOf(line);
        }
    }
    internal int Count {
        get {
            return lines.Count;
        }
    }
    internal void AddLine(TextBuilderList line) {
        lines.Add(line);
    }
    internal void AppendRange(TextBuilderList line) {
        for (int i = 0; i < line.Count(); i++) {
            this.Append(line.GetItem(i));
        }
    }
    internal void InsertFirst(TextBuilderList line) {
        lines.Insert(0, line);
    }
    internal void RemoveAt(int index) {
        // This check also catches -1. RemoveLine tests for -1 first, so removing a line that is
        // not in the list does nothing.
        if (index > lines.Count - 1 || index < 0) {
            throw new System.IndexOutOfRangeException(Strings.IndexErrorText() + Strings.IndexErrorDetail());
        }
        lines.RemoveAt(index);
    }
    internal void RemoveLine(TextBuilderList line) {
        int index = lines.IndexOf(line);
        if (index != -1) {
            this.RemoveAt(index);
        }
    }
    internal void Clear() {
        lines.Clear();
    }
    internal int IndexOfLine(TextBuilderList line) {
        return lines.IndexOf(line);
    }
    /// <summary>
    /// Splits a column width into whole tabs and leftover columns: if TabSpace were 4, width 10
    /// would give an IndentSegment of 2 and a remainder indent of 2. The indent goes onto the
    /// current last line directly, without the IndentLevel prefix.
    /// </summary>
    private void AppendIndent(int width) {
        int remainder;
        int tabs = System.Math.DivRem(width, DisplayOptions.TabSpace, out remainder);
        TextBuilderList line = lines[lines.Count - 1] as TextBuilderList;
        line.Add(new IndentSegment(tabs));
        if (remainder > 0) {
            line.Add(IndentInstruction.GetIndent(remainder));
        }
    }
    internal void NewLine() {
        this.AddLine(new TextBuilderList());
    }
    internal void NewLine(int indent) {
        this.NewLine();
        this.AppendIndent(indent);
    }
    internal void Append(IEmitItem item) {
        if (SuppressNextBreak) {
            SuppressNextBreak = false;
            return;
        }
        TextBuilderList line = lines[lines.Count - 1] as TextBuilderList;
        // The IndentLevel segment goes only before the first item of a line, so later items on
        // that line are not indented again.
        if (IndentLevel > 0 && line.Count() == 0) {
            line.Add(new IndentSegment(IndentLevel));
        }
        line.Add(item);
    }
    internal void StartLine(IEmitItem item) {
        if (SuppressNextBreak) {
            SuppressNextBreak = false;
            return;
        }
        this.AddLine(new TextBuilderList());
        this.Append(item);
    }
    internal void StartLine(int indent, IEmitItem item) {
        if (SuppressNextBreak) {
            SuppressNextBreak = false;
            return;
        }
        this.AddLine(new TextBuilderList());
        // AppendIndent always adds a segment, even for zero tabs, so the Append that follows sees
        // a non-empty line and adds no IndentLevel on top.
        this.AppendIndent(indent);
        this.Append(item);
    }
    internal void WriteTo(System.IO.StreamWriter output) {
        for (int i = 0; i < lines.Count; i++) {
            (lines[i] as TextBuilderList).WriteTo(output);
            output.WriteLine();
        }
    }
    internal void CopyTo(RtfHilite buffer) {
        bool hasMarkers = Markers != null;
        int nextMarkedLine = -1;
        int markerCount = 0;
        if (hasMarkers) {
            markerCount = Markers.Count;
        }
        int markerIndex = 0;
        int offset = 0;
        // A marker list that exists but is empty is treated like none, so Markers[0] is read only
        // when it is there.
        hasMarkers &= markerCount > 0;
        if (hasMarkers) {
            nextMarkedLine = (Markers[0] as Item).index;
        }
        for (int i = 0; i < lines.Count; i++) {
            TextBuilderList line = lines[i] as TextBuilderList;
            if (hasMarkers && nextMarkedLine == i) {
                Item marker = Markers[markerIndex] as Item;
                marker.slot = offset;
                markerIndex++;
                if (markerIndex < markerCount) {
                    nextMarkedLine = (Markers[markerIndex] as Item).index;
                }
            }
            offset += line.TotalLength() + 1;
            line.CopyTo(buffer);
            buffer.NewLine();
        }
    }
    internal void AppendToRichText(ContextRichTextBox box) {
        for (int i = 0; i < lines.Count; i++) {
            (lines[i] as TextBuilderList).AppendToRichText(box);
            // Lines are separated with CR LF here, while WriteTo relies on the stream's WriteLine.
            box.AppendText("\r\n");
        }
    }
    internal TextBuilderList First {
        get {
            return lines[0] as TextBuilderList;
        }
    }
    internal TextBuilderList Last {
        get {
            return lines[lines.Count - 1] as TextBuilderList;
        }
    }

    // The emitters call the members above under these other names.
    internal int Indent {
        get { return IndentLevel; }
        set { IndentLevel = value; }
    }
    internal int NestingLevel {
        get { return IndentLevel; }
        set { IndentLevel = value; }
    }
    internal System.Collections.ArrayList MarkerList {
        get { return Markers; }
    }
    /// <summary>
    /// Unlike AddLine(TextBuilderList), this overload opens a new line and appends the item to it.
    /// </summary>
    internal void AddLine(IEmitItem item) {
        this.StartLine(item);
    }
    internal TextBuilderList GetLine(int index) {
        return this[index];
    }
    internal int LineCount() {
        return this.Count;
    }
    internal int GetLineCount() {
        return this.Count;
    }
    internal void Add(IEmitItem item) {
        this.Append(item);
    }
    internal void Write(IEmitItem item) {
        this.Append(item);
    }
    internal void Write(TextBuilderList line) {
        this.AppendRange(line);
    }
    internal void WriteItems(TextBuilderList line) {
        this.AppendRange(line);
    }
    internal void AddRange(TextBuilderList line) {
        this.AppendRange(line);
    }
    internal void BeginLine(IEmitItem item) {
        this.StartLine(item);
    }
    internal void AppendLine(IEmitItem item) {
        this.StartLine(item);
    }
    internal void WriteLine(IEmitItem item) {
        this.StartLine(item);
    }
    internal void WriteOnNewLine(IEmitItem item) {
        this.StartLine(item);
    }
    internal void LineBreak() {
        this.NewLine();
    }
    internal void Begin() {
        this.NewLine();
    }
    internal void StartLine() {
        this.NewLine();
    }
    internal void WriteBlankLine() {
        this.NewLine();
    }
    internal void LineBreak(int indent) {
        this.NewLine(indent);
    }
    internal void PrependLine(TextBuilderList line) {
        this.InsertFirst(line);
    }
    internal void SaveTo(System.IO.StreamWriter output) {
        this.WriteTo(output);
    }
    internal TextBuilderList GetFirst() {
        return this.First;
    }
    internal TextBuilderList GetLast() {
        return this.Last;
    }
    /// <summary>
    /// Returns the last line, the same as Last.
    /// </summary>
    internal TextBuilderList GetOutput() {
        return this.Last;
    }
}
