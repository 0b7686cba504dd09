/*
 * Command base that reports itself available only while CommandHub is not empty.
 */
using System.Windows.Forms;
using Collections = System.Collections;

internal class ProtectedCommand : CommandBase
{
    protected override bool IsAvailable => !CommandHub.IsEmpty();
}
