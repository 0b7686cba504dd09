using System;
using System.Collections;
using System.IO;
using System.Text;

internal class ConcatNode : DataType {
  internal DataType Left;
  internal DataType Right;
  internal ConcatNode() {
  }
  internal ConcatNode(DataType left, DataType right) {
    this.Left = left;
    this.Right = right;
    IntLiteral literal = right as IntLiteral;
    // A zero literal on the right means only Left is printed, with no brackets.
    if (literal != null && literal.Value == 0) {
      omitRight = true;
    }
  }
  internal override NodeKind Type {
    get {
      return NodeKind.ArrayIndex;
    }
  }
  internal override bool IsReference {
    get {
      return true;
    }
  }
  internal override void Emit(CodeWriter writer) {
    this.Left.Emit(writer);
    if (!omitRight) {
      writer.Add(SyntaxTokens.BracketOpen);
      this.Right.Emit(writer);
      writer.Add(SyntaxTokens.BracketClose);
    }
  }
  internal override void SerializeBody(Writer writer) {
    this.Left.Serialize(writer);
    this.Right.Serialize(writer);
    // The flag follows both children; DeserializeBody reads in the same order, and the two must
    // stay matched.
    writer.Write(omitRight);
  }
  internal override void DeserializeBody(ByteReader reader) {
    this.Left = NodeFactory.ReadExpressionNode(reader);
    this.Right = NodeFactory.ReadExpressionNode(reader);
    omitRight = reader.ReadBool();
  }
  internal override DataType Normalize() {
    // Right is decoded before it is normalized, and NormalizeFinal is used on it so it gets
    // final-position handling.
    this.Right = DecodeState.Simplify(this.Right);
    this.Left = this.Left.Normalize();
    this.Right = this.Right.NormalizeFinal();
    return this;
  }
  private bool omitRight;
}

internal class ExecuteCommand : ProtectedCommand {
  internal override void Execute(object parameter) {
    if (CommandHub.IsEmpty()) {
      return;
    }
    NameMapper.RenameUnreadableNames(AppGlobals.Project);
    Initializer.RefreshNames();
    AppGlobals.Project.changeTracker.IsSet = true;
    AppGlobals.Project.methodBodies.Requeue();
    // SameWindow is turned off only while the report node is added, and the user's setting is put
    // back afterwards.
    bool sameWindow = DisplayOptions.SameWindow;
    DisplayOptions.SameWindow = false;
    CodeWriter report = NameMapper.BuildMappingReport();
    CommandHub.AddNode(report, AppGlobals.Project.nameMappingItem, Strings._72(), Options.Listing);
    DisplayOptions.SameWindow = sameWindow;
  }
}

