/// <summary>
/// Returns one Group per TreeItem: the first request creates it with this factory and caches it,
/// and later requests get the cached Group.
/// </summary>
internal class ItemFactory {
	private ProjectModule context;
	internal ItemCache Cache = new ItemCache();
	internal ItemFactory(ProjectModule context) {
		this.context = context;
	}
	internal Group Get(TreeItem item) {
		if (this.Cache.Contains(item)) {
			return this.Cache.Get(item);
		}
		Group group = new Group(this, item);
		this.Cache.Add(item, group);
		return group;
	}
}
