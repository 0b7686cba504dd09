using System;

internal partial class MethodCompiler
{
  internal static TreeItem root;
  private static int frameCount;
  private static int allocatedCount;
  private static System.Collections.ArrayList frames;
  private static MethodCompiler.StackFrame current;

  /// <summary>
  /// Builds the full text for the item's top-level parent: header, body, closing brace, then import
  /// lines added at the top.
  /// </summary>
  internal static CodeWriter Compile(TreeItem x, bool y)
  {
    // The flag is on only while the text is built; an exception before the end leaves it set.
    DisplayOptions.MarkUsedStrings = true;
    // Marks are cleared first so only strings used by this item produce import lines.
    ResourceTable.NamespacesTable.ClearMarks();
    CodeWriter writer = new CodeWriter(y);
    TreeItem top = ControlHelper.FindTopParent(x);
    MethodCompiler.root = top;
    MethodCompiler.EmitHeader(top, writer);
    MethodCompiler.PushFrame(top.Kind, 1, 1, true);
    MethodCompiler.EmitTree(top, writer);
    MethodCompiler.PopFrame();
    MethodCompiler.EmitFooter(writer);
    // Imports run last because they depend on the marks set while emitting the body.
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

  /// <summary>
  /// Frames are reused from the frames list instead of allocated per push; a new one is made only
  /// when every allocated frame is in use.
  /// </summary>
  private static void PushFrame(TreeItemKind kind, int depth, int index, bool hasChildren)
  {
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

  /// <summary>
  /// When the last frame is popped, current keeps pointing at it; reading current state then
  /// returns stale values.
  /// </summary>
  private static void PopFrame()
  {
    --MethodCompiler.frameCount;
    if (MethodCompiler.frameCount <= 0)
      return;
    MethodCompiler.current = MethodCompiler.frames[MethodCompiler.frameCount - 1] as MethodCompiler.StackFrame;
  }

  private static void EmitHeader(TreeItem x, CodeWriter y)
  {
    y.NewLine();
    y.Append(Keywords.Namespace);
    y.Append(new AssemblyNameSegment(x.Parent));
    y.NewLine();
    y.Append(SyntaxTokens.BlockOpen);
  }

  /// <summary>
  /// Writes the item's own declaration, then, for a type that opens, its members in braces: nested
  /// types, fields, methods, properties and events, each through its own EmitEntry. A delegate
  /// (ContentBlock) does not open; its declaration line holds all of it.
  /// </summary>
  internal static void EmitTree(TreeItem x, CodeWriter y)
  {
    x.EmitEntry(y);
    if (!(x is DefinitionNode) || !x.IsExpandable)
      return;
    y.StartLine(SyntaxTokens.BlockOpen);
    ++y.IndentLevel;
    TypeList children = x.Children;
    int depth = MethodCompiler.CurrentDepth() + 1;
    for (int index = 0; index < children.Count(); ++index)
    {
      TreeItem child = children.GetItem(index);
      MethodCompiler.PushFrame(child.Kind, depth, index + 1, child.HasChildren);
      MethodCompiler.EmitTree(child, y);
      MethodCompiler.PopFrame();
    }
    --y.IndentLevel;
    y.StartLine(SyntaxTokens.BlockClose);
  }

  /// <summary>
  /// The record of the first accessor of a property, event or indexer; its flags give the member's
  /// modifiers. Null when the member has no accessor.
  /// </summary>
  internal static EntryTable.EntryRecord FirstAccessor(TreeItem x)
  {
    TypeList children = x.Children;
    for (int index = 0; index < children.Count(); ++index)
    {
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
  internal static void EmitAccessors(TreeItem x, CodeWriter y, int how)
  {
    y.StartLine(SyntaxTokens.BlockOpen);
    ++y.IndentLevel;
    TypeList children = x.Children;
    for (int index = 0; index < children.Count(); ++index)
    {
      TreeItem accessor = children.GetItem(index);
      if (how == 1)
        accessor.EmitBody(y);
      else if (how == 2)
        accessor.EmitExit(y);
      else
        accessor.EmitEntry(y);
    }
    --y.IndentLevel;
    y.StartLine(SyntaxTokens.BlockClose);
  }

  private static void EmitFooter(CodeWriter x)
  {
    x.StartLine(SyntaxTokens.BlockClose);
    x.NewLine();
  }

  /// <summary>
  /// Every marked, non-empty string other than the parent's own name becomes an import line.
  /// </summary>
  private static void EmitImports(TreeItem x, CodeWriter y)
  {
    string name = x.Parent.Name;
    bool flag = true;
    if (!ResourceTable.NamespacesTable.HasMarks)
      return;
    int num1 = 0;
    short[] array = ResourceTable.NamespacesTable.indices;
    bool[] flagArray = ResourceTable.NamespacesTable.marks;
    System.Collections.ArrayList arrayList = ResourceTable.NamespacesTable.entries;
    // Walks the indices backwards because each line is prepended, so the final order matches the
    // forward index order.
    for (int index = array.Length - 1; index >= 0; --index)
    {
      short num2 = array[index];
      StringPool.StringEntry entry = arrayList[num2] as StringPool.StringEntry;
      string s = AppGlobals.NamePool.GetAt(entry.Offset);
      if (flagArray[num2] && s != "" && s != name)
      {
        // The first import also inserts a blank line, which ends up between the imports and the
        // header.
        if (flag)
        {
          y.PrependLine(new TextBuilderList());
          ++num1;
          flag = false;
        }
        TextBuilderList line = new TextBuilderList();
        line.Add(Keywords.Using);
        if (entry.IsDefault)
          line.Add(new IdentifierSegment(entry.Offset, entry.IsDefault));
        else
          line.Add(new ResourceName(s));
        line.Add(SyntaxTokens.StatementEnd);
        y.PrependLine(line);
        ++num1;
      }
    }
    // Every prepended line shifts existing markers down; for example a blank line plus two imports
    // moves each marker index by 3.
    System.Collections.ArrayList arrayList1 = y.Markers;
    if (arrayList1 == null)
      return;
    for (int index = 0; index < arrayList1.Count; ++index)
      (arrayList1[index] as Item).index += num1;
  }

  private class StackFrame
  {
    internal TreeItemKind Node;
    internal int Depth;
    internal int Index;
    internal bool IsFlagged;
  }
}
