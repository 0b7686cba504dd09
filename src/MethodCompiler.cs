/*
 * Turns a tree item into source text by starting from its top parent, writing a namespace block
 * and walking the tree recursively so that each item writes its own entry. During the walk a
 * static stack of frames records the kind, depth, 1-based index and child flag of the item being
 * written, and CurrentNode, CurrentDepth, CurrentIndex and IsCurrentFlagged read the top frame.
 * Once the body is written, using lines for the marked namespaces are prepended, and the writer's
 * markers are shifted by the number of lines added. All of this state is static and shared, so
 * only one Compile can run at a time.
 */
using System;

internal partial class MethodCompiler
{
  /// <summary>
  /// Set to the top parent by each Compile and left there afterwards.
  /// </summary>
  internal static TreeItem root;
  private static int frameCount;
  private static int allocatedCount;
  /// <summary>
  /// Frames are reused across pushes: allocatedCount counts the frame objects created, while
  /// frameCount counts the ones in use.
  /// </summary>
  private static System.Collections.ArrayList frames;
  private static MethodCompiler.StackFrame current;

  internal static CodeWriter Compile(TreeItem item, bool withMarkers)
  {
    DisplayOptions.MarkUsedStrings = true;
    // Marks left over from an earlier compile are cleared here, so EmitImports only sees
    // namespaces marked during this run.
    ResourceTable.NamespacesTable.ClearMarks();
    CodeWriter writer = new CodeWriter(withMarkers);
    TreeItem top = ControlHelper.FindTopParent(item);
    MethodCompiler.root = top;
    MethodCompiler.EmitHeader(top, writer);
    // The root frame has depth 1 and index 1, so the top item's children get depth 2 and indices
    // from 1 upward.
    MethodCompiler.PushFrame(top.Kind, 1, 1, true);
    MethodCompiler.EmitTree(top, writer);
    MethodCompiler.PopFrame();
    MethodCompiler.EmitFooter(writer);
    // Imports are written last because they go above the body, and at that point all marks and
    // markers from the body are known.
    MethodCompiler.EmitImports(top, writer);
    DisplayOptions.MarkUsedStrings = false;
    return writer;
  }

  internal static TreeItemKind CurrentNode()
  {
    return MethodCompiler.current.Node;
  }

  internal static int CurrentDepth()
  {
    return MethodCompiler.current.Depth;
  }

  internal static int CurrentIndex()
  {
    return MethodCompiler.current.Index;
  }

  internal static bool IsCurrentFlagged()
  {
    return MethodCompiler.current.IsFlagged;
  }

  static MethodCompiler()
  {
    MethodCompiler.allocatedCount = 0;
    MethodCompiler.frameCount = 0;
    MethodCompiler.frames = new System.Collections.ArrayList();
    MethodCompiler.current = null;
  }

  private static void PushFrame(TreeItemKind kind, int depth, int index, bool hasChildren)
  {
    // A new frame is created only when every existing one is in use; for example, after nesting
    // three levels deep and popping back, the next push reuses frames[0].
    if (MethodCompiler.frameCount == MethodCompiler.allocatedCount)
    {
      MethodCompiler.current = new MethodCompiler.StackFrame();
      MethodCompiler.frames.Add(MethodCompiler.current);
      ++MethodCompiler.allocatedCount;
      ++MethodCompiler.frameCount;
    }
    else
    {
      ++MethodCompiler.frameCount;
      MethodCompiler.current = MethodCompiler.frames[MethodCompiler.frameCount - 1] as MethodCompiler.StackFrame;
    }
    MethodCompiler.current.Node = kind;
    MethodCompiler.current.Depth = depth;
    MethodCompiler.current.Index = index;
    MethodCompiler.current.IsFlagged = hasChildren;
  }

  private static void PopFrame()
  {
    --MethodCompiler.frameCount;
    // When the count reaches zero, current is not changed.
    if (MethodCompiler.frameCount <= 0)
      return;
    MethodCompiler.current = MethodCompiler.frames[MethodCompiler.frameCount - 1] as MethodCompiler.StackFrame;
  }

  private static void EmitHeader(TreeItem item, CodeWriter writer)
  {
    writer.NewLine();
    writer.Append(Keywords.Namespace);
    writer.Append(new AssemblyNameSegment(item.Parent));
    writer.NewLine();
    writer.Append(SyntaxTokens.BlockOpen);
  }

