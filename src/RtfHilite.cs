class RtfHilite {
    // RTF header line
    private string header;
    // Last color appended
    private int lastColor = -1;
    // Format line taken from the source RTF
    private string formatLine;
    // Output text
    private System.Text.StringBuilder output = new System.Text.StringBuilder(2000);
    internal RtfHilite(RtfView view) {
	string rtf = view.Rtf;
	int length = rtf.Length;
	bool hasLineBreak = false;
	// Splits the current RTF into its first line (the header) and the next non-blank line (the
	// format line). Each is kept only if a line break follows the first line.
	if (length > 0) {
	    int headerEnd;
	    // Starting at 1 means a line break in position 0 is not treated as the end of the header.
	    for (headerEnd = 1; headerEnd < length; headerEnd++) {
		if (rtf[headerEnd] == '\r' || rtf[headerEnd] == '\n') {
		    hasLineBreak = true;
		    break;
		}
	    }
	    int formatStart;
	    for (formatStart = headerEnd; formatStart < length && (rtf[formatStart] == '\r' || rtf[formatStart] == '\n');
		 formatStart++) {
	    }
	    int formatEnd;
	    for (formatEnd = formatStart; formatEnd < length; formatEnd++) {
		if (rtf[formatEnd] == '\r' || rtf[formatEnd] == '\n') {
		    break;
		}
	    }
	    if (hasLineBreak) {
		header = rtf.Substring(0, headerEnd);
		if (formatEnd > formatStart && formatStart < length) {
		    this.formatLine = rtf.Substring(formatStart, formatEnd - formatStart);
		}
	    }
	}
    }
    // Append colored text to stream
    internal void Append(int color, string text) {
	// Writes a color switch only when the color changes. Index color maps to \cf(color+1) because
	// table entry 0 is the default color.
	if (color != lastColor) {
	    output.Append("\\cf");
	    output.Append((color + 1).ToString());
	    output.Append(" ");
	    lastColor = color;
	}
	for (int i =0; i < text.Length; i++) {
	    char ch =text[i];
	    switch (ch) {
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
		output.Append(ch);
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
	int lastIndex=9;
	output.Insert(0, "}\r\n");
	for (int i=0; i< 10;i++) {
	    System.Drawing.Color color = ColorSettings.GetColor(lastIndex - i);
	    output.Insert(0, ";");
	    output.Insert(0, color.B.ToString());
	    output.Insert(0, "\\blue");
	    output.Insert(0, color.G.ToString());
	    output.Insert(0, "\\green");
	    output.Insert(0, color.R.ToString());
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
