// ImagoMPEG-Muxer and TMPGEnc providers: muxing through the external program and the settings dialogs.
// Their Settings keep static state per process, so each test sets what it relies on through the dialog.
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace Tests
{
	/// <summary>
	/// Drive runs a modal dialog from a test and acts on it by reflection. Get, Click and Settings
	/// support it.
	/// </summary>
	static class Dialogs
	{
		/// <summary>Calls show, which opens a modal dialog, and runs act on that dialog once it is up.</summary>
		public static void Drive(Action show, Action<Form> act)
		{
			// An exception thrown by act cannot escape the timer tick. It is kept, the dialog is
			// closed so that show returns, and the exception is rethrown to the test.
			Exception error = null;
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
				{
					if (!f.Modal)
						continue;
					// The timer stops before act runs, so a dialog still open at the next tick is
					// not driven a second time.
					timer.Stop();
					try { act(f); }
					catch (Exception e) { error = e; f.Close(); }
					return;
				}
			};
			timer.Start();
			// show blocks in the dialog's modal loop, and that loop lets the timer tick.
			show();
			timer.Dispose();
			if (error != null)
				throw error;
		}

		public static T Get<T>(Form f, string name)
		{
			return (T)f.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
		}

		public static void Click(Form f, string button)
		{
			Get<Button>(f, button).PerformClick();
		}

		public static string Settings(string name)
		{
			// Reads the provider's settings file from the application data folder, or returns null
			// if there is none. This lets tests compare the content before and after, including
			// when the file is absent.
			string file = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Cuttermaran"), name);
			return File.Exists(file) ? File.ReadAllText(file) : null;
		}
	}

	[TestFixture]
	public class ImagoMPGMuxerProviderTests
	{
		string dir;

		[SetUp]
		public void MakeFolder()
		{
			// The folder name contains a space, so paths built from it test quoting.
			dir = Path.Combine(Path.GetTempPath(), "imago test " + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
		}

		[TearDown]
		public void RemoveFolder()
		{
			Directory.Delete(dir, true);
		}

		static void Store(string muxer, int type, bool silent)
		{
			// Config opens the dialog. Clicking OK there stores the three values.
			Dialogs.Drive(new ImagoMPGMuxerProvider.Connector().Config, delegate(Form f)
			{
				Dialogs.Get<TextBox>(f, "tbmuxer").Text = muxer;
				Dialogs.Get<ComboBox>(f, "comboType").SelectedIndex = type;
				Dialogs.Get<CheckBox>(f, "checkSilentMode").Checked = silent;
				Dialogs.Click(f, "butOK");
			});
		}

		/// <summary>
		/// Builds a single MuxInfo row, with Unattended set, plus one Audio row per audio file.
		/// MplexTests reuses this.
		/// </summary>
		internal static DataSet MuxInfo(string type, string video, string output, params string[] audio)
		{
			DataSet data = new DataSet();
			DataTable info = data.Tables.Add("MuxInfo");
			info.Columns.Add("VideoType");
			info.Columns.Add("Unattended", typeof(bool));
			info.Columns.Add("VideoFile");
			info.Columns.Add("OutputMPG");
			info.Rows.Add(type, true, video, output);
			data.Tables.Add("Audio").Columns.Add("AudioFile");
			foreach (string a in audio)
				data.Tables["Audio"].Rows.Add(a);
			return data;
		}

		static void Ffmpeg(string args)
		{
			// With -f lavfi, each input is a generator description such as testsrc or sine, not a
			// file.
			Process p = Process.Start(new ProcessStartInfo("ffmpeg", "-loglevel error -y -f lavfi " + args) { UseShellExecute = false });
			p.WaitForExit();
			Assert.AreEqual(0, p.ExitCode, args);
		}

		[Test]
		public void MuxWritesProgramStreamThroughTheMuxer()
		{
			string video = Path.Combine(dir, "clip.m2v"), audio = Path.Combine(dir, "clip.ac3");
			Ffmpeg("-i testsrc=size=720x576:rate=25 -t 1 -c:v mpeg2video -f mpeg2video \"" + video + "\"");
			Ffmpeg("-i sine=sample_rate=48000 -t 1 -ac 2 -c:a ac3 -f ac3 \"" + audio + "\"");
			// The real muxer program sits next to the provider assembly. Type index 1 is used in
			// silent mode.
			string muxer = Path.Combine(Path.GetDirectoryName(typeof(ImagoMPGMuxerProvider.Connector).Assembly.Location), "ImagoMPEG-Muxer.exe");
			Store(muxer, 1, true);

			string output = Path.Combine(dir, "muxed.vob");
			Assert.AreEqual(0, new ImagoMPGMuxerProvider.Connector().Mux(MuxInfo("Mpeg2", video, output, audio)));
			// The muxer names its output after the video, as clip.vob, and the connector must move
			// it to the requested path.
			Assert.IsFalse(File.Exists(Path.Combine(dir, "clip.vob")), "the muxer's own output is renamed");
			byte[] head = new byte[4];
			using (FileStream s = File.OpenRead(output))
				s.Read(head, 0, 4);
			// An MPEG program stream starts with the pack start code 00 00 01 BA.
			Assert.AreEqual(new byte[] { 0, 0, 1, 0xBA }, head, "pack start code");
		}

		[Test]
		public void OkStoresSettingsAndNewDialogShowsThem()
		{
			string muxer = Path.Combine(dir, "muxer.exe");
			Store(muxer, 2, true);
			StringAssert.Contains(muxer, Dialogs.Settings("ImagoMPGMuxerProvider.settings.xml"));

			string path = null;
			int type = -1;
			bool silent = false;
			Dialogs.Drive(new ImagoMPGMuxerProvider.Connector().Config, delegate(Form f)
			{
				path = Dialogs.Get<TextBox>(f, "tbmuxer").Text;
				type = Dialogs.Get<ComboBox>(f, "comboType").SelectedIndex;
				silent = Dialogs.Get<CheckBox>(f, "checkSilentMode").Checked;
				Dialogs.Click(f, "butCancel");
			});
			Assert.AreEqual(new object[] { muxer, 2, true }, new object[] { path, type, silent });
		}

		[Test]
		public void ArgumentLineNamesVideoAudioTypeAndFolder()
		{
			string recorder = Path.Combine(dir, "record.sh");
			// The shell script writes each argument it receives to record.sh.args, one per line,
			// so the exact argument list can be compared.
			File.WriteAllText(recorder, "#!/bin/sh\nprintf '%s\\n' \"$@\" > \"$0.args\"\n");
			Process.Start("chmod", "+x \"" + recorder + "\"").WaitForExit();
			string out_dir = Path.Combine(dir, "out");
			string[] types = { "-mpg", "-vob", "-vobs" };
			for (int type = 0; type < 3; type++)
			{
				Store(recorder, type, false);
				// The audio path containing a space must arrive as a single argument.
				Assert.AreEqual(0, new ImagoMPGMuxerProvider.Connector().Mux(MuxInfo("Mpeg2", "/v/clip.m2v", Path.Combine(out_dir, "clip.mpg"), "/a/one.ac3", "/a/two words.mp2")));
				string[] args = File.ReadAllText(recorder + ".args").TrimEnd('\n').Split('\n');
				// Type index 0, 1 or 2 becomes -mpg, -vob or -vobs. The -o option is followed by
				// the output folder, not the output file.
				Assert.AreEqual(new string[] { "/v/clip.m2v", "/a/one.ac3", "/a/two words.mp2", "-o", types[type], out_dir }, args);
			}
		}

		[Test]
		public void FailuresGiveMinusOne()
		{
			// A missing program, a program that exits nonzero, and a DataSet without a MuxInfo
			// table each make Mux return -1.
			Store(Path.Combine(dir, "missing.exe"), 0, true);
			Assert.AreEqual(-1, new ImagoMPGMuxerProvider.Connector().Mux(MuxInfo("Mpeg2", "clip.m2v", Path.Combine(dir, "clip.mpg"))), "missing muxer");
			Store("/bin/false", 0, true);
			Assert.AreEqual(-1, new ImagoMPGMuxerProvider.Connector().Mux(MuxInfo("Mpeg2", "clip.m2v", Path.Combine(dir, "clip.mpg"))), "muxer fails");
			Assert.AreEqual(-1, new ImagoMPGMuxerProvider.Connector().Mux(new DataSet()), "no MuxInfo");
		}
	}

	[TestFixture]
	public class TMPGEncProviderTests
	{
		/// <summary>
		/// Indexes 0 to 2 of shown and values are these text boxes, in this order. Index 3 is the
		/// hide-window check box as "True" or "False".
		/// </summary>
		static readonly string[] Boxes = { "tbTMPGEnc", "tbMPEG1template", "tbMPEG2template" };

		/// <summary>Opens the dialog through the connector, reads it, sets the given values if any and clicks button.</summary>
		static string[] Open(string button, params string[] values)
		{
			string[] shown = new string[4];
			Form owner = new Form();
			TMPGEncProvider.Connector connector = new TMPGEncProvider.Connector();
			connector.SetOwnerWindow(owner);
			Dialogs.Drive(connector.Config, delegate(Form f)
			{
				// SetOwnerWindow must make the given form the owner of the dialog.
				Assert.AreSame(owner, f.Owner);
				for (int i = 0; i < 3; i++)
					shown[i] = Dialogs.Get<TextBox>(f, Boxes[i]).Text;
				shown[3] = Dialogs.Get<CheckBox>(f, "checkHideWindow").Checked.ToString();
				for (int i = 0; i < values.Length; i++)
				{
					if (i < 3)
						Dialogs.Get<TextBox>(f, Boxes[i]).Text = values[i];
					else
						Dialogs.Get<CheckBox>(f, "checkHideWindow").Checked = bool.Parse(values[i]);
				}
				Dialogs.Click(f, button);
			});
			// The owner is disposed only after Drive returns, when the dialog has closed.
			owner.Dispose();
			return shown;
		}

		[Test]
		public void ConfigShowsDefaultsAndOkStoresNewValues()
		{
			string here = Path.GetDirectoryName(typeof(TMPGEncProvider.Connector).Assembly.Location);
			string[] values = { "/opt/enc/TMPGEnc.exe", "/t/one.tpr", "/t/two.tpr", "True" };
			// The first dialog shows an empty program path and the two templates next to the
			// assembly. OK then stores the new values.
			Assert.AreEqual(new string[] { "", Path.Combine(here, "Mpeg1Template.tpr"), Path.Combine(here, "Mpeg2Template.tpr"), "False" },
				Open("butOK", values), "defaults");
			StringAssert.Contains("/t/two.tpr", Dialogs.Settings("TMPGEncProvider.settings.xml"));
			// A new dialog shows the stored values, and Cancel leaves them unchanged.
			Assert.AreEqual(values, Open("butCancel"));
		}

		[Test]
		public void CancelStoresNothing()
		{
			string file = Dialogs.Settings("TMPGEncProvider.settings.xml");
			string[] before = Open("butCancel");
			// Inverting the check box makes every field differ. Cancel must discard all of them,
			// leaving both the next dialog and the file as they were.
			Open("butCancel", "/x/other.exe", "/x/1.tpr", "/x/2.tpr", (before[3] == "False").ToString());
			Assert.AreEqual(before, Open("butCancel"));
			Assert.AreEqual(file, Dialogs.Settings("TMPGEncProvider.settings.xml"));
		}
	}
}
