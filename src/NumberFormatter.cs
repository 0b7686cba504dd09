/// <summary>
/// Every method reuses one static StringBuilder, so calls must not overlap.
/// </summary>
internal class NumberFormatter {
    private static System.Text.StringBuilder buffer = new System.Text.StringBuilder();

    /// <summary>
    /// Forces a '.' decimal point whatever the current culture, and adds ".0" to whole numbers
    /// without an exponent so the text reads as a floating literal. Example: 3 becomes "3.0", "2,5"
    /// becomes "2.5" and "1E-10" stays as it is.
    /// </summary>
    internal static string FormatFloat(float value) {
        bool hasPoint = false;
        buffer.Length = 0;
        buffer.Append(value);
        for (int i = 0; i < buffer.Length; i++) {
            if (buffer[i] == ',') {
                buffer[i] = '.';
                hasPoint = true;
            }
            if (buffer[i] == '.' || buffer[i] == 'E')
                hasPoint = true;
        }
        if (!hasPoint)
            buffer.Append(".0");
        return buffer.ToString();
    }

    internal static string FormatDouble(double value) {
        bool hasPoint = false;
        buffer.Length = 0;
        buffer.Append(value);
        for (int i = 0; i < buffer.Length; i++) {
            if (buffer[i] == ',') {
                buffer[i] = '.';
                hasPoint = true;
            }
            if (buffer[i] == '.' || buffer[i] == 'E')
                hasPoint = true;
        }
        if (!hasPoint)
            buffer.Append(".0");
        return buffer.ToString();
    }

    /// <summary>
    /// Replaces every comma, not only a decimal separator.
    /// </summary>
    internal static string ToInvariant(string text) {
        buffer.Length = 0;
        buffer.Append(text);
        for (int i = 0; i < buffer.Length; i++) {
            if (buffer[i] == ',')
                buffer[i] = '.';
        }
        return buffer.ToString();
    }

    internal static string EscapeString(string text) {
        buffer.Length = 0;
        for (int i = 0; i < text.Length; i++) {
            int ch = text[i];
            switch (ch) {
                case 34: buffer.Append("\\\""); continue;
                case 92: buffer.Append("\\\\"); continue;
                case 0: buffer.Append("\\0"); continue;
                case 7: buffer.Append("\\a"); continue;
                case 8: buffer.Append("\\b"); continue;
                case 12: buffer.Append("\\f"); continue;
                case 10: buffer.Append("\\n"); continue;
                case 13: buffer.Append("\\r"); continue;
                case 9: buffer.Append("\\t"); continue;
                case 11: buffer.Append("\\v"); continue;
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6: break;
            }
            if (ch < 0X20 || ch > 0X7E && DisplayOptions.UnicodeChars) {
                buffer.Append("\\u");
                buffer.Append(ch.ToString("X").PadLeft(4, '0'));
            } else {
                buffer.Append(text[i]);
            }
        }
        return buffer.ToString();
    }
}
