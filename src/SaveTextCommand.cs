class SaveTextCommand : ConfigurableCommand
{
    internal override void Execute(object parameter)
    {
        // Nothing happens when _5() reports true.
        if (CommandHub.del._5())
        {
            return;
        }
        _367 dialog = new _367(2);
        if (dialog._1(0) == System.Windows.Forms.DialogResult.OK)
        {
            try
            {
                // CreateText overwrites an existing file. The using block closes the file even
                // when WriteTo throws.
                using (System.IO.StreamWriter writer = System.IO.File.CreateText(dialog._1()))
                {
                    CommandHub.del._2().WriteTo(writer);
                }
            }
            catch (System.Exception ex)
            {
                // The error is shown to the user and not rethrown.
                System.Windows.Forms.MessageBox.Show(ex.Message, Strings._496(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
    }
}
