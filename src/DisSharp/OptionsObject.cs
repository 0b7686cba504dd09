using System.Drawing;

namespace DisSharp
{
    /// <summary>
    /// The settings the options dialog shows in its property grid. DisplayOptions and ColorSettings
    /// copy the current values in before the dialog opens and take them back on OK.
    /// </summary>
    internal class OptionsObject
    {
        internal OptionsObject()
        {
        }

        public int TabSpace { get; set; }
        public int MinEditorLength { get; set; }
        public bool UnicodeChars { get; set; }
        public bool EmptyLines { get; set; }
        public bool SingleStatementBrace { get; set; }

        // Export modes
        public bool Full { get; set; }
        public bool Short { get; set; }
        public bool Raw { get; set; }
        public bool Outline { get; set; }
        public bool Assembler { get; set; }

        // Display toggles
        public bool FullNames { get; set; }
        public bool HexValues { get; set; }
        public bool TypeDetail { get; set; }
        public bool SameWindow { get; set; }
        public bool AutoDecompile { get; set; }

        public int RecentFiles { get; set; }
        public MenuStyle MenuStyle { get; set; }

        public FontObject TreeFont { get; set; }
        public FontObject TextFont { get; set; }

        // Colours, in ColorSettings' profile order 0 to 9
        public Color TreeBackColor { get; set; }
        public Color TreeForeColor { get; set; }
        public Color TextBackColor { get; set; }
        public Color DefaultColor { get; set; }
        public Color KeywordColor { get; set; }
        public Color LabelColor { get; set; }
        public Color CommentColor { get; set; }
        public Color StringColor { get; set; }
        public Color EditableColor { get; set; }
        public Color TextSelectionColor { get; set; }
    }
}
