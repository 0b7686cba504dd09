class RtfHilite {
    // RTF header line
    private string header;
    // Last color appended
    private int lastColor = -1;
    // Format line taken from the source RTF
    private string formatLine;
    // Output text
    private System.Text.StringBuilder output = new System.Text.StringBuilder(2000);
    internal RtfHilite(RtfView x) {
	string y = x.Rtf;
	int @as = y.Length;
	bool by = false;
	// Splits the current RTF into its first line (the header) and the next non-blank line (the
	// format line). Each is kept only if a line break follows the first line.
	if (@as > 0) {
	    int @do;
	    // Starting at 1 means a line break in position 0 is not treated as the end of the header.
	    for (@do = 1; @do < @as; @do++) {
		if (y[@do] == '\r' || y[@do] == '\n') {
		    by = true;
		    break;
		}
	    }
	    int @if;
	    for (@if = @do; @if < @as && (y[@if] == '\r' || y[@if] == '\n');
		 @if++) {
	    }
	    int @in;
	    for (@in = @if; @in < @as; @in++) {
		if (y[@in] == '\r' || y[@in] == '\n') {
		    break;
		}
	    }
	    if (by) {
		header = y.Substring(0, @do);
		if (@in > @if && @if < @as) {
		    this.formatLine = y.Substring(@if, @in - @if);
		}
	    }
	}
    }
    // Append colored text to stream
    internal void Append(int x, string y) {
	// Writes a color switch only when the color changes. Index x maps to \cfx+1 because color
	// table entry 0 is the default color.
	if (x != lastColor) {
	    output.Append("\\cf");
	    output.Append((x + 1).ToString());
	    output.Append(" ");
	    lastColor = x;
	}
	for (int @as =0; @as < y.Length; @as++) {
	    char by =y[@as];
	    switch (by) {
	    // Braces and backslashes are RTF control characters and must be escaped to appear as text.
	    case '{':
		output.Append("\\{");
		break;

	    case '}':
		output.Append("\\}");
		break;

	    case '\\':
		output.Append("\\\\");
		break;

	    default:
		output.Append(by);
		break;
	    }
	}
    }
    // Append a newline
    internal void NewLine() {
	output.Append("\\cf0\\par\r\n");
	// After \cf0, the next Append must write its color again, so the cached color is cleared.
	lastColor= -1;
    }
    public override string ToString() {
	// Built on a copy, so the text appended so far stays as it is for the next call
	System.Text.StringBuilder output = new System.Text.StringBuilder(this.output.ToString());
	// Build useful header
	if (formatLine!=null) {
	    // Drops the last 4 characters of the captured format line before reusing it as the
	    // paragraph prefix.
	    output.Insert(0, formatLine.Substring(0, formatLine.Length- 4));
	}
	else {
	    output.Insert(0, "\\viewkind4\\uc1\\pard\\f0\\fs26");
	}
	// Build color table
	int x=9;
	output.Insert(0, "}\r\n");
	for (int y=0; y< 10;y++) {
	    System.Drawing.Color @as = ColorSettings.GetColor(x - y);
	    output.Insert(0, ";");
	    output.Insert(0, @as.B.ToString());
	    output.Insert(0, "\\blue");
	    output.Insert(0, @as.G.ToString());
	    output.Insert(0, "\\green");
	    output.Insert(0, @as.R.ToString());
	    output.Insert(0, "\\red");
	}
	output.Insert(0, "{\\colortbl ;");
	if (header!=null) {
	    output.Insert(0, "\r\n");
	    output.Insert(0, header);
	} else {
	    output.Insert(0, "{\\rtf1\\ansi\r\n");
	}
	// Build end
	output.Append("}\r\n");
	return output.ToString();
    }
}
