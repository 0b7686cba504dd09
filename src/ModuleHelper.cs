/*
 * Declares ModuleHelper, an internal class that has no members at all.
 */
using System.Windows.Forms;

internal class ModuleHelper
{


}
