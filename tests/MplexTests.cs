// mplex provider: muxing through Connector.Mux with its log window, and its settings dialog.
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using mplexProvider;

namespace Tests
{
	[TestFixture]
	public class MplexTests
	{
		string dir, video, audio;

		[TestFixtureSetUp]
		public void MakeStreams()
		{
			dir = Path.Combine(Path.GetTempPath(), "mplex-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			video = Make("v.m2v", "testsrc=size=352x288:rate=25 -t 2 -c:v mpeg2video");
			audio = Make("a.ac3", "sine=sample_rate=48000 -t 2 -c:a ac3");
		}

		[TestFixtureTearDown]
		public void Clean()
		{
			Directory.Delete(dir, true);
		}

		string Make(string name, string lavfi)
		{
			string file = Path.Combine(dir, name);
			Run("ffmpeg", "-v error -y -f lavfi -i " + lavfi + " " + file);
			return file;
		}

		static void Run(string program, string args)
		{
			Process p = Process.Start(new ProcessStartInfo(program, args) { UseShellExecute = false });
			p.WaitForExit();
			Assert.AreEqual(0, p.ExitCode, program + " " + args);
		}

		/// <summary>Runs body on a UI thread of its own; onTick runs there every 100 ms.</summary>
		static void OnUiThread(Action<Form> body, Action onTick)
		{
			Thread ui = new Thread(delegate()
			{
				Form owner = new Form();
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
				timer.Interval = 100;
				timer.Tick += delegate { onTick(); };
				owner.Load += delegate { timer.Start(); body(owner); };
				Application.Run(owner);
				timer.Dispose();
			});
			ui.SetApartmentState(ApartmentState.STA);
			ui.Start();
			Assert.IsTrue(ui.Join(60000), "still running after a minute");
		}

		static Form Open<T>()
		{
			foreach (Form f in Application.OpenForms)
				if (f is T)
					return f;
			return null;
		}

		/// <summary>Sets the provider's settings as a user does in Connector.Config's dialog.</summary>
		static void Configure(int profile, bool split, int size, string extra)
		{
			OnUiThread(delegate(Form owner)
			{
				Connector c = new Connector();
				c.SetOwnerWindow(owner);
				c.Config();
				owner.Close();
			}, delegate
			{
				Form f = Open<mplexProvider.Settings>();
				if (f == null)
					return;
				((ComboBox) f.Controls["comboProfile"]).SelectedIndex = profile;
				((CheckBox) f.Controls["checkFileSizeSplit"]).Checked = split;
				((NumericUpDown) f.Controls["numFileSize"]).Value = size;
				f.Controls["tbParameters"].Text = extra;
				((Button) f.Controls["butOK"]).PerformClick();
			});
		}

		/// <summary>
		/// Connector.Mux on a worker while the owner's loop runs. Without a window manager the log
		/// window cannot be minimized, so it is closed here when its run is over (Abort disabled).
		/// Returns Mux's result; log gets the window's text and progress at that point.
		/// </summary>
		int Mux(string type, string videoFile, string output, Func<bool> abortWhen, out string log)
		{
			DataSet data = ImagoMPGMuxerProviderTests.MuxInfo(type, videoFile, output, audio);

			Connector c = new Connector();
			int result = 1;
			string text = null;
			OnUiThread(delegate(Form owner)
			{
				c.SetOwnerWindow(owner);
				new Thread(delegate()
				{
					result = c.Mux(data);
					owner.BeginInvoke(new MethodInvoker(owner.Close));
				}).Start();
			}, delegate
			{
				Form f = Open<OutputWindow>();
				if (f != null && abortWhen != null && abortWhen())
				{
					abortWhen = null;
					c.AbortAction();
				}
				else if (f != null && text == null && !f.Controls["butAbort"].Enabled)
				{
					text = c.GetProgress() + "% " + f.Controls["richTextBox"].Text;
					f.Close();
				}
			});
			log = text;
			return result;
		}

		[Test]
		public void ConfigDialogStoresSettings()
		{
			Configure(3, true, 700, "-r 10080");
			Assert.AreEqual(3, mplexProvider.Settings.MuxProfile);
			Assert.IsTrue(mplexProvider.Settings.FileSizeSplit);
			Assert.AreEqual(700, mplexProvider.Settings.FileSize);
			Assert.AreEqual("-r 10080", mplexProvider.Settings.AdditionalParameters);
			string xml = File.ReadAllText(Path.Combine(Configuration.Settings.CurrentSettings.SettingsPath, "mplexProvider.settings.xml"));
			StringAssert.Contains("<value>700</value>", xml);
		}

		[Test]
		public void MuxesVideoAndAudioIntoProgramStream()
		{
			Configure(8, false, 2000, "");
			string output = Path.Combine(dir, "dvd.mpg"), log;
			Assert.AreEqual(0, Mux("Mpeg2", video, output, null, out log));
			byte[] head = new byte[4];
			using (FileStream s = File.OpenRead(output))
				s.Read(head, 0, 4);
			Assert.AreEqual(new byte[] { 0, 0, 1, 0xBA }, head);
			StringAssert.StartsWith("100% ", log);
			StringAssert.Contains("AC3 Audio stream", log);
		}

		[Test]
		public void Mpeg1WithSvcdProfileIsRefused()
		{
			Configure(4, false, 2000, "");
			string output = Path.Combine(dir, "refused.mpg"), log;
			Assert.AreEqual(-1, Mux("Mpeg1", Make("v.m1v", "testsrc=size=352x288:rate=25 -t 1 -c:v mpeg1video"), output, null, out log));
			Assert.IsNull(log);
			Assert.IsFalse(File.Exists(output));
		}

		/// <summary>
		/// Generic MPEG-2 needs a mux rate for a variable bit-rate video: mplex fails without the
		/// extra "-r", and with it and a 1 MB split size writes numbered parts.
		/// </summary>
		[Test]
		public void SplitSizeAndExtraParametersReachMplex()
		{
			string big = Make("big.m2v", "testsrc=size=720x576:rate=25 -t 2 -g 1 -q:v 1 -c:v mpeg2video"), log;
			Configure(3, false, 1, "");
			Assert.AreEqual(-1, Mux("Mpeg2", video, Path.Combine(dir, "norate.mpg"), null, out log));
			StringAssert.Contains("ERROR: ", log);

			Configure(3, true, 1, "-V -r 10080");
			Assert.AreEqual(0, Mux("Mpeg2", big, Path.Combine(dir, "split.mpg"), null, out log));
			Assert.LessOrEqual(new FileInfo(Path.Combine(dir, "split_01.mpg")).Length, 1100000);
			Assert.IsTrue(File.Exists(Path.Combine(dir, "split_02.mpg")));
		}

		/// <summary>Without the mplex program on the path the muxer throws: the run fails.</summary>
		[Test]
		public void MuxerThatCannotStartFails()
		{
			Configure(8, false, 2000, "");
			string path = Environment.GetEnvironmentVariable("PATH"), log;
			Environment.SetEnvironmentVariable("PATH", dir);
			try
			{
				Assert.AreEqual(-1, Mux("Mpeg2", video, Path.Combine(dir, "nomplex.mpg"), null, out log));
				StringAssert.Contains("ERROR: ", log);
			}
			finally
			{
				Environment.SetEnvironmentVariable("PATH", path);
			}
		}

		/// <summary>A named pipe as video keeps mplex waiting until the abort.</summary>
		[Test]
		public void AbortEndsRun()
		{
			Configure(8, false, 2000, "");
			string fifo = Path.Combine(dir, "fifo.m2v"), log;
			Run("mkfifo", fifo);
			FileStream writer = null;
			Thread open = new Thread(delegate() { writer = new FileStream(fifo, FileMode.Open, FileAccess.Write); });
			open.Start();
			Stopwatch time = Stopwatch.StartNew();
			try
			{
				Assert.AreEqual(-1, Mux("Mpeg2", fifo, Path.Combine(dir, "aborted.mpg"), delegate { return writer != null; }, out log));
				Assert.Less(time.ElapsedMilliseconds, 20000);
			}
			finally
			{
				open.Join(1000);
				if (writer != null)
					writer.Close();
			}
		}
	}
}