  /// <summary>
  /// Writes the item's own declaration, then, for a type that opens, its members in braces: nested
  /// types, fields, methods, properties and events, each through its own EmitEntry. A delegate
  /// (ContentBlock) does not open; its declaration line holds all of it.
  /// </summary>
  internal static void EmitTree(TreeItem item, CodeWriter writer)
  {
    item.EmitEntry(writer);
    // Only an expandable DefinitionNode opens a brace block; any other item ends with its own
    // entry.
    if (!(item is DefinitionNode) || !item.IsExpandable)
      return;
    writer.StartLine(SyntaxTokens.BlockOpen);
    ++writer.IndentLevel;
    TypeList children = item.Children;
    int depth = MethodCompiler.CurrentDepth() + 1;
    for (int index = 0; index < children.Count(); ++index)
    {
      TreeItem child = children.GetItem(index);
      // Each child gets its own frame while it is written, so code called from its EmitEntry sees
      // that child's depth and position.
      MethodCompiler.PushFrame(child.Kind, depth, index + 1, child.HasChildren);
      MethodCompiler.EmitTree(child, writer);
      MethodCompiler.PopFrame();
    }
    --writer.IndentLevel;
    writer.StartLine(SyntaxTokens.BlockClose);
  }

  /// <summary>
  /// The record of the first accessor of a property, event or indexer; its flags give the member's
  /// modifiers. Null when the member has no accessor.
  /// </summary>
  internal static EntryTable.EntryRecord FirstAccessor(TreeItem item)
  {
    TypeList children = item.Children;
    for (int index = 0; index < children.Count(); ++index)
    {
      // The first child that is a ModelNode or an EntryItem is used, and children of other kinds
      // are skipped.
      ModelNode accessor = children.GetItem(index) as ModelNode;
      if (accessor != null)
        return accessor.Definition;
      EntryItem entry = children.GetItem(index) as EntryItem;
      if (entry != null)
        return entry.symbol;
    }
    return (EntryTable.EntryRecord) null;
  }

  /// <summary>
  /// Writes the accessors of a property, event or indexer in braces after its declaration; how
  /// picks the form each accessor is written in: 0 as in a class view (EmitEntry), 1 EmitBody, 2
  /// EmitExit.
  /// </summary>
  internal static void EmitAccessors(TreeItem item, CodeWriter writer, int how)
  {
    writer.StartLine(SyntaxTokens.BlockOpen);
    ++writer.IndentLevel;
    TypeList children = item.Children;
    for (int index = 0; index < children.Count(); ++index)
    {
      TreeItem accessor = children.GetItem(index);
      if (how == 1)
        accessor.EmitBody(writer);
      else if (how == 2)
        accessor.EmitExit(writer);
      else
        accessor.EmitEntry(writer);
    }
    --writer.IndentLevel;
    writer.StartLine(SyntaxTokens.BlockClose);
  }

  private static void EmitFooter(CodeWriter writer)
  {
    writer.StartLine(SyntaxTokens.BlockClose);
    writer.NewLine();
  }

  private static void EmitImports(TreeItem item, CodeWriter writer)
  {
    // Names equal to the namespace being written are left out of the imports.
    string name = item.Parent.Name;
    bool firstImport = true;
    if (!ResourceTable.NamespacesTable.HasMarks)
      return;
    int prependedCount = 0;
    short[] indices = ResourceTable.NamespacesTable.indices;
    bool[] marks = ResourceTable.NamespacesTable.marks;
    System.Collections.ArrayList entries = ResourceTable.NamespacesTable.entries;
    // Indices are walked from last to first while each line is prepended, so the using lines come
    // out in index order. The empty line added before the first import ends up below all of them.
    for (int index = indices.Length - 1; index >= 0; --index)
    {
      short entryIndex = indices[index];
      StringPool.StringEntry entry = entries[entryIndex] as StringPool.StringEntry;
      string importName = AppGlobals.NamePool.GetAt(entry.Offset);
      // A namespace is imported only if it is marked, has a non-empty name and differs from the
      // current namespace.
      if (marks[entryIndex] && importName != "" && importName != name)
      {
        if (firstImport)
        {
          writer.PrependLine(new TextBuilderList());
          ++prependedCount;
          firstImport = false;
        }
        TextBuilderList line = new TextBuilderList();
        line.Add(Keywords.Using);
        // Default entries are written from their pool offset, and the others from the looked-up
        // name.
        if (entry.IsDefault)
          line.Add(new IdentifierSegment(entry.Offset, entry.IsDefault));
        else
          line.Add(new ResourceName(importName));
        line.Add(SyntaxTokens.StatementEnd);
        writer.PrependLine(line);
        ++prependedCount;
      }
    }
    System.Collections.ArrayList markers = writer.Markers;
    if (markers == null)
      return;
    // Every prepended line moves the body down by one, so with three usings and the empty line
    // each marker index grows by 4.
    for (int index = 0; index < markers.Count; ++index)
      (markers[index] as Item).index += prependedCount;
  }

  /// <summary>
  /// One level of the emission stack; IsFlagged holds the item's HasChildren, and the root frame
  /// sets it to true.
  /// </summary>
  private class StackFrame
  {
    internal TreeItemKind Node;
    internal int Depth;
    internal int Index;
    internal bool IsFlagged;
  }
}
