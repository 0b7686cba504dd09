internal partial class NestedBranchTracker {
    /// <summary>
    /// All state is static, so only one tracking runs at a time. A nested Begin saves the running
    /// state on the frame stack.
    /// </summary>
    internal static BranchBase Current;
    internal static DataType Root;
    private static BranchBase start;
    private static BranchBase middle;
    private static BranchBase end;
    private static System.Collections.ArrayList matches = new System.Collections.ArrayList();
    private static bool active = false;
    private static System.Collections.Stack frames = new System.Collections.Stack(8);
    private static System.Collections.ArrayList sequence;
    internal static void Deactivate() {
        active = false;
    }
    internal static void Begin(DataType rootType, BranchBase startBranch, BranchBase endBranch, System.Collections.ArrayList branches) {
        // When tracking is already active, the current state is pushed and a fresh matches list is
        // allocated, so the saved frame keeps its own list. Otherwise the list is cleared and
        // reused.
        if (active) {
            PushFrame();
            matches = new System.Collections.ArrayList();
        } else {
            matches.Clear();
        }
        Root = rootType;
        start = startBranch;
        // The middle branch is unknown at the start and is set on the first TryMatch.
        middle = null;
        end = endBranch;
        sequence = branches;
        active = true;
    }
    private static void PushFrame() {
        NestedBranchTracker.Frame frame = new NestedBranchTracker.Frame(Root, Current, start, middle, end, matches);
        frames.Push(frame);
    }
    /// <summary>
    /// Restores the previous frame and returns its start branch. With no frame left, tracking is
    /// switched off and null is returned.
    /// </summary>
    internal static BranchBase PopFrame() {
        if (frames.Count == 0) {
            active = false;
            return null;
        }
        NestedBranchTracker.Frame frame = frames.Pop() as NestedBranchTracker.Frame;
        Current = frame.Current;
        Root = frame.Root;
        start = frame.Start;
        middle = frame.Middle;
        end = frame.End;
        matches = frame.Saved;
        return start;
    }
    internal static bool TryMatch(SelectedEntry entry) {
        if (entry == null) {
            return false;
        }
        // Link is used without a null check, so entry must have an alias registered in
        // CacheRegistry.Aliases.
        LinkedNode link = CacheRegistry.Aliases[entry] as LinkedNode;
        BranchBase target = link.Target;
        BranchBase defined = CacheRegistry.Defined[entry] as BranchBase;
        int index;
        // The middle branch is the element that follows link in the sequence. This requires link
        // not to be the last element.
        if (middle == null) {
            for (index = 0; index < sequence.Count; index++) {
                if (sequence[index] == link) {
                    middle = sequence[index + 1] as BranchBase;
                    break;
                }
            }
        }
        NestedBranchTracker.Match match = null;
        bool found = false;
        if (target == middle) {
            match = new NestedBranchTracker.Match(entry, MatchKind.Middle, defined, target);
            found = true;
        }
        // Checked after middle, so a target that is both middle and end is recorded as End.
        if (target == end) {
            match = new NestedBranchTracker.Match(entry, MatchKind.End, defined, target);
            found = true;
        }
        // Otherwise target must equal the Node of an earlier match. It is then recorded as Inner,
        // with that match as its parent.
        if (!found) {
            for (int i = 0; i < matches.Count; i++) {
                NestedBranchTracker.Match candidate = matches[i] as NestedBranchTracker.Match;
                if (candidate.Node == target) {
                    match = new NestedBranchTracker.Match(entry, MatchKind.Inner, candidate, defined, target);
                    found = true;
                    break;
                }
            }
        }
        // On success, the entry's pending records are removed from Resolved and Defined, and the
        // defined branch becomes Current.
        if (found) {
            CacheRegistry.Resolved.Remove(defined);
            CacheRegistry.Defined.Remove(entry);
            matches.Add(match);
            Current = defined;
            return true;
        }
        return false;
    }
    public NestedBranchTracker() {
    }
    private class Frame {
        internal DataType Root;
        internal BranchBase Current;
        internal BranchBase Start;
        internal BranchBase Middle;
        internal BranchBase End;
        internal System.Collections.ArrayList Saved;
        internal Frame(DataType root, BranchBase current, BranchBase start, BranchBase middle, BranchBase end, System.Collections.ArrayList saved) {
            this.Root = root;
            Current = current;
            this.Start = start;
            this.Middle = middle;
            this.End = end;
            Saved = saved;
        }
    }
    private partial class Match {
        internal SelectedEntry Target;
        internal NestedBranchTracker.Match Parent;
        internal BranchBase Node;
        internal BranchBase Owner;
        internal MatchKind Kind;
        internal int Depth;
        internal Match(SelectedEntry entry, MatchKind kind, BranchBase node, BranchBase owner) {
            this.Target = entry;
            Kind = kind;
            Node = node;
            this.Owner = owner;
        }
        /// <summary>
        /// Used for Inner matches, which keep a link to the match they nest under.
        /// </summary>
        internal Match(SelectedEntry entry, MatchKind kind, NestedBranchTracker.Match parent, BranchBase node, BranchBase owner) {
            this.Target = entry;
            Kind = kind;
            Parent = parent;
            Node = node;
            this.Owner = owner;
        }
    }
}
