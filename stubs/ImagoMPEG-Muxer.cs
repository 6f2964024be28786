// Stands in for the external ImagoMPEG-Muxer program that ImagoMPGMuxerProvider starts. It takes
// the same command line, "video" "audio"... -o -mpg|-vob|-vobs "folder", and hands the work on to
// Debian's mplex: DVD format (-f 8) for vob/vobs, generic MPEG-2 (-f 3, peak rate 20 Mbit/s, 500 KB
// video buffer) for mpg, written into the folder as <video name>.<type>; mplex's exit code is its own.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

class ImagoMuxer
{
	static int Main(string[] args)
	{
		List<string> inputs = new List<string>();
		int i = 0;
		while (i < args.Length && args[i] != "-o")
			inputs.Add(args[i++]);
		if (inputs.Count == 0 || args.Length - i != 3)
			return Usage();
		string type = args[i + 1].TrimStart('-');
		if (type != "mpg" && type != "vob" && type != "vobs")
			return Usage();
		// An empty folder (the provider was given a bare output name) means the video's folder.
		string folder = args[i + 2] == "" ? Path.GetDirectoryName(Path.GetFullPath(inputs[0])) : args[i + 2];
		string output = Path.Combine(folder, Path.GetFileNameWithoutExtension(inputs[0]) + "." + type);

		StringBuilder line = new StringBuilder(type == "mpg" ? "-v 0 -f 3 -r 20000 -b 500" : "-v 0 -f 8");
		line.AppendFormat(" -o \"{0}\"", output);
		foreach (string input in inputs)
			line.AppendFormat(" \"{0}\"", input);
		ProcessStartInfo psi = new ProcessStartInfo("mplex", line.ToString());
		psi.UseShellExecute = false;
		using (Process mplex = Process.Start(psi))
		{
			mplex.WaitForExit();
			return mplex.ExitCode;
		}
	}

	static int Usage()
	{
		Console.Error.WriteLine("usage: ImagoMPEG-Muxer.exe \"video\" \"audio\"... -o -mpg|-vob|-vobs \"folder\"");
		return 2;
	}
}
