using System;
using System.Collections;

internal partial class OptimizerPass
{
  private static bool changed;
  private static ArrayList nodes;
  private static CodeNode previous;
  private static CodeNode parent;
  private static CodeNode anchor;
  private static int startIndex;
  private static int currentIndex;
  private static int span;

  /// <summary>
  /// Repeats passes until one makes no change. The cap of 150 passes guarantees an end even if the
  /// tree never settles.
  /// </summary>
  internal static void Run()
  {
    int passes = 0;
    bool again = true;
    do
    {
      OptimizerPass.changed = false;
      OptimizerPass.previous = null;
      OptimizerPass.ProcessList(CacheRegistry.Pending);
      if (!OptimizerPass.changed)
        again = false;
      ++passes;
    }
    while (again && passes < 150);
  }

  private static void ProcessList(ArrayList list)
  {
    OptimizerPass.nodes = list;
    for (int index = 0; index < OptimizerPass.nodes.Count; ++index)
      (OptimizerPass.nodes[index] as CodeNode).stamp = (ushort) index;
    OptimizerPass.currentIndex = OptimizerPass.nodes.Count - 1;
    // Scans backwards from the last node. Index 0 is never checked as a child.
    while (OptimizerPass.currentIndex > 0)
    {
      CodeNode node = OptimizerPass.nodes[OptimizerPass.currentIndex] as CodeNode;
      OptimizerPass.parent = node.Parent;
      if (OptimizerPass.parent != null)
      {
        bool found = false;
        int stamp = (int) node.stamp;
        // The parent is searched only among nodes placed before this one.
        for (int index = 0; index < stamp; ++index)
        {
          if (OptimizerPass.nodes[index] == OptimizerPass.parent)
          {
            found = true;
            break;
          }
        }
        if (found)
        {
          // Restructuring makes the list indices stale, so the pass stops here and Run starts a
          // new one.
          OptimizerPass.Restructure(node, OptimizerPass.parent);
          OptimizerPass.changed = true;
          return;
        }
      }
      OptimizerPass.previous = node;
      --OptimizerPass.currentIndex;
    }
    // Child lists are visited only when nothing changed at this level.
    for (int index = 0; index < list.Count; ++index)
    {
      ArrayList children = (list[index] as CodeNode).ChildNodes;
      if (children != null)
        OptimizerPass.ProcessList(children);
    }
  }

  private static void ReduceConditional(int kind)
  {
    OptimizerPass.LocateStart();
    OptimizerPass.AssignRange(OptimizerPass.span);
    bool matched = false;
    ExpressionPair first = (ExpressionPair) null;
    ExpressionPair second = (ExpressionPair) null;
    // A conditional needs at least two nodes before the start, and an anchor without children.
    if (OptimizerPass.startIndex >= 2 && OptimizerPass.anchor.children == null)
    {
      first = OptimizerPass.nodes[OptimizerPass.startIndex - 2] as ExpressionPair;
      if (first != null)
      {
        second = OptimizerPass.nodes[OptimizerPass.currentIndex - OptimizerPass.span] as ExpressionPair;
        if (second != null)
        {
          IndexNode firstHead = first.Head as IndexNode;
          if (firstHead != null)
          {
            IndexNode secondHead = second.Head as IndexNode;
            // Both pairs must start with IndexNode heads holding the same Value.
            if (secondHead != null && firstHead.Value == secondHead.Value)
              matched = true;
          }
        }
      }
    }
    if (matched)
    {
      IfStatement conditional = new IfStatement();
      conditional.Initializer = first.Assign();
      conditional.Condition = OptimizerPass.CollectCondition(true);
      conditional.Iterator = second.Assign();
      OptimizerPass.nodes[OptimizerPass.currentIndex - OptimizerPass.span] = second.Migrate();
      // Offset 2 lets the replaced span start at the first pair, two nodes before startIndex.
      OptimizerPass.Replace(conditional, 2, 1);
    }
    else
    {
      WhileStatement group = new WhileStatement();
      group.Inner = OptimizerPass.CollectCondition(false);
      OptimizerPass.Replace(group, 1, 0);
    }
  }

  private static void ReduceLoop(int kind)
  {
    OptimizerPass.span = 1;
    OptimizerPass.AssignRange(1);
    InfiniteLoopNode block = new InfiniteLoopNode();
    OptimizerPass.nodes[OptimizerPass.currentIndex] = (OptimizerPass.nodes[OptimizerPass.currentIndex] as GotoStatement).Migrate();
    OptimizerPass.Replace(block, 1, 0);
  }

  private static void ReduceContainer()
  {
    OptimizerPass.LocateStart();
    OptimizerPass.AssignRange(OptimizerPass.span);
    DoWhileStatement container = new DoWhileStatement();
    container.Content = OptimizerPass.CollectCondition(false);
    OptimizerPass.Replace(container, 0, 0);
  }

