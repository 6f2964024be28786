// Stands in for the native multiplexer glue that Mplex calls (the mplex library built into
// Muxer.dll): runs Debian's mplex program (mjpegtools) with the same options and hands its
// INFO/WARN/ERROR lines and the progress of its output on as Mplex messages.
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace Muxer
{
	/// <summary>The native multiplexer object: a handle into Module's table of jobs.</summary>
	internal struct Multiplexor
	{
		public int Handle;
	}

	internal static unsafe class Module
	{
		class Job
		{
			public Process Process = new Process();
			public ArrayList Inputs = new ArrayList();
			public string Output = "";
			public int CpuLoad = 100;
			public bool Aborted;
		}

		static Hashtable jobs = new Hashtable();
		static int lastHandle;
		static Regex logLine = new Regex(@"^\s*(\*\*|\+\+|--)?\s*(?<type>INFO|WARN|ERROR|DEBUG):\s*(\[mplex\]\s*)?(?<text>.*)$");

		/// <summary>Creates a multiplexer for option letters and their values (see Mplex.Execute).</summary>
		public static Multiplexor* Multiplexor_New(string s_Options, string[] as_Values)
		{
			Job job = new Job();
			StringBuilder args = new StringBuilder();
			StringBuilder inputs = new StringBuilder();
			for (int i = 0; i < s_Options.Length; i++)
			{
				string value = as_Values[i].Replace('\\', Path.DirectorySeparatorChar);
				string quoted = "\"" + value.Replace("\"", "\\\"") + "\"";
				if (s_Options[i] == 'i')
				{
					job.Inputs.Add(value);
					inputs.Append(' ').Append(quoted);
					continue;
				}
				if (s_Options[i] == 'o')
					job.Output = value;
				args.Append(" -").Append(s_Options[i]);
				if (value != "")
					args.Append(' ').Append(quoted);
			}
			job.Process.StartInfo = new ProcessStartInfo("mplex", (args.ToString() + inputs).Trim());
			job.Process.StartInfo.UseShellExecute = false;
			job.Process.StartInfo.RedirectStandardOutput = true;
			job.Process.StartInfo.RedirectStandardError = true;

			Multiplexor* mux = (Multiplexor*) Marshal.AllocHGlobal(sizeof(Multiplexor));
			lock (jobs)
			{
				mux->Handle = ++lastHandle;
				jobs[mux->Handle] = job;
			}
			return mux;
		}

		public static void Multiplexor_Delete(Multiplexor* mux)
		{
			lock (jobs)
				jobs.Remove(mux->Handle);
			Marshal.FreeHGlobal((IntPtr) mux);
		}

		static Job Find(Multiplexor* mux)
		{
			lock (jobs)
				return (Job) jobs[mux->Handle];
		}

		/// <summary>Runs mplex to its end; every message goes to print on the calling thread.</summary>
		public static void Multiplexor_Multiplex(Multiplexor* mux, Mplex.delPrintMessage print)
		{
			Job job = Find(mux);
			Process p = job.Process;
			Queue lines = Queue.Synchronized(new Queue());
			p.OutputDataReceived += delegate(object s, DataReceivedEventArgs e) { if (e.Data != null) lines.Enqueue(e.Data); };
			p.ErrorDataReceived += delegate(object s, DataReceivedEventArgs e) { if (e.Data != null) lines.Enqueue(e.Data); };
			lock (job)
			{
				if (job.Aborted)
					return;
				p.Start();
			}
			SetPriority(job);
			p.BeginOutputReadLine();
			p.BeginErrorReadLine();

			bool error = false;
			int progress = -1;
			for (bool done = false; !done; )
			{
				// WaitForExit() without a timeout also waits for the last lines of both pipes.
				done = p.WaitForExit(200) && p.WaitForExit(-1);
				while (lines.Count > 0)
					error |= Print(print, (string) lines.Dequeue());
				int percent = done && p.ExitCode == 0 ? 100 : Percent(job);
				if (percent != progress)
					Send(print, Mplex.ePrintType.Progress, percent.ToString());
				progress = percent;
			}
			if (p.ExitCode != 0 && !error && !job.Aborted)
				Send(print, Mplex.ePrintType.Error, "mplex ended with exit code " + p.ExitCode);
			p.Close();
		}

		public static void Multiplexor_AbortMuxing(Multiplexor* mux)
		{
			Job job = Find(mux);
			if (job == null)
				return;
			lock (job)
			{
				job.Aborted = true;
				try
				{
					job.Process.Kill();
				}
				catch (Exception)
				{
					// not started yet or already ended
				}
			}
		}

		public static void Multiplexor_SetCpuLoad(Multiplexor* mux, int s32_Percent)
		{
			Job job = Find(mux);
			if (job == null)
				return;
			job.CpuLoad = s32_Percent;
			SetPriority(job);
		}

		static void SetPriority(Job job)
		{
			try
			{
				job.Process.PriorityClass = job.CpuLoad >= 90 ? ProcessPriorityClass.Normal
					: job.CpuLoad >= 50 ? ProcessPriorityClass.BelowNormal : ProcessPriorityClass.Idle;
			}
			catch (Exception)
			{
				// not running, or raising the priority again is refused to this user
			}
		}

		/// <summary>Output size against the inputs' size, 0-100.</summary>
		static int Percent(Job job)
		{
			long input = 0, output = 0;
			foreach (string file in job.Inputs)
				input += Size(file);
			Match m = Regex.Match(job.Output, @"%0?(\d*)d");
			if (!m.Success)
				output = Size(job.Output);
			// A %d pattern numbers the split parts from 1.
			for (int n = 1; m.Success; n++)
			{
				string part = job.Output.Replace(m.Value, n.ToString("D" + (m.Groups[1].Value == "" ? "1" : m.Groups[1].Value)));
				if (!File.Exists(part))
					break;
				output += Size(part);
			}
			return input == 0 ? 0 : (int) Math.Min(100, output * 100 / input);
		}

		static long Size(string file)
		{
			FileInfo info = new FileInfo(file);
			return info.Exists ? info.Length : 0;
		}

		/// <summary>Hands one line of mplex on; true for an error.</summary>
		static bool Print(Mplex.delPrintMessage print, string line)
		{
			if (line.Trim() == "")
				return false;
			Match m = logLine.Match(line);
			Mplex.ePrintType type = Mplex.ePrintType.Info;
			if (m.Success)
			{
				switch (m.Groups["type"].Value)
				{
					case "WARN": type = Mplex.ePrintType.Warn; break;
					case "ERROR": type = Mplex.ePrintType.Error; break;
					case "DEBUG": type = Mplex.ePrintType.Debug; break;
				}
				line = m.Groups["text"].Value;
			}
			Send(print, type, line);
			return type == Mplex.ePrintType.Error;
		}

		static void Send(Mplex.delPrintMessage print, Mplex.ePrintType type, string text)
		{
			if (print != null)
				print(type, text);
		}
	}
}
