/// <summary>
/// Branch operand of a switch. EmitJump writes, inside parentheses, a label for each case from its
/// slot, with a list separator between labels, so three cases give two separators. SetBranch, for
/// each case, passes the case's resolved target to the node's OnDetach and then adds the node as a
/// child of that target.
/// </summary>
internal class SwitchOperand : BranchBase {
	internal int[] Offsets;
	internal System.Collections.ArrayList Cases;
	internal SwitchOperand(int offset, int count) {
		this.Cases = new System.Collections.ArrayList();
		this.offset = offset;
		this.owner = Owner.Switch;
		this.Offsets = new int[count];
	}
	internal override void EmitJump(CodeWriter writer) {
		int last = this.Cases.Count - 1;
		writer.Write(SyntaxTokens.ParenOpen);
		for (int i = 0; i < this.Cases.Count; i++) {
			BranchBase branch = (BranchBase)this.Cases[i];
			writer.Write(KnownNames.ToolName);
			writer.Write(LiteralInstruction.GetLabel(branch.slot));
			if (i < last) {
				writer.Write(SyntaxTokens.ListSeparator);
			}
		}
		writer.Write(SyntaxTokens.ParenClose);
	}
	internal override void SetBranch(CodeNode node) {
		for (int i = 0; i < this.Cases.Count; i++) {
			CodeNode target = CacheRegistry.Resolved[(this.Cases[i] as BranchBase)] as CodeNode;
			node.OnDetach(target);
			target.AddChild(node);
		}
	}
}