internal class NewObjectNode : DataType {
  internal NewObjectNode() {
  }
  internal NewObjectNode(uint id, DataType[] items) {
    this.Id = id;
    Items = items;
  }
  internal override NodeKind Type {
    get {
      return NodeKind.NewObject;
    }
  }
  internal override void Emit(CodeWriter writer) {
    if (parenthesize) {
      writer.Add(SyntaxTokens.ParenOpen);
    }
    if (DecimalFolder.CanFold(this.Id, Items)) {
      DecimalFolder.EmitPending(writer, Items);
    } else {
      writer.Add(Keywords.NewOperator);
      SessionState.WriteConstructedType(writer, this.Id);
      writer.Add(SyntaxTokens.ParenOpen);
      // When isReady is set, the first item is left out. needsSeparator makes sure no separator
      // comes before the first item that is printed.
      bool skipFirst = SessionState.isReady;
      bool needsSeparator = false;
      if (Items != null) {
        for (int i = 0; i < Items.Length; i++) {
          if (i > 0 || !skipFirst) {
            if (needsSeparator) {
              writer.Add(SyntaxTokens.ListSeparatorTrailingSpace);
            }
            needsSeparator = true;
            Items[i].Emit(writer);
          }
        }
      }
      writer.Add(SyntaxTokens.ParenClose);
    }
    if (parenthesize) {
      writer.Add(SyntaxTokens.ParenClose);
    }
  }
  internal override void SerializeBody(Writer writer) {
    writer.Write(this.Id);
    if (Items == null) {
      writer.Write((byte)0);
    } else {
      writer.Write((byte)1);
      // The count is stored as a ushort, so more than 65535 items would wrap around and no longer
      // match what is written after it.
      writer.Write((ushort)Items.Length);
      for (int i = 0; i < Items.Length; i++) {
        Items[i].Serialize(writer);
      }
    }
    writer.Write(parenthesize);
  }
  internal override void DeserializeBody(ByteReader reader) {
    this.Id = reader.ReadUInt32();
    byte hasItems = reader.ReadByte();
    // Any flag byte other than 1 leaves Items null.
    if (hasItems == 1) {
      int count = reader.ReadUInt16();
      Items = new DataType[count];
      for (int i = 0; i < count; i++) {
        Items[i] = NodeFactory.ReadExpressionNode(reader);
      }
    }
    parenthesize = reader.ReadBool();
  }
  internal override DataType Normalize() {
    if (Items != null) {
      int signature = DecodeState.GetSignatureIndex(this.Id);
      BlockKind kind = DecodeState.CurrentKind;
      for (int index = 0; index < Items.Length; index++) {
        // Each argument is rebound using the signature from Id and its own index before it is
        // decoded.
        DataType item = Items[index].Rebind(DecodeState.GetArgumentType(kind, signature, index));
        item = DecodeState.Simplify(item);
        Items[index] = item.NormalizeFinal();
      }
    }
    return this;
  }
  internal override DataType NormalizeFinal() {
    // Parenthesize is on by default and is switched off only for nodes that are normalized in
    // final position.
    parenthesize = false;
    return Normalize();
  }
  internal uint Id;
  internal DataType[] Items;
  private bool parenthesize = true;
}

