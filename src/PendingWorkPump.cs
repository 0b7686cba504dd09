using System;
using System.Collections;

using System.Windows.Forms;
using System.Diagnostics.SymbolStore;

class PendingWorkPump
{
	Timer timer;
	ArrayList pending = new ArrayList();

	ProjectModule current = null;
	ArrayList records;
	int position;

	internal PendingWorkPump()
	{
		timer = new Timer();
		timer.Interval = 5;
		timer.Enabled = true;
		timer.Tick += this.OnTick;
	}

	internal void Enqueue( ProjectModule module )
	{
		pending.Add( module );
	}

	void OnTick( object sender, EventArgs e )
	{
		// The timer stays stopped while a tick works, so no further tick starts until this one
		// restarts it.
		timer.Stop();

		if( current == null )
		{
			TakeNext();
		}

		// No background work while the decompile queue runs (its progress loop lets ticks in).
		if( current != null && DecompileQueue.IsIdle )
		{
			DateTime deadline = DateTime.Now.AddMilliseconds( 15 );
			bool more = true;
			do
			{
				Step();
				more = HasMore();
				if( deadline < DateTime.Now )
				{
					more = false;
				}
			}
			while( more );
		}
		
		timer.Start();
	}

	void TakeNext()
	{
		if( pending.Count > 0 )
		{
			// The most recently enqueued module is taken first.
			int last = pending.Count - 1;
			current = pending[last] as ProjectModule;
			pending.RemoveAt( last );
			records = current.methodBodies.Entries.entries;
			position = 0;
		}
	}

	void Step()
	{
		// Position moves before the read, so record 0 is never processed; deferred records are
		// skipped.
		position++;
		if( position == records.Count )
		{
			return;
		}

		EntryTable.EntryRecord entry = records[position] as EntryTable.EntryRecord;
		if( !entry.IsDeferred() )
		{
			NodeFactory.Process( entry );
		}
	}
 
	bool HasMore()
	{
		if( position == records.Count )
		{
			current = null;
			return false;
		}
		return true;
	}
}
