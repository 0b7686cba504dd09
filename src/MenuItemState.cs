/*
 * Holds the drawing state of one menu item: its bounds, image indexes, mnemonic, and flags such as
 * separator, enabled and checked. The rectangle-only constructors fill defaults, while the command
 * constructors copy values from a MenuCommand through Initialize. Each value is read through a
 * method named after it. Only bounds, pressed, checked and infrequent also have a setter overload,
 * so the other values stay as constructed.
 */
using System.Drawing;
using Crownwood.Magic.Menus;

internal class MenuItemState
{
	protected int ImageIndexValue;

	protected int SelectedImageIndexValue;

	protected char MnemonicValue;

	protected bool EnabledValue;

	protected bool HasChildrenValue;

	protected bool HighlightedValue;

	protected bool SeparatorValue;

	protected bool HiddenValue;

	protected bool VisibleValue;

	protected bool PressedValue;

	protected bool CheckedValue;

	protected bool InfrequentValue;

	protected Rectangle BoundsValue;

	protected Rectangle ExtendedBoundsValue;

	protected MenuCommand CommandValue;

	public MenuItemState(Rectangle bounds)
	{
		ImageIndexValue = -1;
		SelectedImageIndexValue = -1;
		// The rectangle constructors store the character '0' here. The command constructors never
		// set this field, so it keeps the default '\0' unless the command text has a mnemonic.
		MnemonicValue = '0';
		EnabledValue = true;
		HasChildrenValue = false;
		HighlightedValue = false;
		SeparatorValue = false;
		HiddenValue = false;
		PressedValue = false;
		CheckedValue = false;
		InfrequentValue = false;
		VisibleValue = true;
		BoundsValue = bounds;
		ExtendedBoundsValue = bounds;
		CommandValue = null;
	}

	/// <summary>
	/// With highlighted false the item is a hidden separator; with it true a highlighted
	/// non-separator. Either way it starts invisible.
	/// </summary>
	public MenuItemState(Rectangle bounds, bool highlighted)
	{
		ImageIndexValue = -1;
		SelectedImageIndexValue = -1;
		MnemonicValue = '0';
		EnabledValue = true;
		HasChildrenValue = false;
		HighlightedValue = highlighted;
		SeparatorValue = !highlighted;
		HiddenValue = !highlighted;
		PressedValue = false;
		CheckedValue = false;
		InfrequentValue = false;
		VisibleValue = false;
		BoundsValue = bounds;
		ExtendedBoundsValue = bounds;
		CommandValue = null;
	}

	public MenuItemState(MenuCommand command, Rectangle bounds)
	{
		Initialize(command, bounds, bounds, -1, -1);
	}

	public MenuItemState(MenuCommand command, Rectangle bounds, Rectangle extendedBounds)
	{
		Initialize(command, bounds, extendedBounds, -1, -1);
	}

	public MenuItemState(MenuCommand command, Rectangle bounds, int imageIndex, int selectedImageIndex)
	{
		Initialize(command, bounds, bounds, imageIndex, selectedImageIndex);
	}

	/// <summary>
	/// command must not be null, because its Enabled, Infrequent, Text and MenuCommands are read.
	/// VisibleValue always starts false here.
	/// </summary>
	public void Initialize(MenuCommand command, Rectangle bounds, Rectangle extendedBounds, int imageIndex, int selectedImageIndex)
	{
		ImageIndexValue = imageIndex;
		SelectedImageIndexValue = selectedImageIndex;
		EnabledValue = command.Enabled;
		HighlightedValue = false;
		HiddenValue = false;
		BoundsValue = bounds;
		ExtendedBoundsValue = extendedBounds;
		CommandValue = command;
		PressedValue = false;
		CheckedValue = false;
		InfrequentValue = command.Infrequent;
		VisibleValue = false;
		// The text "-" marks a separator, the same text that ContextMenus.CreateSeparator uses.
		SeparatorValue = (CommandValue.Text == "-");
		HasChildrenValue = CommandValue.MenuCommands.Count > 0;
		int ampersand = -1;
		if (command.Text != null)
		{
			ampersand = command.Text.IndexOf('&');
		}
		// The mnemonic is the character after the first '&', upper-cased, and a trailing '&' gives
		// none. For example, "&Save" gives 'S' and "A&&B" gives '&', while "Save&" leaves the
		// field unchanged.
		if (ampersand != -1 && ampersand < command.Text.Length - 1)
		{
			MnemonicValue = char.ToUpper(command.Text[ampersand + 1]);
		}
	}

	public Rectangle Bounds()
	{
		return BoundsValue;
	}

	public void Bounds(Rectangle value)
	{
		BoundsValue = value;
	}

	public Rectangle ExtendedBounds()
	{
		return ExtendedBoundsValue;
	}

	public void ExtendedBounds(Rectangle value)
	{
		ExtendedBoundsValue = value;
	}

	public MenuCommand Command()
	{
		return CommandValue;
	}

	public bool IsSeparator()
	{
		return SeparatorValue;
	}

	public bool IsHidden()
	{
		return HiddenValue;
	}

	public bool IsHighlighted()
	{
		return HighlightedValue;
	}

	public bool HasChildren()
	{
		return HasChildrenValue;
	}

	public char Mnemonic()
	{
		return MnemonicValue;
	}

	public bool IsEnabled()
	{
		return EnabledValue;
	}

	public int ImageIndex()
	{
		return ImageIndexValue;
	}

	public int SelectedImageIndex()
	{
		return SelectedImageIndexValue;
	}

	public bool IsVisible()
	{
		return VisibleValue;
	}

	public bool IsPressed()
	{
		return PressedValue;
	}

	public void IsPressed(bool value)
	{
		PressedValue = value;
	}

	public bool IsChecked()
	{
		return CheckedValue;
	}

	public void IsChecked(bool value)
	{
		CheckedValue = value;
	}

	public bool IsInfrequent()
	{
		return InfrequentValue;
	}

	public void IsInfrequent(bool value)
	{
		InfrequentValue = value;
	}
}
