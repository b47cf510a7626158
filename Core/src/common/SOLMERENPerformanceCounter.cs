/*
 * The client's performance counters (category "SOLMEREN"): bytes and events received as server
 * events and as telepointer datagrams. Each feeds the Windows performance counter of the same name
 * when that category is installed; where it is not (as under Mono), counting does nothing and
 * nothing fails.
 */
using System;
using System.Diagnostics;

namespace PerformanceCounters
{
    public class SOLMERENPerformanceCounter
    {
        public const string Category = "SOLMEREN";

        public static readonly SOLMERENPerformanceCounter RecvServerEventsBytesTotal = new SOLMERENPerformanceCounter("RecvServerEventsBytesTotal");
        public static readonly SOLMERENPerformanceCounter RecvServerEventsBytesPerSecond = new SOLMERENPerformanceCounter("RecvServerEventsBytesPerSecond");
        public static readonly SOLMERENPerformanceCounter RecvServerEventsTotal = new SOLMERENPerformanceCounter("RecvServerEventsTotal");
        public static readonly SOLMERENPerformanceCounter RecvServerEventsPerSecond = new SOLMERENPerformanceCounter("RecvServerEventsPerSecond");
        public static readonly SOLMERENPerformanceCounter RecvTelePointerBytesPerSecond = new SOLMERENPerformanceCounter("RecvTelePointerBytesPerSecond");
        public static readonly SOLMERENPerformanceCounter RecvTelePointerBytesTotal = new SOLMERENPerformanceCounter("RecvTelePointerBytesTotal");

        private readonly PerformanceCounter counter;

        private SOLMERENPerformanceCounter(string name)
        {
            try
            {
                if (PerformanceCounterCategory.Exists(Category) && PerformanceCounterCategory.CounterExists(name, Category))
                    counter = new PerformanceCounter(Category, name, false);
            }
            catch (Exception)
            {
                counter = null;
            }
        }

        public void IncrementBy(long amount)
        {
            if (counter != null)
            {
                try { counter.IncrementBy(amount); }
                catch (Exception) { }
            }
        }

        public void Increment()
        {
            IncrementBy(1);
        }
    }
}
