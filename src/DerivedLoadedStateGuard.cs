/// <summary>
/// Adds nothing to LoadedStateGuard and inherits its availability test unchanged.
/// </summary>
class DerivedLoadedStateGuard : LoadedStateGuard
{
}
