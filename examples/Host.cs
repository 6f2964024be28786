// The host's part of the program: a short command for each task, in place of the main window.
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Zenrario.AVStreams;

/// <summary>
/// Reports progress on standard error, so standard output keeps only the command's results.
/// </summary>
class ConsoleProgress : IProcessInformation
{
	/// <summary>
	/// Starts below every step, so the first reported value prints, even 0.
	/// </summary>
	int lastPercent = -1;
	bool addTotalProgress;

	public decimal PercentageComplete
	{
		set
		{
			// Prints each tenth once, so a long scan gives a short log.
			int p = (int)value / 10 * 10;
			// The value is cut to a whole percent and then down to a multiple of ten, so 37.5 and
			// 39.9 both give 30, and a line prints only when that step differs from the last.
			if (p != lastPercent)
				Console.Error.WriteLine("  {0}%", p);
			lastPercent = p;
		}
	}

	public string ProgressDescription
	{
		// Printed at once in brackets, such as [~SCANNING_VIDEO] when Mpeg12Video starts a scan.
		set { Console.Error.WriteLine("[{0}]", value); }
	}

	public bool AddTotalProgress
	{
		get { return addTotalProgress; }
		set { addTotalProgress = value; }
	}
}

/// <summary>
/// Main picks one method by the first argument, and that method's return value is the exit code: 0
/// on success, 1 when a step fails or a dialog is cancelled, 2 after printing the usage.
/// </summary>
class Host
{
	const string UsageText =
@"usage: host COMMAND ARGS
  audio FILE                                 detect and index an audio file
  cut FILE FIRST LAST OUT [LEFTPAD RIGHTPAD] cut frames FIRST..LAST into OUT
  video FILE                                 index an MPEG-1/2 video elementary stream
  avi OUT WIDTH HEIGHT FPS FRAMES [yv12]     write an uncompressed AVI of generated frames
  settings                                   open the cut, encoding and muxing settings
  recent FILE...                             add files to the recent files menu
  config TOOL                                open a provider's own settings
  mux TOOL OUT VIDEO AUDIO... [--mpeg1] [--attended]
                                             multiplex video and audio with a muxer provider";

	[STAThread]
	static int Main(string[] args)
	{
		if (args.Length == 0)
			return Usage();
		switch (args[0])
		{
			case "audio": return Audio(args);
			case "cut": return Cut(args);
			case "video": return Video(args);
			case "avi": return Avi(args);
			case "settings": return SettingsDialog(args);
			case "recent": return Recent(args);
			case "config": return Config(args);
			case "mux": return Mux(args);
			default: return Usage();
		}
	}

	static int Usage()
	{
		Console.WriteLine(UsageText);
		return 2;
	}

	/// <summary>
	/// Detects the file's audio format, creates the matching stream and indexes it; when Create
	/// gives null, no index is built and the callers exit with 1.
	/// </summary>
	static BasicAudioStream OpenAudio(string file)
	{
		int startPos;
		AudioMode mode = AudioType.GetAudioType(file, out startPos);
		Console.WriteLine("mode: {0}", mode);
		BasicAudioStream stream = AudioType.Create(mode);
		if (stream != null)
			stream.CreateIndex(file, new ConsoleProgress());
		return stream;
	}

	static int Audio(string[] args)
	{
		if (args.Length != 2)
			return Usage();
		BasicAudioStream stream = OpenAudio(args[1]);
		if (stream == null)
			return 1;
		AudioType first = stream.GetSample(0);
		Console.WriteLine("frames: {0}, length: {1:0.###} ms", stream.SamplesCount, stream.Length);
		// For an MPEG frame with Version 3 and Layer 2, which is Layer II, bitrate_index 12
		// selects table 3 - 2 = 1 and gives 256 * 1000 = 256000 bit/s, and sampling_frequency 1
		// gives 48000 Hz.
		Console.WriteLine("first frame: {0}, {1}, {2} bit/s, {3} Hz", first.Description, first.Mode, first.Bitrate, first.Samplerate);
		// Each point's Text is used as a format string, with its Parameter as the argument.
		foreach (StreamInfoPoint point in stream.InterestingPoints)
			Console.WriteLine(point.Text, point.Parameter);
		return 0;
	}

