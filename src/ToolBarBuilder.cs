using System.Collections;
using System.Windows.Forms;

/// <summary>
/// Builds the main toolbar; each button carries its command in Tag.
/// </summary>
internal class ToolBarBuilder
{
    private ToolBar toolBar;
    private Panel panel;
    private ImageList imageList;
    private ArrayList buttons = new ArrayList();

    internal ToolBarBuilder(ToolBar bar, Panel host, ImageList images)
    {
        toolBar = bar;
        panel = host;
        imageList = images;
        // Handler is attached before the buttons are added; a click on any button invokes the
        // command in its Tag.
        bar.ButtonClick += new ToolBarButtonClickEventHandler(OnButtonClick);
        BuildButtons();
    }

    private void OnButtonClick(object sender, ToolBarButtonClickEventArgs e)
    {
        ToolBarButton button = e.Button;
        // Separators have no Tag, so command is null for them.
        CommandBase command = button.Tag as CommandBase;
        command.Invoke();
    }

    private void AddButton(string text, int imageIndex, CommandBase command)
    {
        ToolBarButton button = new ToolBarButton();
        button.Style = ToolBarButtonStyle.PushButton;
        button.ImageIndex = imageIndex;
        button.Tag = command;
        button.ToolTipText = text;
        toolBar.Buttons.Add(button);
        // The command keeps its button so it can update it; Reset runs after the link is made.
        command.ToolButton = button;
        command.Reset();
    }

    private void AddButton(string text, CommandBase command)
    {
        // An image index of -1 shows the button without an image.
        this.AddButton(text, -1, command);
    }

    private void AddSeparator()
    {
        ToolBarButton button = new ToolBarButton();
        button.Style = ToolBarButtonStyle.Separator;
        toolBar.Buttons.Add(button);
    }

    private void BuildButtons()
    {
        // Fixed host panel height for the toolbar.
        panel.Height = 25;
        this.AddButton(Strings.Text282(), Icons.Icon19, CommandBase.ItemCommand01);
        this.AddButton(Strings.Text650(), Icons.Icon63, CommandBase.ItemCommand02);
        this.AddSeparator();
        this.AddButton(Strings.Text675(), Icons.Icon53, CommandBase.ItemCommand04);
        this.AddButton(Strings.Text495(), Icons.Icon58, CommandBase.ItemCommand05);
        this.AddSeparator();
        this.AddButton(Strings.Text603(), Icons.Icon55, CommandBase.ItemCommand10);
        this.AddButton(Strings.Text394(), Icons.Icon48, CommandBase.ItemCommand11);
        this.AddButton(Strings.Text754(), Icons.Icon50, CommandBase.ItemCommand12);
        this.AddSeparator();
        this.AddButton(Strings.Text211(), Icons.Icon61, CommandBase.ItemCommand25);
        this.AddButton(Strings.Text314(), Icons.Icon2, CommandBase.ItemCommand33);
        this.AddButton(Strings.Text317(), Icons.Icon16, CommandBase.ItemCommand38);
        this.AddButton(Strings.Text577(), Icons.Icon37, CommandBase.ItemCommand40);
        this.AddSeparator();
        this.AddButton(Strings.Text633(), Icons.Icon40, CommandBase.ItemCommand18);
        this.AddButton(Strings.Text331(), Icons.Icon41, CommandBase.ItemCommand19);
        this.AddButton(Strings.Text769(), Icons.Icon42, CommandBase.ItemCommand20);
        this.AddButton(Strings.Text330(), Icons.Icon43, CommandBase.ItemCommand21);
        this.AddButton(Strings.Text231(), Icons.Icon44, CommandBase.ItemCommand22);
        this.AddButton(Strings.Text571(), Icons.Icon45, CommandBase.ItemCommand23);
        this.AddButton(Strings.Text701(), Icons.Icon46, CommandBase.ItemCommand24);
        this.AddSeparator();
        this.AddButton(Strings.Text720(), Icons.Icon47, CommandBase.ItemCommand27);
        this.AddButton(Strings.Text366(), Icons.Icon25, CommandBase.ItemCommand30);
        this.AddButton(Strings.Text23(), Icons.Icon57, CommandBase.ItemCommand31);
        this.AddSeparator();
        this.AddButton(Strings.Text811(), Icons.Icon54, CommandBase.ItemCommand48);
    }
}
