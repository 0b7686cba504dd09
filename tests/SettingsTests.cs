/*
 * Checks that display settings change what the views show and survive a save and a load, by
 * driving the running app's menu, toolbar and options dialog. Each test saves the shared static
 * settings it touches and restores them in a finally block, because the other tests in the App
 * collection use the same window and settings.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[Collection("App")]
public class SettingsTests
{
    [Fact]
    public void HexToggleFlipsItsCheckMarkAndTheNumbersOfTheCodeShown()
    {
        App.Start();
        // The method Mask is selected; its code must show 255 in decimal, and FF with the hex
        // prefix once hex is on.
        Shell.Select(Shell.Item("Mask"));
        bool hex = DisplayOptions.HexValues;
        try
        {
            // Turned off first, so the click below must turn it on whatever the saved setting was.
            DisplayOptions.HexValues = false;
            CommandBase.DecompileMethod.Invoke();
            string plain = App.TabText();

            // A menu click flips the setting and must also update the menu's check mark and the
            // toolbar button's pushed state.
            Shell.MenuItem(CommandBase.ToggleHexValues).Item.PerformClick();
            Assert.True(DisplayOptions.HexValues);
            Assert.True(Shell.MenuItem(CommandBase.ToggleHexValues).Checked);
            Assert.True(Shell.Button(CommandBase.ToggleHexValues).Pushed);
            CommandBase.DecompileMethod.Invoke();
            string shown = App.TabText();

            // 255 is 0xFF, so the same number is checked in both forms.
            Assert.Contains("255", plain);
            Assert.DoesNotContain(Strings.HexPrefix(), plain);
            Assert.Contains(Strings.HexPrefix() + "FF", shown);
        }
        finally
        {
            DisplayOptions.HexValues = hex;
            CommandBase.ToggleHexValues.Reset();
        }
    }

    [Fact]
    public void SettingsSavedAreReadBackWhenLoadedAgain()
    {
        App.Start();
        // The form's Load and Closed events run these two; closing the shared window is no option.
        object registry = typeof(AppComponents).GetField("settingsRegistry", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        MethodInfo save = registry.GetType().GetMethod("SaveSettings", BindingFlags.NonPublic | BindingFlags.Instance);
        MethodInfo load = registry.GetType().GetMethod("LoadSettings", BindingFlags.NonPublic | BindingFlags.Instance);
        bool sameWindow = DisplayOptions.SameWindow;
        int tabSpace = DisplayOptions.TabSpace;
        float textSize = DisplayOptions.TextFontSize;
        Color keyword = ColorSettings.GetColor(4);
        Color textBack = ColorSettings.GetColor(2);
        try
        {
            // Each value is set to something new before the save, then to a third value before the
            // load, so the asserts pass only if the load really read the saved values back.
            DisplayOptions.SameWindow = !sameWindow;
            DisplayOptions.TabSpace = 7;
            DisplayOptions.TextFontSize = 13.5f;
            ColorSettings.SetColor(4, Color.FromArgb(12, 34, 56));
            ColorSettings.SetColor(2, Color.Red);
            save.Invoke(registry, null);

            DisplayOptions.SameWindow = sameWindow;
            DisplayOptions.TabSpace = 4;
            DisplayOptions.TextFontSize = 11f;
            ColorSettings.SetColor(4, Color.Blue);
            ColorSettings.SetColor(2, Color.White);
            load.Invoke(registry, null);

            Assert.Equal(!sameWindow, DisplayOptions.SameWindow);
            Assert.Equal(7, DisplayOptions.TabSpace);
            Assert.Equal(13.5f, DisplayOptions.TextFontSize);
            // A colour that has no name comes back by its ARGB value, a named one by its name.
            Assert.Equal(Color.FromArgb(12, 34, 56).ToArgb(), ColorSettings.GetColor(4).ToArgb());
            // Color equality also compares how a colour was made, so Color.Red passes only if it
            // comes back as a named colour.
            Assert.Equal(Color.Red, ColorSettings.GetColor(2));
        }
        finally
        {
            DisplayOptions.SameWindow = sameWindow;
            DisplayOptions.TabSpace = tabSpace;
            DisplayOptions.TextFontSize = textSize;
            ColorSettings.SetColor(4, keyword);
            ColorSettings.SetColor(2, textBack);
            // Saves once more, so the stored settings again hold the values from before the test.
            save.Invoke(registry, null);
        }
    }

    [Fact]
    public void OptionsDialogShowsTheSettingsAndOkAppliesThemToTheViews()
    {
        App.Start();
        Shell.Select(Shell.Item("ShellSample"));
        CommandBase.DecompileClass.Invoke();
        GridView view = CommandHub.Tabs.SelectedView();
        int tabSpace = DisplayOptions.TabSpace;
        float textSize = DisplayOptions.TextFontSize;
        Color keyword = ColorSettings.GetColor(4);
        DisSharp.OptionsForm dialog = GlobalForms.Options;
        int shownTabSpace = -1;
        // The user's part, once the dialog is up: read a value, change three, press OK.
        System.EventHandler user = delegate
        {
            // VisibleChanged also fires when the dialog hides; only the showing is acted on.
            if (!dialog.Visible)
                return;
            // BeginInvoke queues the user's part on the dialog's message loop, so it runs once the
            // modal dialog is up and waiting.
            dialog.BeginInvoke((MethodInvoker)delegate
            {
                DisSharp.OptionsObject options = (DisSharp.OptionsObject)dialog.PropertyGrid.SelectedObject;
                shownTabSpace = options.TabSpace;
                options.TabSpace = tabSpace + 2;
                // The font size and the colour are changed as well, to check that OK applies each
                // kind of option.
                options.TextFont = new FontObject(options.TextFont.Name, textSize + 3, true);
                options.KeywordColor = Color.Red;
                ((Button)dialog.AcceptButton).PerformClick();
            });
        };
        dialog.VisibleChanged += user;
        try
        {
            // Returns only after the OK press has closed the dialog, so the values checked below
            // are already applied.
            Shell.MenuItem(CommandBase.ShowOptions).Item.PerformClick();
            Assert.Equal(tabSpace, shownTabSpace);
            Assert.Equal(tabSpace + 2, DisplayOptions.TabSpace);
            // The view opened before the dialog now shows the new size, so OK applied it to views
            // already on screen.
            Assert.Equal(textSize + 3, view.Font.Size);
            Assert.Equal(Color.Red, ColorSettings.GetColor(4));
        }
        finally
        {
            dialog.VisibleChanged -= user;
            DisplayOptions.TabSpace = tabSpace;
            DisplayOptions.TextFontSize = textSize;
            ColorSettings.SetColor(4, keyword);
            // Closes the view opened above, so the next test starts without it.
            App.CloseView();
        }
    }
}