  private static void ReduceTrailingLoop()
  {
    OptimizerPass.span = 1;
    OptimizerPass.AssignRange(1);
    InfiniteLoopNode block = new InfiniteLoopNode();
    OptimizerPass.nodes[OptimizerPass.currentIndex] = (OptimizerPass.nodes[OptimizerPass.currentIndex] as GotoStatement).Migrate();
    OptimizerPass.Replace(block, 0, 0);
  }

  /// <summary>
  /// Nodes from startIndex to currentIndex - count that are GotoStatement with Parent equal to
  /// previous are replaced by their Assign result.
  /// </summary>
  private static void AssignRange(int count)
  {
    for (int index = OptimizerPass.startIndex; index <= OptimizerPass.currentIndex - count; ++index)
    {
      GotoStatement container = OptimizerPass.nodes[index] as GotoStatement;
      if (container != null)
      {
        CodeNode owner = container.Parent;
        if (owner == OptimizerPass.previous)
          OptimizerPass.nodes[index] = container.Assign();
      }
    }
  }

  private static DataType CollectCondition(bool removeAll)
  {
    // The condition covers the last span nodes ending at currentIndex. Example: currentIndex 9 and
    // span 3 give nodes 7 to 9.
    int first = OptimizerPass.currentIndex - OptimizerPass.span + 1;
    DataType condition = SelectionBuilder.BuildCondition(OptimizerPass.nodes, first, OptimizerPass.span);
    if (removeAll)
    {
      for (int index = 0; index < OptimizerPass.span; ++index)
      {
        CodeNode node = OptimizerPass.nodes[OptimizerPass.currentIndex - index] as CodeNode;
        node.Parent.RemoveChild(node);
      }
    }
    else
    {
      // Keeps the first node of the span, migrated in place, and detaches the other span - 1 from
      // their parents.
      for (int index = 0; index < OptimizerPass.span - 1; ++index)
      {
        CodeNode node = OptimizerPass.nodes[OptimizerPass.currentIndex - index] as CodeNode;
        node.Parent.RemoveChild(node);
      }
      OptimizerPass.nodes[first] = (OptimizerPass.nodes[first] as SelectedEntry).Migrate();
    }
    return condition;
  }

  private static void Replace(CodeNode replacement, int offset, int trailing)
  {
    int first = OptimizerPass.startIndex;
    // Example: startIndex 4, currentIndex 10, span 2 and trailing 1 make nodes 4 to 8 children of
    // the replacement.
    int last = OptimizerPass.currentIndex - OptimizerPass.span - trailing + 1;
    if (first <= last)
    {
      int index = first;
      while (true)
      {
        CodeNode child = OptimizerPass.nodes[index] as CodeNode;
        replacement.AddSubNode(child);
        if (index != last)
          ++index;
        else
          break;
      }
    }
    // Offset moves the replaced position before startIndex.
    int position = OptimizerPass.startIndex - offset;
    CodeNode existing = OptimizerPass.nodes[position] as CodeNode;
    NodeUtil.MoveChildren(existing, replacement);
    // Removes everything from position through currentIndex and puts the single replacement in its
    // place.
    NodeUtil.RemoveRange(OptimizerPass.nodes, position, OptimizerPass.currentIndex - position + 1);
    OptimizerPass.nodes.Insert(position, replacement);
  }

  public OptimizerPass()
  {
  }

  /// <summary>
  /// Finds where the loop begins (the jump's target) and how many jumps at its end make its
  /// condition (span): before the jump back, the jumps that leave the loop, jump back too, or jump
  /// to a later jump of the condition, as long as only the condition's own jumps lead into them.
  /// </summary>
  private static void LocateStart()
  {
    OptimizerPass.startIndex = (int) OptimizerPass.parent.stamp;
    OptimizerPass.span = 1;
    while (OptimizerPass.currentIndex - OptimizerPass.span > OptimizerPass.startIndex)
    {
      SelectedEntry entry = OptimizerPass.nodes[OptimizerPass.currentIndex - OptimizerPass.span] as SelectedEntry;
      if (entry == null || !OptimizerPass.InCondition(entry.Parent) || !OptimizerPass.ReachedFromCondition(OptimizerPass.nodes[OptimizerPass.currentIndex - OptimizerPass.span + 1] as CodeNode, 1))
        break;
      ++OptimizerPass.span;
    }
  }

  /// <summary>
  /// A target a jump of the condition may have: out of the loop, back into it, or a jump of the
  /// condition after it.
  /// </summary>
  private static bool InCondition(CodeNode target)
  {
    if (target == OptimizerPass.parent || (target == OptimizerPass.previous && target != null))
      return true;
    for (int index = OptimizerPass.currentIndex - OptimizerPass.span + 1; index <= OptimizerPass.currentIndex; ++index)
    {
      if (OptimizerPass.nodes[index] == target)
        return true;
    }
    return false;
  }

