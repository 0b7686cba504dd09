using System;
using System.Collections;
using System.Windows.Forms;

/// <summary>
/// Keeps one ItemFactory per ModuleContext2, created on first request. pendingPages is static and
/// emptied at the end of each Unregister.
/// </summary>
internal class EventQueue
{
	Hashtable factories = new Hashtable();
    static ArrayList pendingPages = new ArrayList();

	internal ItemFactory GetFactory(ModuleContext2 x)
	{
		if( factories.Contains(x))
			return factories[x] as ItemFactory;
	
		ItemFactory nop = new ItemFactory(x);
		factories.Add(x, nop);
		return nop;
	}

	/// <summary>
	/// Makes sure a factory exists, then runs every command.
	/// </summary>
	internal void Register(ModuleContext2 x)
	{
		GetFactory(x);
		
		CommandBase.ExecuteAll();
	}

	internal void Unregister(ModuleContext2 x)
	{
		ItemFactory gObj = factories[x] as ItemFactory;
		if (gObj == null) return;

		ItemCache gRoot = gObj.Cache;
		
		Hashtable ht = gRoot.GetGroups();

		foreach (object key in ht.Keys)
		{
			Group jit = ht[key] as Group;
			System.Collections.ArrayList meths = jit.Handlers();
			for (int j = 0; j < meths.Count; j++)
			{
				Item jim = meths[j] as Item;

				// Each page is collected once, even when several groups share it, so it is deleted
				// only once.
				if (pendingPages.IndexOf(jim.tabPage) == -1)
					pendingPages.Add(jim.tabPage);
			}
			// The handler list is emptied in place after its pages are collected.
			meths.Clear();
		}

		for (int i = 0; i < pendingPages.Count; i++)
		{
			CodeTabPage e = pendingPages[i] as CodeTabPage;
			CommandHub.Tabs.RemovePage(e);
		}
		
		// The cache is cleared only after every collected page has been deleted.
		gRoot.Clear();
		pendingPages.Clear();
		
		factories.Remove(x);

		CommandBase.ExecuteAll();
	}
	
	/// <summary>
	/// Returns true as soon as the user cancels for any changed project. AppGlobals.Project is
	/// restored on both paths because Confirm may switch it.
	/// </summary>
	internal bool PromptUnsaved()
	{
		ModuleContext2 snp = AppGlobals.Project;

		for (int i = 0; i < ModuleTree.treeView.Nodes.Count; i++)
		{
			ModuleTree.TreeNodeItem na = ModuleTree.treeView.Nodes[i] as ModuleTree.TreeNodeItem;
			ModuleContext2 f = na.Item as ModuleContext2;
			
			if (f.changeTracker.IsSet && Confirm(f))
			{
				AppGlobals.Project = snp;
				return true;
			}
		}

		AppGlobals.Project = snp;
		return false;
	}

	/// <summary>
	/// Yes makes x current and saves it (ItemCommand05). Only Cancel returns true, which stops
	/// PromptUnsaved.
	/// </summary>
	internal bool Confirm(ModuleContext2 x)
	{
		DialogResult r = MessageBox.Show(Strings._193() + 
			x.Name + Strings._803(),
			Strings._622(), MessageBoxButtons.YesNoCancel, 
			MessageBoxIcon.Warning);


		switch(r)
		{
			case DialogResult.Yes:
				AppGlobals.Project = x;
				CommandBase.SaveProject.Run();
				return false;

			case DialogResult.No:
				return false;

			case DialogResult.Cancel:
				return true;

		}

		return false;
	}

}
