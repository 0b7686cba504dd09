/*
 * Text box that turns Enter and Escape key-down messages into events before normal key processing.
 * Adding and removing handlers is synchronized on the instance.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;

internal class KeyAwareTextBox : TextBox
{
	private KeyCommandHandler enterPressed;

	private KeyCommandHandler escapePressed;

	[MethodImpl(MethodImplOptions.Synchronized)]
	internal void AddEnterHandler(KeyCommandHandler handler)
	{
		enterPressed += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	internal void RemoveEnterHandler(KeyCommandHandler handler)
	{
		enterPressed -= handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	internal void AddEscapeHandler(KeyCommandHandler handler)
	{
		escapePressed += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	internal void RemoveEscapeHandler(KeyCommandHandler handler)
	{
		escapePressed -= handler;
	}

	public override bool PreProcessMessage(ref Message msg)
	{
		// 256 is WM_KEYDOWN; returning true marks the key handled, so the text box never gets
		// Enter or Escape, even with no handler attached.
		if (msg.Msg == 256)
		{
			if (checked((int)(long)msg.WParam) == (int)Keys.Enter)
			{
				enterPressed?.Invoke(this, Keys.Enter);
				return true;
			}
			if (checked((int)(long)msg.WParam) == (int)Keys.Escape)
			{
				escapePressed?.Invoke(this, Keys.Escape);
				return true;
			}
		}
		return base.PreProcessMessage(ref msg);
	}

	public KeyAwareTextBox()
	{
	}
}