  private static bool ReachedFromCondition(CodeNode node, int extra)
  {
    if (node.children == null)
      return true;
    for (int i = 0; i < node.children.Count; ++i)
    {
      int index = OptimizerPass.nodes.IndexOf(node.children[i]);
      if (index < OptimizerPass.currentIndex - OptimizerPass.span + 1 - extra || index > OptimizerPass.currentIndex)
        return false;
    }
    return true;
  }

  /// <summary>
  /// Builds the loop that ends with node, a jump back to parent: a conditional jump makes a while
  /// (or for) loop when the loop is entered by a jump to its condition, else a do loop; a plain
  /// jump makes an endless loop. Jumps inside the loop to where it continues become continue
  /// statements, and conditional jumps out of it, if (...) break.
  /// </summary>
  private static void Restructure(CodeNode node, CodeNode parent)
  {
    if (node is SelectedEntry)
    {
      OptimizerPass.LocateStart();
      CodeNode condition = OptimizerPass.nodes[OptimizerPass.currentIndex - OptimizerPass.span + 1] as CodeNode;
      // The last statement of the body, the step of a for loop when nothing jumps to it.
      OptimizerPass.anchor = OptimizerPass.nodes[OptimizerPass.currentIndex - OptimizerPass.span] as CodeNode;
      GotoStatement entry = OptimizerPass.startIndex > 0 ? OptimizerPass.nodes[OptimizerPass.startIndex - 1] as GotoStatement : null;
      OptimizerPass.MarkJumps(condition);
      if (entry != null && entry.inner == condition)
      {
        OptimizerPass.ReduceConditional(0);
        // The jump into the condition went with it; it still hangs on the condition's place.
        entry.inner.RemoveChild(entry);
      }
      else
        OptimizerPass.ReduceContainer();
      return;
    }
    GotoStatement jump = node as GotoStatement;
    if (jump == null)
      throw new DecompileException();
    OptimizerPass.startIndex = (int) parent.stamp;
    OptimizerPass.span = 1;
    GotoStatement before = OptimizerPass.startIndex > 0 ? OptimizerPass.nodes[OptimizerPass.startIndex - 1] as GotoStatement : null;
    OptimizerPass.MarkJumps(node);
    OptimizerPass.MarkJumps(parent);
    int position = OptimizerPass.startIndex;
    if (before != null && before.inner == node)
    {
      OptimizerPass.ReduceLoop(0);
      before.inner.RemoveChild(before);
      --position;
    }
    else
      OptimizerPass.ReduceTrailingLoop();
    // The jump back, now a continue at the end of the loop, is left out.
    System.Collections.ArrayList body = (OptimizerPass.nodes[position] as CodeNode).ChildNodes;
    (body[body.Count - 1] as CodeNode).isEmpty = true;
  }

  /// <summary>
  /// In the body (startIndex to the condition), outside any inner loop: a jump to where the loop
  /// continues becomes continue, a conditional jump out of the loop or to where it continues
  /// becomes if (...) break or if (...) continue.
  /// </summary>
  private static void MarkJumps(CodeNode next)
  {
    int last = OptimizerPass.currentIndex - OptimizerPass.span;
    for (int index = OptimizerPass.startIndex; index <= last; ++index)
    {
      CodeNode node = OptimizerPass.nodes[index] as CodeNode;
      CodeNode target = node.Parent;
      if (target == null || (target != next && (target != OptimizerPass.previous || !(node is SelectedEntry))) || OptimizerPass.InInnerLoop(index, last))
        continue;
      CodeNode replacement;
      if (target == next)
        replacement = new ContinueStatement();
      else
        replacement = new ResourceEmitter();
      SelectedEntry entry = node as SelectedEntry;
      if (entry != null)
      {
        ConditionNode conditional = new ConditionNode(entry.innerExpression);
        conditional.AddSubNode(replacement);
        replacement = conditional;
      }
      else if (!(node is GotoStatement))
        continue;
      target.RemoveChild(node);
      NodeUtil.MoveChildren(node, replacement);
      OptimizerPass.nodes[index] = replacement;
    }
  }

  /// <summary>
  /// True when a jump back from a later node of the body leads to this node or before it.
  /// </summary>
  private static bool InInnerLoop(int index, int last)
  {
    for (int later = index + 1; later <= last; ++later)
    {
      CodeNode target = (OptimizerPass.nodes[later] as CodeNode).Parent;
      if (target == null)
        continue;
      int position = OptimizerPass.nodes.IndexOf(target);
      if (position >= OptimizerPass.startIndex && position <= index)
        return true;
    }
    return false;
  }
}