internal partial class SourceHeaderWriter {
  internal static void Save(string path) {
    if (!CollectAttributes()) {
      return;
    }
    using (FileBuffer buffer = new FileBuffer(path, FileMode.Create, FileAccess.Write, FileShare.None, 4095)) {
      // Encoding.Unicode writes the file as UTF-16 little-endian with a byte-order mark.
      using (StreamWriter writer = new StreamWriter(buffer, Encoding.Unicode))
      {
        writer.Write(AssemblyInfoTemplates.UsingDirectives);
        // The sections are written in this order: general, version, key, other, module. EmitTo has
        // to keep the same order.
        if (generalAttributes.Count != 0) {
          writer.Write(AssemblyInfoTemplates.GeneralHeader);
          WriteEntries(generalAttributes, writer, true);
        }
        if (versionAttributes.Count != 0) {
          writer.Write(AssemblyInfoTemplates.VersionHeader);
          WriteEntries(versionAttributes, writer, true);
        } else {
          writer.Write(AssemblyInfoTemplates.VersionHeader);
          AssemblyInfo info = AppGlobals.Project.assemblyInfo;
          string version = string.Concat(info.MajorVersion.ToString(), ".", info.MinorVersion.ToString(), ".", info.BuildNumber.ToString(), ".", info.RevisionNumber.ToString());
          if (DisplayOptions.FullNames()) {
            writer.WriteLine(fullVersionPrefix + version + attributeSuffix);
          } else {
            writer.WriteLine(versionPrefix + version + attributeSuffix);
          }
        }
        if (keyAttributes.Count != 0) {
          writer.Write(AssemblyInfoTemplates.KeyHeader);
          WriteEntries(keyAttributes, writer, true);
        }
        if (otherAttributes.Count != 0) {
          writer.Write(AssemblyInfoTemplates.OtherHeader);
          WriteEntries(otherAttributes, writer, true);
        }
        if (moduleAttributes.Count != 0) {
          // Module attributes are the only ones written with assemblyLevel false, so they get
          // NamespaceName instead of ModuleName.
          writer.Write(AssemblyInfoTemplates.ModuleHeader);
          WriteEntries(moduleAttributes, writer, false);
        }
      }
    }
  }
  internal static void EmitTo(CodeWriter writer) {
    if (!CollectAttributes()) {
      return;
    }
    TextInserter.AppendLines(writer, AssemblyInfoTemplates.UsingDirectives);
    if (generalAttributes.Count != 0) {
      TextInserter.AppendLines(writer, AssemblyInfoTemplates.GeneralHeader);
      EmitEntries(writer, generalAttributes, true);
    }
    if (versionAttributes.Count != 0) {
      TextInserter.AppendLines(writer, AssemblyInfoTemplates.VersionHeader);
      EmitEntries(writer, versionAttributes, true);
    } else {
      TextInserter.AppendLines(writer, AssemblyInfoTemplates.VersionHeader);
      string version = AppGlobals.Project.assemblyInfo.FormatVersion();
      if (DisplayOptions.FullNames()) {
        writer.Add(new ResourceName(fullVersionPrefix + version + attributeSuffix));
      } else {
        writer.Add(new ResourceName(versionPrefix + version + attributeSuffix));
      }
    }
    if (keyAttributes.Count != 0) {
      TextInserter.AppendLines(writer, AssemblyInfoTemplates.KeyHeader);
      EmitEntries(writer, keyAttributes, true);
    }
    if (otherAttributes.Count != 0) {
      TextInserter.AppendLines(writer, AssemblyInfoTemplates.OtherHeader);
      EmitEntries(writer, otherAttributes, true);
    }
    if (moduleAttributes.Count != 0) {
      TextInserter.AppendLines(writer, AssemblyInfoTemplates.ModuleHeader);
      EmitEntries(writer, moduleAttributes, false);
    }
  }

  /// <summary>
  /// Sorts the custom attributes of the assembly and of the module into the five sections, the
  /// assembly's by attribute name. False when the module has no assembly row, so there is no
  /// assembly information to write.
  /// </summary>
  internal static bool CollectAttributes() {
    generalAttributes.Clear();
    versionAttributes.Clear();
    keyAttributes.Clear();
    otherAttributes.Clear();
    moduleAttributes.Clear();
    if (AppGlobals.Project.assemblyInfo.NameIndex == 0) {
      return false;
    }
    ArrayList entries = ResourceTable.NamesTable.entries;
    for (int i = 1; i < entries.Count; i++) {
      CustomAttributeTable.ResourceEntry entry = entries[i] as CustomAttributeTable.ResourceEntry;
      if (entry.Kind == moduleOwner) {
        moduleAttributes.Add(entry);
      } else if (entry.Kind == assemblyOwner) {
        string name = AttributeName(entry);
        if (IsGeneralAttribute(name)) {
          generalAttributes.Add(entry);
        } else if (IsVersionAttribute(name)) {
          versionAttributes.Add(entry);
        } else if (IsKeyAttribute(name)) {
          keyAttributes.Add(entry);
        } else {
          otherAttributes.Add(entry);
        }
      }
    }
    return true;
  }

  /// <summary>
  /// The attribute's name as TypeNameWriter writes it, without its argument list.
  /// </summary>
  private static string AttributeName(CustomAttributeTable.ResourceEntry entry) {
    lineWriter.GetLast().ClearItems();
    TypeNameWriter.WriteAttribute(lineWriter, entry);
    string text = lineWriter.GetLast().ToString();
    int end = text.IndexOf('(');
    if (end < 0) {
      return text;
    }
    return text.Substring(0, end);
  }

