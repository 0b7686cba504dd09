using System.Drawing;
using Crownwood.Magic.Menus;

/// <summary>
/// Layout and display state for one drawn menu item.
/// </summary>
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

	public MenuItemState(Rectangle x)
	{
		ImageIndexValue = -1;
		SelectedImageIndexValue = -1;
		// The character '0' serves as the no-mnemonic default.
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
		BoundsValue = x;
		ExtendedBoundsValue = x;
		CommandValue = null;
	}

	/// <summary>
	/// With y false the item is a hidden separator; with y true a highlighted non-separator. Either
	/// way it starts invisible.
	/// </summary>
	public MenuItemState(Rectangle x, bool y)
	{
		ImageIndexValue = -1;
		SelectedImageIndexValue = -1;
		MnemonicValue = '0';
		EnabledValue = true;
		HasChildrenValue = false;
		HighlightedValue = y;
		SeparatorValue = !y;
		HiddenValue = !y;
		PressedValue = false;
		CheckedValue = false;
		InfrequentValue = false;
		VisibleValue = false;
		BoundsValue = x;
		ExtendedBoundsValue = x;
		CommandValue = null;
	}

	public MenuItemState(MenuCommand x, Rectangle y)
	{
		Initialize(x, y, y, -1, -1);
	}

	public MenuItemState(MenuCommand x, Rectangle y, Rectangle a)
	{
		Initialize(x, y, a, -1, -1);
	}

	public MenuItemState(MenuCommand x, Rectangle y, int a, int b)
	{
		Initialize(x, y, y, a, b);
	}

	/// <summary>
	/// Image indexes of -1 mean no image.
	/// </summary>
	public void Initialize(MenuCommand x, Rectangle y, Rectangle a, int b, int c)
	{
		ImageIndexValue = b;
		SelectedImageIndexValue = c;
		EnabledValue = x.Enabled;
		HighlightedValue = false;
		HiddenValue = false;
		BoundsValue = y;
		ExtendedBoundsValue = a;
		CommandValue = x;
		PressedValue = false;
		CheckedValue = false;
		InfrequentValue = x.Infrequent;
		VisibleValue = false;
		// Separator state follows the "-" text convention used when building menu entries.
		SeparatorValue = ((CommandValue.Text == "-") ? true : false);
		HasChildrenValue = CommandValue.MenuCommands.Count > 0;
		int num = -1;
		if (x.Text != null)
		{
			num = x.Text.IndexOf('&');
		}
		// An '&' as the last character has no following letter, so no mnemonic is set; for "&Open"
		// the mnemonic is 'O'.
		if (num != -1 && num < x.Text.Length - 1)
		{
			MnemonicValue = char.ToUpper(x.Text[num + 1]);
		}
	}

	public Rectangle Bounds()
	{
		return BoundsValue;
	}

	public void Bounds(Rectangle x)
	{
		BoundsValue = x;
	}

	public Rectangle ExtendedBounds()
	{
		return ExtendedBoundsValue;
	}

	public void ExtendedBounds(Rectangle x)
	{
		ExtendedBoundsValue = x;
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

	public void IsPressed(bool x)
	{
		PressedValue = x;
	}

	public bool IsChecked()
	{
		return CheckedValue;
	}

	public void IsChecked(bool x)
	{
		CheckedValue = x;
	}

	public bool IsInfrequent()
	{
		return InfrequentValue;
	}

	public void IsInfrequent(bool x)
	{
		InfrequentValue = x;
	}
}
