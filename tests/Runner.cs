// Runs the NUnit console runner in this process, so that Tests.exe is the entry assembly and
// Configuration.Settings finds bin/Provider beside it.
using System;
using System.IO;
using System.Xml;

namespace Tests
{
	public static class Runner
	{
		public static int Main(string[] args)
		{
			// A unique name keeps concurrent runs from sharing a result file, which is deleted
			// once read.
			string xml = Path.Combine(Path.GetTempPath(), "TestResult-" + Guid.NewGuid().ToString("N") + ".xml");
			string[] runArgs = new string[args.Length + 4];
			runArgs[0] = typeof(Runner).Assembly.Location;
			// Tests run in this process rather than in a separate domain.
			runArgs[1] = "-domain=None";
			runArgs[2] = "-nologo";
			runArgs[3] = "-xml=" + xml;
			args.CopyTo(runArgs, 4);
			int rc = NUnit.ConsoleRunner.Runner.Main(runArgs);

			// failed starts at 1, so a run that writes no result file is reported as failed.
			int passed = 0, failed = 1;
			if (File.Exists(xml))
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(xml);
				File.Delete(xml);
				XmlElement r = doc.DocumentElement;
				failed = Count(r, "errors") + Count(r, "failures") + Count(r, "invalid");
				// With total 10, errors 1, failures 2 and inconclusive 1, passed is 6; failed also
				// adds invalid.
				passed = Count(r, "total") - Count(r, "errors") - Count(r, "failures") - Count(r, "inconclusive");
			}
			Console.WriteLine("{0} passed, {1} failed", passed, failed);
			return rc != 0 || failed > 0 ? 1 : 0;
		}

		static int Count(XmlElement r, string name)
		{
			string s = r.GetAttribute(name);
			// A missing attribute reads as an empty string and counts as 0.
			return s == "" ? 0 : int.Parse(s);
		}
	}
}
