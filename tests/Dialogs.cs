using System.Collections;
using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// Answers the modal windows a command opens, as a user would: set the answers up before the
/// command runs, and a timer answers each dialog in turn while the command waits for it (Mono
/// draws the file dialogs and message boxes as forms of its own).
/// </summary>
internal static class Dialogs
{
    private delegate void Handler(Form dialog);

    private static Queue answers = new Queue();
    private static Timer timer;
    private static Form answered;

    /// <summary>
    /// Caption and text ("caption: text") of each message box answered, in order.
    /// </summary>
    internal static ArrayList Messages = new ArrayList();

    /// <summary>
    /// Types the path as the file name of the next file dialog and accepts it. Every file dialog
    /// of the program starts in the path's folder, as after a user's last choice there.
    /// </summary>
    internal static void Choose(string path)
    {
        ProductInfo.FirstFolder = ProductInfo.SecondFolder = System.IO.Path.GetDirectoryName(path);
        Answer(delegate (Form dialog)
        {
            foreach (Control control in dialog.Controls)
            {
                ComboBox box = control as ComboBox;
                if (box != null && box.GetType() == typeof(ComboBox) && box.DropDownStyle == ComboBoxStyle.DropDown)
                    box.Text = path;
            }
            ((Button)dialog.AcceptButton).PerformClick();
        });
    }

    /// <summary>
    /// Notes the next message box in Messages and closes it with the answer.
    /// </summary>
    internal static void Press(DialogResult answer)
    {
        Answer(delegate (Form dialog)
        {
            FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            Messages.Add(dialog.Text + ": " + text.GetValue(dialog));
            dialog.DialogResult = answer;
        });
    }

    /// <summary>
    /// Drops the answers that no dialog asked for and returns how many there were.
    /// </summary>
    internal static int Stop()
    {
        int left = answers.Count;
        answers.Clear();
        if (timer != null)
            timer.Stop();
        return left;
    }

    private static void Answer(Handler handler)
    {
        answers.Enqueue(handler);
        if (timer == null)
        {
            timer = new Timer();
            timer.Interval = 50;
            timer.Tick += OnTick;
        }
        timer.Start();
    }

    private static void OnTick(object sender, System.EventArgs e)
    {
        Form dialog = null;
        foreach (Form form in Application.OpenForms)
        {
            if (form.Modal && form.Visible && form != answered)
                dialog = form;
        }
        if (dialog == null || answers.Count == 0)
            return;
        answered = dialog;
        Handler handler = (Handler)answers.Dequeue();
        if (answers.Count == 0)
            timer.Stop();
        handler(dialog);
    }
}
