using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

/// <summary>
/// A font by name and size, as edited in the options dialog. The text view lays text out in a
/// fixed grid, so its font is chosen among fixed-pitch fonts only.
/// </summary>
[TypeConverter(typeof(ExpandableObjectConverter))]
[Editor(typeof(FontObject.FontPicker), typeof(UITypeEditor))]
internal class FontObject
{
    private string name;
    private float size;
    private bool fixedPitchOnly;

    internal FontObject(string name, float size, bool fixedPitchOnly)
    {
        this.name = name;
        this.size = size;
        this.fixedPitchOnly = fixedPitchOnly;
    }

    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    public float Size
    {
        get { return size; }
        set { size = value; }
    }

    public override string ToString()
    {
        return name + ", " + size.ToString();
    }

    /// <summary>
    /// Opens the font dialog on the current font and returns the one picked.
    /// </summary>
    internal class FontPicker : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            FontObject font = value as FontObject;
            if (font == null)
            {
                return value;
            }
            using (FontDialog dialog = new FontDialog())
            {
                dialog.FixedPitchOnly = font.fixedPitchOnly;
                dialog.ShowEffects = false;
                dialog.Font = new System.Drawing.Font(font.name, font.size);
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    return new FontObject(dialog.Font.Name, dialog.Font.SizeInPoints, font.fixedPitchOnly);
                }
            }
            return value;
        }
    }
}