	static int Cut(string[] args)
	{
		if (args.Length != 5 && args.Length != 7)
			return Usage();
		BasicAudioStream stream = OpenAudio(args[1]);
		if (stream == null)
			return 1;
		AudioCutInfo ci = new AudioCutInfo();
		ci.StartFrame = int.Parse(args[2]);
		ci.EndFrame = int.Parse(args[3]);
		if (args.Length == 7)
		{
			ci.LeftPaddingFrames = int.Parse(args[5]);
			ci.RightPaddingFrames = int.Parse(args[6]);
		}
		AVStreamWriter writer = stream.CreateWriter(args[4]);
		writer.PI = new ConsoleProgress();
		// Left padding goes before the cut frames and right padding after them, each only for a
		// count above zero that the stream can pad at that frame and side.
		if (ci.LeftPaddingFrames > 0 && stream.CanWritePaddingPaket(ci.StartFrame, PaddingDirection.Left))
			stream.WritePaddingPakets(writer, ci.StartFrame, ci.LeftPaddingFrames, PaddingDirection.Left);
		stream.Cut(writer, ci.StartFrame, ci.EndFrame);
		if (ci.RightPaddingFrames > 0 && stream.CanWritePaddingPaket(ci.EndFrame, PaddingDirection.Right))
			stream.WritePaddingPakets(writer, ci.EndFrame, ci.RightPaddingFrames, PaddingDirection.Right);
		writer.Close();
		// The size predicted from the cut info is printed beside the size of the closed file so
		// the two can be compared.
		Console.WriteLine("calculated: {0} bytes, written: {1} bytes", stream.CalculateLength(ci), new FileInfo(args[4]).Length);
		return 0;
	}

	static int Video(string[] args)
	{
		if (args.Length != 2)
			return Usage();
		Mpeg12Video video = new Mpeg12Video();
		video.CreateIndex(args[1], new ConsoleProgress());
		Mpeg2ObjectList list = video.Index.IndexList;
		Sequence seq = list.Sequence0;
		// A sequence extension selects the MPEG-2 aspect ratio names, otherwise the MPEG-1 ones,
		// both indexed by aspect_ratio_information.
		string[] ratios = seq.sequence_extension_exist ? Mpeg12VideoConst.Mpeg2RatioInfo : Mpeg12VideoConst.Mpeg1RatioInfo;
		Console.WriteLine("index: {0}", video.IndexFromCache ? "read from the index file" : "scanned");
		Console.WriteLine("pictures: {0}, {1:0.###} fps, {2}x{3}, aspect ratio {4}, {5} kbit/s",
			video.PicturesCount, video.FramesPerSecond, seq.horizontal_size_value, seq.vertical_size_value,
			ratios[seq.aspect_ratio_information], seq.BitrateKbps);
		Console.WriteLine("GOP structure OK: {0}, each GOP has a sequence header: {1}", list.GOPStructureOk, list.EachGopHasSequenceHeader);
		string types = "";
		for (int i = 0; i < Math.Min(15, video.PicturesCount); i++)
			types += video.GetPicture(i).PictureType;
		Console.WriteLine("first pictures: {0}", types);
		Console.WriteLine("next I frame after 0: {0}", video.CalculateNextFramePos(0, FrameType.I));
		// The same Sequence0 object is printed again, so this line shows any change RecalcBitrate
		// makes to it.
		video.RecalcBitrate();
		Console.WriteLine("recalculated bitrate: {0} kbit/s", seq.BitrateKbps);
		return 0;
	}

