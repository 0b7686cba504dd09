internal class ShowDialogCommand2 : ProtectedCommand
{
	internal override void Execute(object parameter)
	{
		// Acts only when the dialog returns OK. Any other result does nothing.
		_181 dialog = new _181(2);
		if (dialog._1(1) == System.Windows.Forms.DialogResult.OK)
		{
			_441._1(dialog._1());
		}
	}
}