  private static void WriteEntries(ArrayList entries, StreamWriter writer, bool assemblyLevel) {
    for (int i = 0; i < entries.Count; i++) {
      CustomAttributeTable.ResourceEntry entry = entries[i] as CustomAttributeTable.ResourceEntry;
      // One shared lineWriter is reused for every entry. Its text is read back after each entry
      // and written out as one line.
      lineWriter.GetLast().ClearItems();
      lineWriter.Add(SyntaxTokens.BracketOpen);
      if (assemblyLevel) {
        lineWriter.Add(KnownNames.ModuleName);
      } else {
        lineWriter.Add(KnownNames.NamespaceName);
      }
      lineWriter.Add(SyntaxTokens.SyntaxToken17);
      TypeNameWriter.WriteAttribute(lineWriter, entry);
      lineWriter.Add(SyntaxTokens.BracketClose);
      writer.WriteLine(lineWriter.GetLast().ToString());
    }
  }

  private static void EmitEntries(CodeWriter writer, ArrayList entries, bool assemblyLevel) {
    for (int i = 0; i < entries.Count; i++) {
      CustomAttributeTable.ResourceEntry entry = entries[i] as CustomAttributeTable.ResourceEntry;
      writer.BeginLine(SyntaxTokens.BracketOpen);
      if (assemblyLevel) {
        writer.Add(KnownNames.ModuleName);
      } else {
        writer.Add(KnownNames.NamespaceName);
      }
      writer.Add(SyntaxTokens.SyntaxToken17);
      TypeNameWriter.WriteAttribute(writer, entry);
      writer.Add(SyntaxTokens.BracketClose);
    }
  }

  private static bool IsGeneralAttribute(string name) {
    if (name == generalName1 || name == generalName2 || name == generalName3 || name == generalName4 || name == generalName5 || name == generalName6 || name == generalName7 || name == generalName8) {
      return true;
    }
    return false;
  }

  private static bool IsVersionAttribute(string name) {
    if (name == versionName) {
      return true;
    }
    return false;
  }

  private static bool IsKeyAttribute(string name) {
    if (name == keyName1 || name == keyName2 || name == keyName3) {
      return true;
    }
    return false;
  }
  private static CodeWriter lineWriter;
  private static ArrayList generalAttributes;
  private static ArrayList versionAttributes;
  private static ArrayList keyAttributes;
  private static ArrayList otherAttributes;
  private static ArrayList moduleAttributes;
  private static string versionPrefix;
  private static string fullVersionPrefix;
  private static string attributeSuffix;
  private static string generalName1;
  private static string generalName2;
  private static string generalName3;
  private static string generalName4;
  private static string generalName5;
  private static string generalName6;
  private static string generalName7;
  private static string generalName8;
  private static string versionName;
  private static string keyName1;
  private static string keyName2;
  private static string keyName3;
  // The owner of a custom-attribute row, as its Kind holds it: the parent tags of the metadata's
  // HasCustomAttribute index for the module and the assembly.
  private const byte moduleOwner = 7;
  private const byte assemblyOwner = 14;
  static SourceHeaderWriter() {
    lineWriter = new CodeWriter();
    lineWriter.LineBreak();
    generalAttributes = new ArrayList();
    versionAttributes = new ArrayList();
    keyAttributes = new ArrayList();
    otherAttributes = new ArrayList();
    moduleAttributes = new ArrayList();
    versionPrefix = Strings._771();
    fullVersionPrefix = Strings._788();
    // Closes the quoted version string, the attribute bracket and the parenthesis.
    attributeSuffix = "\")]";
    generalName1 = Strings._523();
    generalName2 = Strings._520();
    generalName3 = Strings._82();
    generalName4 = Strings._483();
    generalName5 = Strings._774();
    generalName6 = Strings._605();
    generalName7 = Strings._156();
    generalName8 = Strings._424();
    versionName = Strings._67();
    keyName1 = Strings._446();
    keyName2 = Strings._334();
    keyName3 = Strings._66();
  }
}