	static int Avi(string[] args)
	{
		if (args.Length < 6)
			return Usage();
		int w = int.Parse(args[2]), h = int.Parse(args[3]), frames = int.Parse(args[5]);
		// No sixth argument, or any value but yv12, gives RGB frames.
		bool rgb = args.Length < 7 || args[6] != "yv12";
		AviWriter avi = AviWriter.Create(args[1], decimal.Parse(args[4], System.Globalization.CultureInfo.InvariantCulture), w, h, rgb);
		// RGB takes three bytes a pixel; YV12 takes a Y plane and two quarter-size planes, so
		// 320x240 needs 230400 or 115200 bytes.
		byte[] frame = new byte[rgb ? w * h * 3 : w * h * 3 / 2];
		// With width 320, frame 10 gives column 0 the value (0 + 10) % 320 * 255 / 320 = 7, and
		// the ramp wraps back to 0 at column 310.
		for (int n = 0; n < frames; n++)
		{
			// A grey gradient moving left a pixel a frame: BGR bytes, or a Y plane and grey V and U planes.
			for (int i = 0; i < frame.Length; i++)
				frame[i] = (byte)(!rgb && i >= w * h ? 128 : (i / (rgb ? 3 : 1) % w + n) % w * 255 / w);
			avi.AddFrame(frame);
		}
		avi.Close();
		Console.WriteLine("{0}: {1} bytes", args[1], new FileInfo(args[1]).Length);
		return 0;
	}

	static int SettingsDialog(string[] args)
	{
		Configuration.CutParamControl cut = new Configuration.CutParamControl();
		Configuration.EncodingControl enc = new Configuration.EncodingControl();
		Configuration.MuxingControl mux = new Configuration.MuxingControl();
		Form form = new Form();
		form.Text = "Settings";
		TabControl tabs = new TabControl();
		tabs.Dock = DockStyle.Fill;
		string[] titles = { "Cutting", "Encoding", "Muxing" };
		UserControl[] pages = { cut, enc, mux };
		for (int i = 0; i < pages.Length; i++)
		{
			TabPage page = new TabPage(titles[i]);
			page.Controls.Add(pages[i]);
			tabs.TabPages.Add(page);
		}
		Button ok = new Button(), cancel = new Button();
		ok.Text = "OK";
		ok.DialogResult = DialogResult.OK;
		cancel.Text = "Cancel";
		cancel.DialogResult = DialogResult.Cancel;
		FlowLayoutPanel buttons = new FlowLayoutPanel();
		buttons.FlowDirection = FlowDirection.RightToLeft;
		buttons.Dock = DockStyle.Bottom;
		buttons.Height = 34;
		// With right-to-left flow the first control added sits at the right edge, so Cancel is
		// rightmost with OK to its left.
		buttons.Controls.AddRange(new Control[] { cancel, ok });
		// Docking works from the last added control, so the button bar takes the bottom first and
		// the tab control fills only what remains.
		form.Controls.Add(tabs);
		form.Controls.Add(buttons);
		form.AcceptButton = ok;
		form.CancelButton = cancel;
		form.ClientSize = new System.Drawing.Size(400, 296);
		cut.LoadData();
		enc.LoadData();
		mux.LoadData();
		if (form.ShowDialog() != DialogResult.OK)
			return 1;
		// UnLoadData runs on the pages only after OK, and the settings are committed once after
		// all three.
		cut.UnLoadData();
		enc.UnLoadData();
		mux.UnLoadData();
		Configuration.Settings.CurrentSettings.CommitChanges();
		Console.WriteLine(Path.Combine(Configuration.Settings.CurrentSettings.SettingsPath, "Main.Settings.xml"));
		return 0;
	}

	static int Recent(string[] args)
	{
		Configuration.Settings settings = Configuration.Settings.CurrentSettings;
		MenuItem menu = new MenuItem("Recent files");
		Configuration.MRUFileManager mru = new Configuration.MRUFileManager(menu, delegate(string f, bool ask) { return true; });
		mru.Entries = settings.MRUFileEntries;
		// Full paths keep relative arguments usable later; the updated entries go back to the
		// settings and are committed before the menu texts are printed.
		for (int i = 1; i < args.Length; i++)
			mru.AddItem(Path.GetFullPath(args[i]));
		settings.MRUFileEntries = mru.Entries;
		settings.CommitChanges();
		foreach (MenuItem item in menu.MenuItems)
			Console.WriteLine(item.Text);
		return 0;
	}

