/*
 * Creating an instance creates or overwrites a fixed trace file and adds a listener that writes
 * Debug output into it.
 */
using System.IO;

namespace Core.solmeren.utilities
{
	internal class DebugWriter
	{
		public DebugWriter()
		{
			Stream s = File.Create(@"c:\SOLMERENDebugTrace.txt");
			System.Diagnostics.TextWriterTraceListener myTl = new System.Diagnostics.TextWriterTraceListener(s);
			System.Diagnostics.Debug.Listeners.Add(myTl);
		}


		~DebugWriter()	//destructor
		{
		}

	}
}