internal class NumericSegment : BranchBase {
  internal NumericSegment(int offset, Owner owner) {
    this.offset = offset;
    this.owner = owner;
  }
  /// <summary>
  /// This segment never falls through and never breaks.
  /// </summary>
  internal override bool CanFallThrough {
    get {
      return false;
    }
  }
  internal override bool CanBreak {
    get {
      return false;
    }
  }
}

internal partial class LayoutGroup {
  internal LayoutGroup(int start, int end) {
    OwnerKind = default(RangeOwner);
    Start = start;
    End = end;
  }
  internal LayoutGroup(RangeOwner owner, int start, int end) {
    OwnerKind = owner;
    Start = start;
    End = end;
  }
  internal LayoutGroup(RangeOwner owner, uint offset, int start, int end) {
    OwnerKind = owner;
    Offset = offset;
    Start = start;
    End = end;
  }
  internal void Add(LayoutGroup group) {
    if (Segments == null) {
      Segments = new ArrayList();
    }
    Segments.Add(group);
  }

  internal void Insert(LayoutGroup group, bool track) {
    LayoutGroup segment;
    int start = group.Start;
    int end = group.End;
    // The range must lie wholly inside this group's Start..End; otherwise the call does nothing.
    // Child ranges are kept sorted and abutting, so together they cover Start..End with no gaps.
    if (start >= Start && end <= End) {
      // With no children yet, the range is split into up to three children. Example: inserting
      // 10..19 into 0..99 gives 0..9, 10..19 and 20..99.
      if (Segments == null) {
        Segments = new ArrayList();
        if (start > Start) {
          Segments.Add(new LayoutGroup(Start, start - 1));
        }
        Segments.Add(group);
        if (end < End) {
          Segments.Add(new LayoutGroup(end + 1, End));
        }
        if (track) {
          trackedDepth = depth;
        }
        return;
      }
      int first = 0;
      int last = 0;
      bool searching = true;
      bool foundLast = false;
      bool startAligned = false;
      bool endAligned = false;
      for (int index = 0; index < Segments.Count; index++) {
        segment = Segments[index] as LayoutGroup;
        // first is the child that holds start; last is the child just before the first child that
        // begins after end.
        if (searching && segment.Start <= start && start <= segment.End) {
          first = index;
          searching = false;
          startAligned = segment.Start == start;
        }
        if (end < segment.Start) {
          last = index - 1;
          foundLast = true;
          endAligned = segment.Start == end + 1;
          break;
        }
      }
      // No child begins after end, so the range runs into the last child, and it is end-aligned
      // only if it ends exactly at End.
      if (!foundLast) {
        last = Segments.Count - 1;
        endAligned = End == end;
      }
      if (first == last) {
        // The range matches one child exactly, so it takes that child's place.
        if (startAligned && endAligned) {
          Segments[first] = group;
          if (track) {
            trackedDepth = depth;
          }
          return;
        }
        // depth and trackedDepth are static, so they are shared by every group. depth counts how
        // deep the recursion is, and the matching decrement keeps it balanced after each nested
        // call.
        if (track && this.HasOwner()) {
          depth++;
          (Segments[first] as LayoutGroup).Insert(group, true);
          depth--;
          return;
        }
        // Only at the depth of the last tracked insert is the child split here; at any other depth
        // the range is passed down into the child.
        if (depth != trackedDepth) {
          depth++;
          (Segments[first] as LayoutGroup).Insert(group, false);
          depth--;
          return;
        }
        // The child is swapped for up to three pieces appended at the end of the list, so the list
        // has to be sorted again.
        segment = Segments[first] as LayoutGroup;
        Segments.RemoveAt(first);
        if (start > segment.Start) {
          Segments.Add(new LayoutGroup(segment.Start, start - 1));
        }
        Segments.Add(group);
        if (end < segment.End) {
          Segments.Add(new LayoutGroup(end + 1, segment.End));
        }
        history.SortItems(Segments);
      } else {
        // The range spans several children: the children it fully covers become its own children,
        // and the two edge children are cut at start and end.
        if (group.Segments == null) {
          group.Segments = new ArrayList();
        }
        if (!startAligned) {
          segment = Segments[first] as LayoutGroup;
          // The part of the first child from start onward moves into the new group, and the child
          // is trimmed to finish at start - 1.
          group.Segments.Add(new LayoutGroup(start, segment.End));
          segment.End = start - 1;
          first++;
        }
        if (!endAligned) {
          segment = Segments[last] as LayoutGroup;
          group.Segments.Add(new LayoutGroup(segment.Start, end));
          segment.Start = end + 1;
          last--;
        }
        if (first <= last) {
          for (int moved = first; moved <= last; moved++) {
            group.Segments.Add(Segments[moved]);
          }
          // RemoveAt(first) runs last - first + 1 times; each call shifts the next moved child
          // down into index first.
          for (int removed = 0; removed <= last - first; removed++) {
            Segments.RemoveAt(first);
          }
        }
        Segments.Add(group);
        if (track) {
          trackedDepth = depth;
        }
        // The group is appended after the loops, so both lists are sorted to put them back in
        // range order.
        history.SortItems(Segments);
        history.SortItems(group.Segments);
      }
    }
  }