	static int Config(string[] args)
	{
		if (args.Length != 2)
			return Usage();
		if (Configuration.Settings.CurrentSettings.ExternalTools.Configuration.FindByDisplayName(args[1]) == null)
		{
			Console.Error.WriteLine("no provider named {0}", args[1]);
			return 1;
		}
		using (Form owner = new Form())
		{
			// The provider's dialog centres on its owner, so the owner covers the screen.
			owner.Bounds = Screen.PrimaryScreen.Bounds;
			Configuration.Settings.CurrentSettings.CallExternalToolConfig(args[1], owner);
		}
		return 0;
	}

	static int Mux(string[] args)
	{
		if (args.Length < 5)
			return Usage();
		// The tables and columns are the ones the provider reads; Connector takes VideoType and
		// Unattended from the first MuxInfo row.
		DataSet data = new DataSet();
		DataTable info = data.Tables.Add("MuxInfo"), audio = data.Tables.Add("Audio");
		info.Columns.Add("VideoType");
		info.Columns.Add("Unattended", typeof(bool));
		info.Columns.Add("VideoFile");
		info.Columns.Add("OutputMPG");
		audio.Columns.Add("AudioFile");
		bool unattended = Array.IndexOf(args, "--attended") < 0;
		// VideoFile comes from args[3] and OutputMPG from args[2], as in the usage order TOOL OUT
		// VIDEO. With MuxProfile 3 the provider rejects Mpeg1, so Mux returns -1 and the host
		// exits with 1, while Mpeg2 passes.
		info.Rows.Add(Array.IndexOf(args, "--mpeg1") > 0 ? "Mpeg1" : "Mpeg2", unattended,
			Path.GetFullPath(args[3]), Path.GetFullPath(args[2]));
		// Every later argument not starting with -- becomes one audio row, so flags may stand
		// among the files.
		for (int i = 4; i < args.Length; i++)
			if (!args[i].StartsWith("--"))
				audio.Rows.Add(Path.GetFullPath(args[i]));

		// Loaded as CallExternalToolConfig loads a provider.
		Configuration.data.ExternalToolProviderData.ConfigurationRow row =
			Configuration.Settings.CurrentSettings.ExternalTools.Configuration.FindByDisplayName(args[1]);
		if (row == null)
			return Usage();
		// The assembly named by row.Executive is looked up with the Provider\mux subfolder on the
		// probing path; the class named by row.ClassName is created from it, and its methods are
		// found by name through reflection.
		AppDomain.CurrentDomain.AppendPrivatePath("Provider\\mux");
		object tool = AppDomain.CurrentDomain.Load(row.Executive).CreateInstance(row.ClassName);
		Form owner = new Form();
		owner.Text = "mux";
		int result = -1;
		// Without a window manager (Xvfb) an unattended log window is not minimized and so stays
		// open after its run: the host closes it once its Abort button is disabled.
		System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer();
		closer.Interval = 200;
		closer.Tick += delegate
		{
			// Looks only at each open form's direct children; the first form whose butAbort is
			// disabled is closed, which ends the provider's wait for its log window.
			foreach (Form f in Application.OpenForms)
				if (f.Controls.ContainsKey("butAbort") && !f.Controls["butAbort"].Enabled)
				{
					f.Close();
					break;
				}
		};
		closer.Enabled = unattended;
		// Mux invokes onto the owner, so it runs on a worker while the owner's message loop runs.
		owner.Load += delegate
		{
			// Load runs once the owner's handle exists, which Invoke needs, and SetOwnerWindow
			// must come before Mux because Connector.Mux invokes its dialog onto this owner.
			tool.GetType().GetMethod("SetOwnerWindow").Invoke(tool, new object[] { owner });
			new Thread(delegate()
			{
				result = (int)tool.GetType().GetMethod("Mux").Invoke(tool, new object[] { data });
				owner.Invoke(new MethodInvoker(owner.Close));
			}).Start();
		};
		Application.Run(owner);
		Console.WriteLine("Mux returned {0}", result);
		// Connector returns 0 only when the log window closed with OK; any other value gives exit
		// code 1.
		return result == 0 ? 0 : 1;
	}
}
