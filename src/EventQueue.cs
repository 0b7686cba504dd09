/*
 * Tracks one ItemFactory per open project and removes a project's UI when it is closed. Register
 * creates the factory and then runs CommandBase.ExecuteAll. Unregister collects the tab pages of
 * every handler in the project's cache groups, removes those pages, clears the cache and drops the
 * factory. PromptUnsaved walks the module tree, asks about each changed project and restores
 * AppGlobals.Project afterwards.
 */
using System;
using System.Collections;
using System.Windows.Forms;

/// <summary>
/// Keeps one ItemFactory per ProjectModule, created on first request. pendingPages is static and
/// emptied at the end of each Unregister.
/// </summary>
internal class EventQueue
{
	Hashtable factories = new Hashtable();
    static ArrayList pendingPages = new ArrayList();

	internal ItemFactory GetFactory(ProjectModule project)
	{
		// Factories are keyed by the project object, so a repeat request returns the stored
		// instance.
		if( factories.Contains(project))
			return factories[project] as ItemFactory;
	
		ItemFactory factory = new ItemFactory(project);
		factories.Add(project, factory);
		return factory;
	}

	internal void Register(ProjectModule project)
	{
		GetFactory(project);
		
		CommandBase.ExecuteAll();
	}

	internal void Unregister(ProjectModule project)
	{
		// The Hashtable indexer returns null for an unknown key, so unregistering a project that
		// has no factory, or unregistering it twice, does nothing.
		ItemFactory factory = factories[project] as ItemFactory;
		if (factory == null) return;

		ItemCache cache = factory.Cache;
		
		Hashtable groups = cache.GetGroups();

		foreach (object key in groups.Keys)
		{
			Group group = groups[key] as Group;
			System.Collections.ArrayList handlers = group.Handlers();
			for (int j = 0; j < handlers.Count; j++)
			{
				Item item = handlers[j] as Item;

				// One page can hold several items, and IndexOf keeps each page in the list once so
				// it is removed only once.
				if (pendingPages.IndexOf(item.tabPage) == -1)
					pendingPages.Add(item.tabPage);
			}
			handlers.Clear();
		}

		for (int i = 0; i < pendingPages.Count; i++)
		{
			CodeTabPage page = pendingPages[i] as CodeTabPage;
			CommandHub.Tabs.RemovePage(page);
		}
		
		cache.Clear();
		pendingPages.Clear();
		
		factories.Remove(project);

		CommandBase.ExecuteAll();
	}
	
	internal bool PromptUnsaved()
	{
		// Confirm sets AppGlobals.Project to each project it saves, so the current project is kept
		// here and restored on both exits.
		ProjectModule previous = AppGlobals.Project;

		for (int i = 0; i < ModuleTree.treeView.Nodes.Count; i++)
		{
			ModuleTree.TreeNodeItem node = ModuleTree.treeView.Nodes[i] as ModuleTree.TreeNodeItem;
			ProjectModule project = node.Item as ProjectModule;
			
			// Only projects whose change tracker is set are asked about. Cancel on any of them
			// stops the walk and returns true.
			if (project.changeTracker.IsSet && Confirm(project))
			{
				AppGlobals.Project = previous;
				return true;
			}
		}

		AppGlobals.Project = previous;
		return false;
	}

	/// <summary>
	/// Yes makes project current and saves it (CommandBase.SaveProject). Only Cancel returns true, which stops
	/// PromptUnsaved.
	/// </summary>
	internal bool Confirm(ProjectModule project)
	{
		DialogResult result = MessageBox.Show(Strings._193() + 
			project.Name + Strings._803(),
			Strings._622(), MessageBoxButtons.YesNoCancel, 
			MessageBoxIcon.Warning);


		switch(result)
		{
			case DialogResult.Yes:
				AppGlobals.Project = project;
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
