/// <summary>
/// Runs a series of build steps on the given builder, then a fixed list of passes over the result.
/// If a pass throws, everything is rebuilt and the list is cut just before that pass, and this
/// repeats until a run completes. A failure in the build or in the first pass is rethrown. When the
/// list was cut, the last three passes, kept in finalActions, still run at the end.
/// </summary>
internal class StartupRunner {
	private static System.Collections.ArrayList actions;
	private static System.Collections.ArrayList finalActions;
	internal static bool initialized;
	internal static bool keepFlags;
	internal static void Run(FlowGraphBuilder builder) {
		System.Exception error = null;
		int index = 0;
		int limit = actions.Count;
		int previousLimit = 0;
		bool retry;
		bool canRetry = true;
		// Both flags are reset for every run and read after the loop.
		initialized = false;
		keepFlags = false;
		ScopeTracker.IsActive = true;
		do {
			previousLimit = limit;
			retry = false;
			try {
				CacheRegistry.Reset();
				try {
					StatementBuilder.Build(builder);
					BuilderPass2.Run(builder);
					BranchIndex.BuildLookup();
					BranchIndex.ApplyBranches();
					TreeInitializer.Initialize(builder);
					IndexAssigner.AssignIndices();
					ScopeRangeAssigner.AssignAllIndices();
					StackTracker.BuildNodes();
					RegistryRefresher.RunUntilStable();
					AnalysisPass2.Run();
					EntryTable.EntryRecord entry = AppGlobals.CurrentMethod;
					// Tail is filled only when it is empty, so a retry reuses the serialized form
					// made on the first pass.
					if (entry.Tail == null) {
						GroupNumbering.AssignNumbers();
						System.IO.MemoryStream stream = new System.IO.MemoryStream();
						Writer writer = new Writer(stream);
						Constants.SaveNameTable(writer);
						StatementSerializer.WriteAll(writer);
						entry.Tail = stream.ToArray();
						GroupNumbering.ClearNumbers();
					}
				}
				catch {
					// A build failure clears canRetry, so it ends the loop even on a retry pass,
					// where index still holds the earlier failure's position.
					canRetry = false;
					throw;
				}
				index = 0;
				for (; index < limit; index++) {
					(actions[index] as StartupRunner.InitAction).Invoke();
				}
			}
			catch (System.Exception ex) {
				// A retry needs a pass other than the first to have failed: a throw at index 5
				// sets limit to 5, so the next run goes through passes 0 to 4. Limit shrinks every
				// time, so the loop ends.
				if (index > 0 && limit > 0 && canRetry != false) {
					retry = true;
				}
				else {
					error = ex;
				}
			}
			limit = index;
		} while (retry);
		if (error != null) {
			throw error;
		}
		// True only when some action failed and was dropped; then the final actions are run on
		// their own, with the normalization walk (OptimizationPass) first unless an action set initialized.
		if (previousLimit < actions.Count) {
			if (!initialized) {
				OptimizationPass.RunPasses();
			}
			for (int i = 0; i < finalActions.Count; i++) {
				(finalActions[i] as StartupRunner.InitAction).Invoke();
			}
		}
		else if (!keepFlags) {
			// Only a run that got through every pass, with keepFlags still false, adds 65536 to
			// the method's flags.
			AppGlobals.CurrentMethod.Flags |= 65536u;
		}
	}
	static StartupRunner() {
		actions = new System.Collections.ArrayList();
		finalActions = new System.Collections.ArrayList();
		actions.Add(new StartupRunner.InitAction(NodeRewriter.Rewrite));
		actions.Add(new StartupRunner.InitAction(BindingRegistry.RunUpdateLoop));
		actions.Add(new StartupRunner.InitAction(OptimizerPass.Run));
		actions.Add(new StartupRunner.InitAction(PendingNodes.Run));
		actions.Add(new StartupRunner.InitAction(CommaExpressionPass.RunPasses));
		actions.Add(new StartupRunner.InitAction(ConditionFolder.Run));
		actions.Add(new StartupRunner.InitAction(NodeTreeRunner.RunAll));
		actions.Add(new StartupRunner.InitAction(TreeSimplifier.Optimize));
		actions.Add(new StartupRunner.InitAction(FixpointRunner.Run));
		actions.Add(new StartupRunner.InitAction(PassRunner.RunUntilStable));
		actions.Add(new StartupRunner.InitAction(StabilizationPass.RunUntilStable));
		actions.Add(new StartupRunner.InitAction(Passes.Run));
		actions.Add(new StartupRunner.InitAction(TreeCleaner.Run));
		actions.Add(new StartupRunner.InitAction(SingleRunner.RunSingle));
		actions.Add(new StartupRunner.InitAction(OpSequenceMatcher.Run));
		actions.Add(new StartupRunner.InitAction(IntrinsicRewriter.Run));
		actions.Add(new StartupRunner.InitAction(RewritePass14.Run));
		actions.Add(new StartupRunner.InitAction(LinkMarker.Mark));
		actions.Add(new StartupRunner.InitAction(RewritePass15.Run));
		actions.Add(new StartupRunner.InitAction(ErrorQueue.Initialize));
		actions.Add(new StartupRunner.InitAction(OptimizationPass.RunPasses));
		actions.Add(new StartupRunner.InitAction(RewritePass17.Run));
		actions.Add(new StartupRunner.InitAction(TreeOptimizer.OptimizeRepeatedly));
		actions.Add(new StartupRunner.InitAction(ExpressionOptimizer.Optimize));
		actions.Add(new StartupRunner.InitAction(OptionalInitializer.RunIfEnabled));
		actions.Add(new StartupRunner.InitAction(RewritePass18.Run));
		actions.Add(new StartupRunner.InitAction(RewritePass19.Run));
		// The last three actions are also copied into finalActions, so they can still run after a
		// retry has cut them off.
		// The labels are numbered before BlockCleaner, which keeps a trailing return that has one.
		int count = actions.Count;
		actions.Add(new StartupRunner.InitAction(GroupNumbering.AssignNumbers));
		actions.Add(new StartupRunner.InitAction(BlockCleaner.Cleanup));
		actions.Add(new StartupRunner.InitAction(Constants.RenamePendingEntry));
		// count holds 27 before the three additions and 3 after them, so finalActions gets the
		// actions at indices 27 to 29. If the failing pass was one of these, all three run from
		// finalActions, even one already run in the cut list.
		count = actions.Count - count;
		for (int i = 0; i < count; i++) {
			finalActions.Add(actions[actions.Count - count + i]);
		}
	}
	internal delegate void InitAction();
}
