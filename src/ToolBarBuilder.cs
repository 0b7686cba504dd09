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
        this.AddButton(Strings.Text282(), Icons.ImageIndex19, CommandBase.ItemCommand01);
        this.AddButton(Strings.Text650(), Icons.ImageIndex63, CommandBase.ItemCommand02);
        this.AddSeparator();
        this.AddButton(Strings.Text675(), Icons.ImageIndex53, CommandBase.ItemCommand04);
        this.AddButton(Strings.Text495(), Icons.ImageIndex58, CommandBase.ItemCommand05);
        this.AddSeparator();
        this.AddButton(Strings.Text603(), Icons.ImageIndex55, CommandBase.ItemCommand10);
        this.AddButton(Strings.Text394(), Icons.ImageIndex48, CommandBase.ItemCommand11);
        this.AddButton(Strings.Text754(), Icons.ImageIndex50, CommandBase.ItemCommand12);
        this.AddSeparator();
        this.AddButton(Strings.Text211(), Icons.ImageIndex61, CommandBase.ItemCommand25);
        this.AddButton(Strings.Text314(), Icons.ImageIndex2, CommandBase.ItemCommand33);
        this.AddButton(Strings.Text317(), Icons.ImageIndex16, CommandBase.ItemCommand38);
        this.AddButton(Strings.Text577(), Icons.ImageIndex37, CommandBase.ItemCommand40);
        this.AddSeparator();
        this.AddButton(Strings.Text633(), Icons.ImageIndex40, CommandBase.ItemCommand18);
        this.AddButton(Strings.Text331(), Icons.ImageIndex41, CommandBase.ItemCommand19);
        this.AddButton(Strings.Text769(), Icons.ImageIndex42, CommandBase.ItemCommand20);
        this.AddButton(Strings.Text330(), Icons.ImageIndex43, CommandBase.ItemCommand21);
        this.AddButton(Strings.Text231(), Icons.ImageIndex44, CommandBase.ItemCommand22);
        this.AddButton(Strings.Text571(), Icons.ImageIndex45, CommandBase.ItemCommand23);
        this.AddButton(Strings.Text701(), Icons.ImageIndex46, CommandBase.ItemCommand24);
        this.AddSeparator();
        this.AddButton(Strings.Text720(), Icons.ImageIndex47, CommandBase.ItemCommand27);
        this.AddButton(Strings.Text366(), Icons.ImageIndex25, CommandBase.ItemCommand30);
        this.AddButton(Strings.Text23(), Icons.ImageIndex57, CommandBase.ItemCommand31);
        this.AddSeparator();
        this.AddButton(Strings.Text811(), Icons.ImageIndex54, CommandBase.ItemCommand48);
    }
}