  /// <summary>
  /// True for a try, handler or finally group: a range inserted with tracking that falls inside
  /// one of its children goes down into that child.
  /// </summary>
  internal bool HasOwner() {
    return OwnerKind != RangeOwner.None;
  }

  /// <summary>
  /// Counts the groups below this one by kind, as TreeWriter.Measure counts its entries: tries
  /// in Level, handlers in Line, finally groups in Column.
  /// </summary>
  internal void Fill(FlowGraphBuilder.StateKey key) {
    if (Segments == null) {
      return;
    }
    for (int index = 0; index < Segments.Count; index++) {
      LayoutGroup segment = Segments[index] as LayoutGroup;
      if (segment.OwnerKind == RangeOwner.Try) {
        key.Level++;
      } else if (segment.OwnerKind == RangeOwner.Handler) {
        key.Line++;
      } else if (segment.OwnerKind == RangeOwner.Finally) {
        key.Column++;
      }
      segment.Fill(key);
    }
  }

  internal RangeOwner OwnerKind;
  // Set by FlowGraphBuilder.BuildOutline while it tries to build the groups with merging.
  internal static bool MergeMode;
  internal uint Offset;
  internal bool IsFrozen;
  internal bool IsLinked;
  internal ushort Flags;
  internal int Start;
  internal int End;
  internal ArrayList Segments;
  private static int trackedDepth;
  private static LayoutGroupSorter history = new LayoutGroupSorter();
  private static int depth = 1;
  internal static bool IsTracking = true;
}

internal class ProductInfo {
  internal static string FirstFolder {
    get {
      return firstFolder;
    }
    set {
      // An empty string is ignored, so once a value is set it cannot be cleared back to empty.
      // Null is still accepted.
      if (value != "") {
        firstFolder = value;
      }
    }
  }
  internal static string SecondFolder {
    get {
      return secondFolder;
    }
    set {
      if (value != "") {
        secondFolder = value;
      }
    }
  }
  /// <summary>
  /// The folder a file dialog of that kind last used, kept in FirstFolder or SecondFolder.
  /// </summary>
  internal static string GetFolder(DialogOptions kind) {
    if (kind == DialogOptions.Second) {
      return SecondFolder;
    }
    return FirstFolder;
  }
  internal static void SetFolder(DialogOptions kind, string folder) {
    if (kind == DialogOptions.Second) {
      SecondFolder = folder;
    } else {
      FirstFolder = folder;
    }
  }
  private static string firstFolder = "";
  private static string secondFolder = "";
}
