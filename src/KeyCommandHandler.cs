using System.Windows.Forms;

/// <summary>
/// Handler for a key that KeyAwareTextBox reports (Enter, Escape).
/// </summary>
internal delegate void KeyCommandHandler(object sender, Keys key);
