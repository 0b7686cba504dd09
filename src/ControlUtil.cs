/// <summary>
/// Removes child controls, or detaches a form, while a hidden temporary button holds focus on the
/// containing form. This keeps focus from being left on a control that is going away. Each helper
/// adds the button, makes it the active control, does the removal, then disposes and removes the
/// button. When no form (or, in DetachFromForm, no container) is found, the removal happens without
/// the focus step.
/// </summary>
internal class ControlUtil
{
    public static void ClearControls(System.Windows.Forms.Control control)
    {
        // Does nothing for a null control or one with no children.
        if (control != null && control.Controls.Count > 0)
        {
            // allocate a dummy control
            System.Windows.Forms.Button dummy = null;

            // get the form for the control
            System.Windows.Forms.Form form = control.FindForm();
            if (form != null)
            {
                dummy = new System.Windows.Forms.Button();
                dummy.Visible = false;
                form.Controls.Add(dummy);
                form.ActiveControl = dummy;
            }

            control.Controls.Clear();

            if (form != null)
            {
                dummy.Dispose();
                form.Controls.Remove(dummy);
            }
        }
    }

    public static void RemoveControl(System.Windows.Forms.Control.ControlCollection collection, System.Windows.Forms.Control control)
    {
        if (collection != null && control != null)
        {
            // allocate a dummy control
            System.Windows.Forms.Button dummy = null;

            // get the form for the control
            System.Windows.Forms.Form form = control.FindForm();
            if (form != null)
            {
                dummy = new System.Windows.Forms.Button();
                dummy.Visible = false;
                form.Controls.Add(dummy);
                form.ActiveControl = dummy;
            }

            // remove control
            collection.Remove(control);

            if (form != null)
            {
                dummy.Dispose();
                form.Controls.Remove(dummy);
            }
        }
    }

    public static void RemoveControlAt(System.Windows.Forms.Control.ControlCollection collection, int i)
    {
        // Out-of-range indexes, negative ones included, are ignored instead of throwing.
        if (collection != null && i >= 0 && i < collection.Count)
        {
            RemoveControl(collection, collection[i]);
        }
    }

    public static void DetachFromForm(System.Windows.Forms.Control control, System.Windows.Forms.Form form)
    {
        // Uses the form hosting control. If control is not on a form, control itself is used when
        // it is a container.
        System.Windows.Forms.ContainerControl container = control.FindForm();
        if (container == null)
        {
            container = control as System.Windows.Forms.ContainerControl;
        }
        System.Windows.Forms.Button dummy = new System.Windows.Forms.Button();
        if (container != null)
        {
            dummy.Visible = false;
            container.Controls.Add(dummy);
            container.ActiveControl = dummy;
        }
        // The form argument, not control, is the one detached from its parent.
        form.Parent = null;
        if (container != null)
        {
            dummy.Dispose();
            container.Controls.Remove(dummy);
        }
    }
}
