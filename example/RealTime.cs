// --realtime: frames follow the wall clock, and run on while no command is typed, so that two runs can talk through
// the relay (each must keep reading its messages) and the game's waits take their real time.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

namespace Example
{
	public static class RealTime
	{
		public static bool On;
		static Stopwatch clock;
		static long frames;
		static BlockingCollection<string> lines;

		/// Sleeps until the next frame is due (frames behind time run at once).
		public static void Pace()
		{
			if (!On) return;
			if (clock == null) clock = Stopwatch.StartNew();
			double due = ++frames * Program.FrameTime * 1000.0 - clock.Elapsed.TotalMilliseconds;
			if (due > 0) Thread.Sleep((int)due);
		}

		/// The next typed line; in real time, frames run while none has come. Null at the end of input.
		public static string ReadLine()
		{
			if (!On) return Console.ReadLine();
			if (lines == null)
			{
				lines = new BlockingCollection<string>();
				new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();
			}
			string line;
			while (!lines.IsCompleted)
			{
				if (lines.TryTake(out line)) return line;
				Program.Step();
			}
			return null;
		}
	}
}
