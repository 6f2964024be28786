/*
 * These tests check that Settings values persist across instances: a change is committed with
 * CommitChanges and then read back through a second instance built by Fresh. They also cover the
 * recent-files and recent-paths managers, the settings controls and the helpers for external
 * tools. The controls load from and store into the process-wide Settings.CurrentSettings (cur).
 * Their private combo boxes and check boxes are reached through reflection. The settings files
 * live under the shared SettingsPath, not in the per-test folder, so values written by one test
 * remain for the next. dir only supplies files and folders that really exist.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using NUnit.Framework;
using Configuration;

namespace Tests
{
	[TestFixture]
	public class ConfigurationTests
	{
		string dir;
		/// <summary>
		/// This is the shared instance that the controls and FillCombo work on. Tests change it
		/// directly and do not restore it.
		/// </summary>
		Settings cur = Settings.CurrentSettings;

		[SetUp]
		public void SetUp()
		{
			dir = Path.Combine(Path.GetTempPath(), "conf" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
		}

		[TearDown]
		public void TearDown()
		{
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// A second Settings read from the files, as at the next program start.
		/// </summary>
		static Settings Fresh()
		{
			// Fresh calls the nonpublic constructor, since Activator's third argument permits it.
			// Each call reads the saved files again, so it shows only what a commit wrote.
			return (Settings)Activator.CreateInstance(typeof(Settings), true);
		}

		static string SettingsFile
		{
			// The tests check whether this file exists to see whether a commit wrote anything.
			get { return Path.Combine(Settings.CurrentSettings.SettingsPath, "Main.Settings.xml"); }
		}

		static T Field<T>(object o, string name)
		{
			// Field fetches a private instance field by name. A misspelt name makes GetField
			// return null, so the call throws.
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		string Touch(string name)
		{
			string f = Path.Combine(dir, name);
			// Touch writes an empty file. Recent-file lists keep only paths that exist, so the
			// file only needs to be present.
			File.WriteAllText(f, "");
			return f;
		}

		[Test]
		public void SettingsSurviveRestartUntilRestoreDefaults()
		{
			Settings s = Fresh();
			s.SecCutPreview = 7.5m;
			s.MRUOutputPathsEntries = new ArrayList(new string[] { dir });
			Settings.GUIPresetData p = new Settings.GUIPresetData(new Point(3, 4), new Size(500, 400), new byte[] { 1, 2 }, null);
			p["split"] = 120;
			s.SaveGUIPreset("mine", p);
			s.CommitChanges();

			Settings t = Fresh();
			Assert.AreEqual(7.5m, t.SecCutPreview);
			// The folder comes back with a trailing backslash.
			Assert.AreEqual(new string[] { dir + "\\" }, t.MRUOutputPathsEntries.ToArray());
			Settings.GUIPresetData q = t.LoadGUIPreset("mine");
			Assert.AreEqual(new Rectangle(3, 4, 500, 400), new Rectangle(q.pt, q.sz));
			Assert.AreEqual(new byte[] { 1, 2 }, q.data);
			Assert.AreEqual(120, q["split"]);
			Assert.Contains("mine", t.GetPresets());
			// The built-in "Default" preset is available although it was never saved.
			Assert.AreEqual(new Size(800, 600), t.LoadInternalGUIPreset("Default").sz);
			Assert.IsNull(t.GetFilter(FilterMediaType.Mpeg2Video));
			Assert.IsTrue(File.Exists(Path.Combine(t.SettingsPath, "CustomFilter.config")));

			// RestoreDefaults reports success, and a new instance then sees the default of 5
			// again.
			Assert.IsTrue(t.RestoreDefaults());
			Assert.AreEqual(5m, Fresh().SecCutPreview);
		}

		[Test]
		public void UnchangedValueWritesNothingWhileGetterStoresItsDefault()
		{
			Settings s = Fresh();
			s.Language = "de";
			s.CommitChanges();
			Settings t = Fresh();
			// t already loaded "de", so assigning "de" again is no change. With the file deleted,
			// the commit must leave it absent.
			File.Delete(SettingsFile);
			t.Language = "de";
			t.CommitChanges();
			Assert.IsFalse(File.Exists(SettingsFile));

			// Reading a value that was never stored returns its default of 5 and stores it. The
			// next commit then writes both keys.
			Assert.AreEqual(5, t.AutoChaptersValue);
			t.CommitChanges();
			string xml = File.ReadAllText(SettingsFile);
			StringAssert.Contains("<key>AutoChaptersValue</key>", xml);
			StringAssert.Contains("<value>de</value>", xml);
		}

		[Test]
		public void RecentPathsCollapseToExistingFolders()
		{
			Settings s = Fresh();
			s.MRUMuxPathEntries = new ArrayList(new string[] { dir + "\\gone\\deeper", dir, "nowhere\\at all" });
			// dir and its missing subfolder both reduce to a single dir\ entry. The relative path
			// that does not exist is dropped.
			Assert.AreEqual(new string[] { dir + "\\" }, s.MRUMuxPathEntries.ToArray());
			Assert.AreEqual(dir + "\\", s.MuxOutputFolder);
		}

		[Test]
		public void RecentFilesMenuAndFolders()
		{
			string a = Touch("a.mpv"), opened = null;
			MenuItem menu = new MenuItem("Recent");
			MRUFileManager mru = new MRUFileManager(menu, delegate(string f, bool ask) { opened = f; return true; });
			// With no entries, the menu holds one disabled "(Empty)" placeholder.
			Assert.AreEqual("(Empty)", menu.MenuItems[0].Text);
			Assert.IsFalse(menu.MenuItems[0].Enabled);
			mru.AddItem(a);
			// Clicking a menu item passes its path to the open delegate.
			menu.MenuItems[0].PerformClick();
			Assert.AreEqual(a, opened);

			Settings s = Fresh();
			s.MRUFileEntries = mru.Entries;
			s.CommitChanges();
			MRUFileManager again = new MRUFileManager(new MenuItem(), null);
			// The entries survive a commit and load into a new manager.
			again.Entries = Fresh().MRUFileEntries;
			Assert.AreEqual(new string[] { a }, again.Entries.ToArray());

			MRUPathManager paths = new MRUPathManager();
			paths.AddItem(dir);
			// Adding the same folder twice leaves one combo entry. The combo text gains a trailing
			// backslash.
			paths.AddItem(dir);
			ComboBox combo = new ComboBox();
			paths.FillRecentList(combo);
			Assert.AreEqual(dir + "\\", combo.Text);
			Assert.AreEqual(1, combo.Items.Count);
		}

		[Test]
		public void RecentFilesKeepFourNewestFirstAndDropMissing()
		{
			MenuItem menu = new MenuItem();
			MRUFileManager mru = new MRUFileManager(menu, null);
			string[] f = new string[5];
			for (int i = 0; i < 5; i++)
				mru.AddItem(f[i] = Touch(i + ".mpv"));
			// Five adds keep the four newest, newest first, so f[0] is dropped.
			Assert.AreEqual(new string[] { f[4], f[3], f[2], f[1] }, mru.Entries.ToArray());
			mru.AddItem(f[2]);
			File.Delete(f[3]);
			mru.AddItem(f[3]);
			mru.AddItem(Path.Combine(dir, "never.mpv"));
			// Adding f[2] again moves it to the front. The deleted f[3] and the never-created file
			// are not kept, and f[3] also leaves the list. The menu shows the 3 remaining entries.
			Assert.AreEqual(new string[] { f[2], f[4], f[1] }, mru.Entries.ToArray());
			Assert.AreEqual(3, menu.MenuItems.Count);
		}

		[Test]
		public void PresetOfAnotherGuiVersionIsNotLoaded()
		{
			Settings s = Fresh();
			s.SaveGUIPreset("old", new Settings.GUIPresetData(new Point(5, 5), new Size(300, 200), null, null));
			s.CommitChanges();
			// The saved version tag is rewritten, so "old" now belongs to another GUI version.
			// Loading it then gives the 100x100 fallback size, and GetPresets lists only "new".
			File.WriteAllText(SettingsFile, File.ReadAllText(SettingsFile).Replace("<Version>1.66.2</Version>", "<Version>1.0</Version>"));
			s = Fresh();
			s.SaveGUIPreset("new", new Settings.GUIPresetData(new Point(5, 5), new Size(300, 200), null, null));

			Assert.AreEqual(new Size(100, 100), s.LoadGUIPreset("old").sz);
			Assert.AreEqual(new Size(300, 200), s.LoadGUIPreset("new").sz);
			Assert.AreEqual(new string[] { "new" }, s.GetPresets());
		}

		[Test]
		public void GetFilterRejectsDisabledOrEmptyMedia()
		{
			string link = "<FILTER id='dec' clsid='{0}' /><connect src='dec' dest='out' />";
			// The filter file is written into the real settings path before Fresh reads it.
			// Mpeg2Video has no enabled attribute and is returned. MpegAudio is disabled. AC3Audio
			// has a filter but no connect element. DTSAudio is absent. The last three give null.
			File.WriteAllText(Path.Combine(cur.SettingsPath, "CustomFilter.config"), "<FilterGraphData>" +
				"<Media type='Mpeg2Video'>" + link + "</Media>" +
				"<Media type='MpegAudio' enabled='false'>" + link + "</Media>" +
				"<Media type='AC3Audio' enabled='true'><FILTER id='dec' clsid='{0}' /></Media></FilterGraphData>");
			Settings s = Fresh();
			Assert.AreEqual("Mpeg2Video", s.GetFilter(FilterMediaType.Mpeg2Video).type);
			Assert.IsNull(s.GetFilter(FilterMediaType.MpegAudio));
			Assert.IsNull(s.GetFilter(FilterMediaType.AC3Audio));
			Assert.IsNull(s.GetFilter(FilterMediaType.DTSAudio));
			// The file is removed so that later tests read no custom filters.
			File.Delete(Path.Combine(cur.SettingsPath, "CustomFilter.config"));
		}

		[Test]
		public void SettingsControlsLoadEditAndStore()
		{
			// The first muxer's display name is taken from the external tool configuration.
			string muxer = (string)cur.ExternalTools.Configuration.Select("ToolType='muxer'")[0]["DisplayName"];
			cur.SDEaction = 2;
			cur.UsedMuxer = "none";
			cur.MRUMuxPathEntries = new ArrayList(new string[] { dir });
			CutParamControl cut = new CutParamControl();
			EncodingControl enc = new EncodingControl();
			MuxingControl mux = new MuxingControl();
			using (Form form = new Form())
			{
				form.Controls.AddRange(new Control[] { cut, enc, mux });
				// LoadData fills each control from cur, and UnLoadData writes it back into cur.
				// Only CommitChanges writes the file that Fresh reads.
				cut.LoadData();
				enc.LoadData();
				mux.LoadData();
				Assert.AreEqual(2, Field<ComboBox>(cut, "comboSDE").SelectedIndex);
				Assert.AreEqual(dir + "\\", Field<ComboBox>(mux, "comboMuxPath").Text);

				Field<ComboBox>(cut, "comboSDE").SelectedIndex = 1;
				Field<CheckBox>(mux, "checkUseMuxing").Checked = true;
				Field<ComboBox>(mux, "comboMuxer").SelectedItem = muxer;
				// With muxing checked and a muxer chosen, the configure button is enabled.
				Assert.IsTrue(Field<Button>(mux, "butConfigureMuxer").Enabled);
				cut.UnLoadData();
				enc.UnLoadData();
				mux.UnLoadData();
				cur.CommitChanges();
			}
			Settings s = Fresh();
			Assert.AreEqual(1, s.SDEaction);
			Assert.AreEqual(muxer, s.UsedMuxer);
			// Checking the muxing box is stored as MuxingMode, together with the chosen muxer.
			Assert.IsTrue(s.MuxingMode);
		}

		[Test]
		public void CutControlStoresAspectRatioCode()
		{
			CutParamControl cut = new CutParamControl();
			cut.LoadData();
			ComboBox ratio = Field<ComboBox>(cut, "comboNewRatio");
			int[] stored = new int[4];
			for (int i = 0; i < 4; i++)
			{
				ratio.SelectedIndex = i;
				cut.UnLoadData();
				stored[i] = cur.NewAspectRation;
			}
			// Ratio index 0 stores -1, and indexes 1 to 3 store codes 2 to 4.
			Assert.AreEqual(new int[] { -1, 2, 3, 4 }, stored);
			cur.NewAspectRation = 3;
			CutParamControl again = new CutParamControl();
			again.LoadData();
			again.UnLoadData();
			// Loading code 3 selects its entry, and storing it gives 3 back.
			Assert.AreEqual(3, cur.NewAspectRation, "kept by a load and store");
			// With the ratio disabled, -1 is stored whatever entry is selected.
			cut.NewAspectRatioEnabled = false;
			cut.UnLoadData();
			Assert.AreEqual(-1, cur.NewAspectRation);
		}

		[Test]
		public void EncodingControlStoresBitrateAndColourOfTheStoredEncoder()
		{
			cur.UsedEncoder = (string)cur.ExternalTools.Configuration.Select("ToolType='encoder'")[0]["DisplayName"];
			cur.Encode_Bitrate = 99999;
			cur.TempAVIColorEncoding = ConversionType.YV12;
			EncodingControl enc = new EncodingControl();
			enc.LoadData();
			ComboBox bitrate = Field<ComboBox>(enc, "comboBitrate"), colour = Field<ComboBox>(enc, "comboColorSpace");
			// The stored bitrate 99999 leads to index 19. Below, index 3 stores 2000 and index 0
			// stores 0.
			Assert.AreEqual(19, bitrate.SelectedIndex);
			Assert.AreEqual("YV12", colour.Text);

			bitrate.SelectedIndex = 3;
			colour.SelectedIndex = 1;
			enc.UnLoadData();
			Assert.AreEqual(2000, cur.Encode_Bitrate);
			Assert.AreEqual(ConversionType.RGB24, cur.TempAVIColorEncoding);
			bitrate.SelectedIndex = 0;
			enc.UnLoadData();
			Assert.AreEqual(0, cur.Encode_Bitrate);

			// Choosing the encoder again reads its colour list: spaces around entries, or no known entry.
			Configuration.data.ExternalToolProviderData.ConfigurationRow row = cur.ExternalTools.Configuration.FindByDisplayName(cur.UsedEncoder);
			ComboBox encoder = Field<ComboBox>(enc, "comboEncoder");
			// The original value is restored in finally because the configuration row is shared by
			// the whole process.
			object colours = row["SupportedEncodingColors"];
			try
			{
				foreach (string list in new string[] { "YV12, RGB24", "I420" })
				{
					row.SupportedEncodingColors = list;
					// Clearing the selection first makes the next assignment a real change of the
					// encoder.
					encoder.SelectedIndex = -1;
					encoder.SelectedItem = cur.UsedEncoder;
					// "YV12, RGB24" yields two entries despite the space after the comma. "I420"
					// yields none.
					Assert.AreEqual(list == "I420" ? 0 : 2, colour.Items.Count, list);
				}
				Assert.AreEqual(-1, colour.SelectedIndex);
			}
			finally
			{
				row["SupportedEncodingColors"] = colours;
			}
		}

		[Test]
		public void FillComboListsTheInstalledProviders()
		{
			// The expected names are the DisplayName of every configuration marked IsActive in the
			// provider XML files next to the entry assembly.
			string bin = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
			foreach (string kind in new string[] { "encoder", "muxer" })
			{
				ArrayList names = new ArrayList();
				string folder = Path.Combine(bin, kind == "encoder" ? "Provider/encode" : "Provider/mux");
				foreach (string file in Directory.GetFiles(folder, "*.configuration.xml"))
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(file);
					foreach (XmlNode n in doc.SelectNodes("//Configuration[IsActive='true']/DisplayName"))
						names.Add(n.InnerText);
				}
				Assert.IsNotEmpty(names, folder);
				ComboBox combo = new ComboBox();
				Button config = new Button();
				CheckBox use = new CheckBox();
				use.Checked = true;
				// The kind is passed in quotes, as a string literal in a filter expression. An
				// installed name is selected, the configure button is enabled and the use box
				// stays checked.
				cur.FillCombo(combo, "'" + kind + "'", config, use, (string)names[0]);
				CollectionAssert.AreEquivalent(names, combo.Items);
				Assert.AreEqual(names[0], combo.SelectedItem);
				Assert.IsTrue(config.Enabled && use.Checked);

				combo.Items.Clear();
				// A name that is not listed leaves nothing selected, disables the button and
				// clears the check box.
				cur.FillCombo(combo, "'" + kind + "'", config, use, "not installed");
				Assert.AreEqual(-1, combo.SelectedIndex);
				Assert.IsFalse(config.Enabled || use.Checked);
			}
		}

		[Test]
		public void ProviderSettingsDialogOpens()
		{
			ArrayList seen = new ArrayList();
			// CallExternalToolConfig blocks while its dialog is open. This Windows Forms timer
			// still ticks on this thread during the modal loop, so it can record each modal dialog
			// and cancel it.
			Timer timer = new Timer();
			timer.Interval = 300;
			timer.Tick += delegate
			{
				// OpenForms is copied because closing a form during the loop would change the
				// collection being enumerated.
				foreach (Form f in new ArrayList(Application.OpenForms))
					if (f.Modal)
					{
						seen.Add(f.GetType().FullName);
						f.DialogResult = DialogResult.Cancel;
					}
			};
			using (Form owner = new Form())
			{
				timer.Start();
				cur.CallExternalToolConfig("TMPGEnc", owner);
				timer.Stop();
			}
			// Exactly one modal dialog opened, and its type comes from the provider's namespace.
			Assert.AreEqual(1, seen.Count);
			StringAssert.StartsWith("TMPGEncProvider.", (string)seen[0]);
		}
	}
}
