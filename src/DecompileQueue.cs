using System;
using System.Collections;
using System.Windows.Forms;

internal class DecompileQueue
{
  #region internal
  internal static bool IsIdle = true;

  internal static void Enqueue(EntryTable.EntryRecord entry)
  {
    // Records whose IsDeferred returns true are never queued.
    if (!entry.IsDeferred())
      queue.Add(entry);
  }
  
  internal static void ClearQueue()
  {
    queue.Clear();
  }
  
  internal static void ProcessWithProgress()
  {
    Process(true, ResourceTable.MethodDefsTable.entries.Count - 1);
  }
  internal static void ProcessRemaining()
  {
    Process(false, queue.Count);
  }
  #endregion

  #region private
  private static void Process(bool showProgress, int total)
  {
    IsIdle = false;
    try
    {
      int startIndex = 0;
      DateTime progressTime = DateTime.Now.AddMilliseconds(500);
      bool showProgressForm = false;
      int i;
      for (i = 0; i < queue.Count; i ++)
      {
        // The deadline is checked before each item, so index i has not run yet when the loop
        // breaks, and the second loop starts exactly there.
        if (progressTime < DateTime.Now)
        {
          showProgressForm = true;
          startIndex = i;
          break;
        }
        NodeFactory.Decompile(queue[i] as EntryTable.EntryRecord);
      }
      DisSharp.ProgressForm progressForm = null;
      if (showProgressForm)
      {
        if (showProgress)
        {
          progressForm = new DisSharp.ProgressForm ("Decompiling");
          // The form starts at startIndex with total as its range, so the percentage depends on
          // what the caller passes.
          progressForm.StartProgress(startIndex, total);
          progressForm.Show ();
        }
        for (i = startIndex; i < queue.Count; i ++)
        {
          if (showProgress)
          {
            if (progressTime < DateTime.Now)
            {
              progressTime = DateTime.Now.AddMilliseconds(200);
              // The position counts up toward total: for example, total 100, a queue of 40 and i
              // 10 give 70.
              progressForm.SetProgress(total - queue.Count + i);
            }
            // DoEvents keeps the form responsive and lets the user cancel through progressForm.Cancelled.
            // Reentrant UI events can run during this loop.
            Application.DoEvents ();
            if (progressForm.Cancelled) break;
          }
          NodeFactory.Decompile(queue[i] as EntryTable.EntryRecord);
        }
        if (showProgress)
        {
          progressForm.Close ();
          progressForm = null;
          Application.DoEvents ();
        }
      }
    }
    finally
    {
      IsIdle = true;
    }
  }

  private static ArrayList queue = new ArrayList ();
  #endregion
}
