/*
 * Gathers the jumps of one rewrite into a single condition. Begin clears the list and records the
 * tested value and the two branches. TryMatch is called once per entry and keeps each entry whose
 * jump target is one of those branches or the defined branch of an earlier match. EmitMerged or
 * EmitConditional then pushes the matches onto NodeSelection and builds the result. All state is
 * static, so only one session can run at a time.
 */
using System.Collections;

internal partial class RewriteSession
{
  internal static BranchBase lastTarget;
  private static DataType testValue;
  private static bool styleLdr;
  private static BranchBase fromBranch;
  private static BranchBase toBranch;
  private static bool firstMatch;
  /// <summary>
  /// The defined branch of the first entry given to TryMatch after Begin, whether or not that entry
  /// matched.
  /// </summary>
  private static BranchBase firstTarget;

  [System.Runtime.CompilerServices.SpecialName]
  internal static int PendingCount()
  {
    return changes.Count;
  }

  internal static void Begin(DataType offsetToTest, bool testStyleLdr, BranchBase from, BranchBase to)
  {
    changes.Clear ();
    testValue = offsetToTest;
    styleLdr = testStyleLdr;
    fromBranch = from;
    toBranch = to;
    firstMatch = true;
  }
  
  internal static bool TryMatch(SelectedEntry entry)
  {
    if (entry == null)
      return false;
    // The entry must have entries in both Aliases and Defined; a null entry returns false before
    // either is read.
    BranchBase target = ((LinkedNode) CacheRegistry.Aliases[entry]).Target;
    BranchBase defined = CacheRegistry.Defined[entry] as BranchBase;
    if (firstMatch)
    {
      firstTarget = defined;
      firstMatch = false;
    }
    PendingChange info = null;
    bool match = false;
    if (target == fromBranch)
    {
      info = new PendingChange (entry, SelectionLinkKind.From, defined, target);
      match = true;
    }
    // When target equals both fromBranch and toBranch, the To check runs second and wins.
    if (target == toBranch)
    {
      info = new PendingChange (entry, SelectionLinkKind.To, defined, target);
      match = true;
    }
    if (!match)
    {
      // A nested match ties the entry to the earlier change whose defined branch it jumps to: if
      // change 0 was defined at B and this entry's target is B, the new change takes change 0 as
      // its parent.
      for (int i = 0; i < changes.Count; i ++)
      {
        PendingChange testInfo = (PendingChange) changes[i];
        if (testInfo.matchTarget == target)
        {
          info = new PendingChange (entry, SelectionLinkKind.Nested, testInfo, defined, target);
          match = true;
          break;
        }
      }
    }
    if (match)
    {
      // A matched entry is taken out of Defined, and its defined branch out of Resolved.
      CacheRegistry.Resolved.Remove (defined);
      CacheRegistry.Defined.Remove (entry);
      changes.Add (info);
      lastTarget = defined;
      return true;
    }
    return false;
  }

  internal static DataType EmitMerged()
  {
    PushChanges();
    // Without styleLdr, the test is negated before it joins the chain, and the built chain is
    // negated afterwards.
    if (!styleLdr)
      testValue = TreeNavigator.Negate(testValue, true);
    NodeSelection.PushWithInfo(new SelectedEntry (testValue, EntryMode.MergedCondition), SelectionLinkKind.Nested, 0);
    LogicalChainExpression sequence = StrandMerger.BuildAll(true) as LogicalChainExpression;
    if (!styleLdr)
      TreeNavigator.Negate(sequence);
    return sequence;
  }

  internal static DataType EmitConditional(bool hasLdrAfter)
  {
    PushChanges();
    DataType result;
    // A single selected entry is used as it is after MarkEntry; any other count is merged into a
    // chain, which is then negated.
    if (NodeSelection.Count == 1)
    {
      SelectedEntry stmt = NodeSelection.Items[0].Entry;
      TreeNavigator.MarkEntry(stmt, false, true, false);
      result = stmt.innerExpression;
    }
    else
    {
      LogicalChainExpression sequence = StrandMerger.BuildAll(true) as LogicalChainExpression;
      TreeNavigator.Negate(sequence);
      result = sequence;
    }
    return new ConditionalSelect (result, testValue, hasLdrAfter ? (DataType)(new IntLiteral (1)) : new IntLiteral (0));
  }

  private static ArrayList changes = new ArrayList ();

  private partial class PendingChange
  {
    #region Constructors
    internal PendingChange (SelectedEntry entry, SelectionLinkKind changeKind, BranchBase matched, BranchBase branch)
    {
      node = entry;
      kind = changeKind;
      matchTarget = matched;
      target = branch;
    }
    internal PendingChange (SelectedEntry entry, SelectionLinkKind changeKind, RewriteSession.PendingChange parent, BranchBase matched, BranchBase branch)
    {
      node = entry;
      kind = changeKind;
      parentChange = parent;
      matchTarget = matched;
      target = branch;
    }
    #endregion

    internal  SelectedEntry            	node;
    internal  RewriteSession.PendingChange      	parentChange;
    internal  BranchBase       	matchTarget;
    internal  BranchBase       	target;
    internal  SelectionLinkKind            	kind;
  }

  /// <summary>
  /// Puts the matched jumps on the selection, in the order they matched, each with how it relates
  /// to the rewritten range and, when nested, the index of the match it leads to.
  /// </summary>
  private static void PushChanges()
  {
    NodeSelection.Reset();
    for (int i = 0; i < changes.Count; i ++)
    {
      PendingChange change = (PendingChange) changes[i];
      // Changes with no parent and nested changes whose parent is at index 0 both pass 0, so only
      // the kind tells them apart.
      NodeSelection.PushWithInfo(change.node, change.kind, change.parentChange == null ? 0 : changes.IndexOf(change.parentChange));
    }
  }
}
