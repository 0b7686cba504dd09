/*
 * Fills a toolbar with push buttons and separators, each button bound to a command. The command is
 * kept in the button's Tag and gets the button back through ToolButton. A single ButtonClick
 * handler on the toolbar finds the clicked button's command and invokes it. The buttons are built
 * in the constructor after the handler is attached, and the host panel is set to 25 pixels high.
 */
using System.Collections;
using System.Windows.Forms;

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
        bar.ButtonClick += new ToolBarButtonClickEventHandler(OnButtonClick);
        BuildButtons();
    }

    private void OnButtonClick(object sender, ToolBarButtonClickEventArgs e)
    {
        ToolBarButton button = e.Button;
        // Every button made by AddButton carries its command in Tag.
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
        // The command holds its button before Reset is called on it.
        command.ToolButton = button;
        command.Reset();
    }

    private void AddButton(string text, CommandBase command)
    {
        // An image index of -1 gives a button with no image from the list.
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
        // Buttons appear in the order they are added here. Six separators split them into groups
        // of two, two, three, four, seven, three and one.
        panel.Height = 25;
        this.AddButton(Strings.Text282(), Icons.ModuleImage, CommandBase.OpenAssembly);
        this.AddButton(Strings.Text650(), Icons.CloseModuleImage, CommandBase.UnloadModule);
        this.AddSeparator();
        this.AddButton(Strings.Text675(), Icons.OpenProjectImage, CommandBase.OpenProject);
        this.AddButton(Strings.Text495(), Icons.SaveProjectImage, CommandBase.SaveProject);
        this.AddSeparator();
        this.AddButton(Strings.Text603(), Icons.TreePanelImage, CommandBase.ToggleTreePanel);
        this.AddButton(Strings.Text394(), Icons.FullNamesImage, CommandBase.ToggleFullNames);
        this.AddButton(Strings.Text754(), Icons.HexValuesImage, CommandBase.ToggleHexValues);
        this.AddSeparator();
        this.AddButton(Strings.Text211(), Icons.EntryPointImage, CommandBase.GoToEntryPoint);
        this.AddButton(Strings.Text314(), Icons.ImageIndex2, CommandBase.DecompileClass);
        this.AddButton(Strings.Text317(), Icons.ImageIndex16, CommandBase.DecompileMethod);
        this.AddButton(Strings.Text577(), Icons.ImageIndex37, CommandBase.MethodIlListing);
        this.AddSeparator();
        this.AddButton(Strings.Text633(), Icons.ImageIndex40, CommandBase.ItemCommand18);
        this.AddButton(Strings.Text331(), Icons.UsedByInTypeImage, CommandBase.UsedByInType);
        this.AddButton(Strings.Text769(), Icons.UsedByInNamespaceImage, CommandBase.UsedByInNamespace);
        this.AddButton(Strings.Text330(), Icons.UsedByInModuleImage, CommandBase.UsedByInModule);
        this.AddButton(Strings.Text231(), Icons.UsesInTypeImage, CommandBase.UsesInType);
        this.AddButton(Strings.Text571(), Icons.UsesInNamespaceImage, CommandBase.UsesInNamespace);
        this.AddButton(Strings.Text701(), Icons.UsesInModuleImage, CommandBase.UsesInModule);
        this.AddSeparator();
        this.AddButton(Strings.Text720(), Icons.ExportImage, CommandBase.ExportProject);
        this.AddButton(Strings.Text366(), Icons.ImageIndex25, CommandBase.ListReferences);
        this.AddButton(Strings.Text23(), Icons.ImageIndex57, CommandBase.ListResources);
        this.AddSeparator();
        this.AddButton(Strings.Text811(), Icons.OptionsImage, CommandBase.ShowOptions);
    }
}
