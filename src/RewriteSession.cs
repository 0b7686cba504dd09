using System.Collections;

internal partial class RewriteSession
{
  internal static BranchBase lastTarget;
  private static DataType testValue;
  private static bool styleLdr;
  private static BranchBase fromBranch;
  private static BranchBase toBranch;
  private static bool firstMatch;
  private static BranchBase firstTarget;

  [System.Runtime.CompilerServices.SpecialName]
  internal static int PendingCount()
  {
    return changes.Count;
  }

  /// <summary>
  /// Resets the session. Any changes left over from an earlier rewrite are discarded.
  /// </summary>
  internal static void Begin(DataType offsetToTest, bool testStyleLdr, BranchBase from, BranchBase to)
  {
    changes.Clear ();
    testValue = offsetToTest;
    styleLdr = testStyleLdr;
    fromBranch = from;
    toBranch = to;
    firstMatch = true;
  }
  
  /// <summary>
  /// Checks whether an entry branches to the from or to target, or to a target already matched.
  /// Each match is recorded, and the entry is dropped from the Resolved and Defined maps.
  /// </summary>
  internal static bool TryMatch(SelectedEntry x)
  {
    if (x == null)
      return false;
    BranchBase n = ((LinkedNode) CacheRegistry.Aliases[x]).Target;
    BranchBase d = CacheRegistry.Defined[x] as BranchBase;
    // The defined branch of the first entry tried is kept whether or not it matches.
    if (firstMatch)
    {
      firstTarget = d;
      firstMatch = false;
    }
    PendingChange info = null;
    bool match = false;
    if (n == fromBranch)
    {
      info = new PendingChange (x, SelectionLinkKind.From, d, n);
      match = true;
    }
    // When n equals both targets, the To check runs second and wins.
    if (n == toBranch)
    {
      info = new PendingChange (x, SelectionLinkKind.To, d, n);
      match = true;
    }
    // Nested matches check only changes already recorded, so the order of calls decides what links
    // up.
    if (!match)
    {
      for (int i = 0; i < changes.Count; i ++)
      {
        PendingChange testInfo = (PendingChange) changes[i];
        if (testInfo.matchTarget == n)
        {
          info = new PendingChange (x, SelectionLinkKind.Nested, testInfo, d, n);
          match = true;
          break;
        }
      }
    }
    if (match)
    {
      CacheRegistry.Resolved.Remove (d);
      CacheRegistry.Defined.Remove (x);
      changes.Add (info);
      lastTarget = d;
      return true;
    }
    return false;
  }

  internal static DataType EmitMerged()
  {
    PushChanges();
    // Outside ldr style the value is rewritten before use and the result is post-processed to
    // match.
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
    // The third operand is 1 when an ldr follows and 0 otherwise.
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
      NodeSelection.PushWithInfo(change.node, change.kind, change.parentChange == null ? 0 : changes.IndexOf(change.parentChange));
    }
  }
}
