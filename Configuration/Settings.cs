/*
 * Keeps the application's persistent settings in a single process-wide instance, CurrentSettings,
 * built once from a typed dataset read from an XML file in a per-user application-data folder.
 * Most properties are text key/value pairs. Getters go through GetValueRow, which inserts a
 * default row when the key is absent, and setters go through SetValueRow. Nothing reaches disk
 * until CommitChanges writes the dataset, and it writes only when the dataset has changes. The
 * constructor also loads a filter-graph description, falling back to an embedded default, and
 * merges the external encoder and muxer descriptions found beside the executable, which FillCombo
 * and CallExternalToolConfig later use. Window layout presets are stored as rows stamped with
 * guiVersion and are handed back only when that stamp matches.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using StringResources;

namespace Configuration
{
    public class Settings
    {
        /// <summary>
        /// GUI version used/expected by these settings
        /// </summary>
        private const string guiVersion = "1.66.2";

        #region private vars
        /// <summary>
        /// Full path of the settings XML, fixed by the constructor and used by CommitChanges as the
        /// write target.
        /// </summary>
        private string settingsXml;
        /// <summary>
        /// Typed dataset holding key/value rows, recent-item lists and GUI presets. The
        /// AcceptChanges call after loading makes HasChanges report only edits made afterwards.
        /// </summary>
        private data.SettingsData data;
        /// <summary>
        /// Merged descriptions of all provider configuration files, already reduced to active
        /// encoder and muxer rows by the constructor.
        /// </summary>
        private data.ExternalToolProviderData extTools;
        /// <summary>
        /// Filter-graph description read from CustomFilter.config or from the embedded default;
        /// GetFilter reads from it.
        /// </summary>
        private data.FilterGraphData customFilter;
        #endregion

        #region private data functions
        /// <summary>
        /// Looks up a key and, when it is missing, adds a row holding the default text and returns
        /// that row. A plain read can therefore change the dataset, and the next CommitChanges
        /// writes the default out. Example: the first read of SecCutPreview adds the key
        /// SecCutPreview with value 5.
        /// </summary>
        private data.SettingsData.ConfigurationValueRow GetValueRow(string name, string defaultValue)
        {
            data.SettingsData.ConfigurationValueRow row = data.ConfigurationValue.FindBykey(name);
            if (row == null)
            {
                row = data.ConfigurationValue.NewConfigurationValueRow();
                row.key = name;
                row.value = defaultValue;
                data.ConfigurationValue.AddConfigurationValueRow(row);
            }
            return row;
        }
        /// <summary>
        /// Adds the key when it is absent. Otherwise the value is assigned only when the text
        /// differs, so writing an equal value leaves the row untouched.
        /// </summary>
        private void SetValueRow(string name, string Value)
        {
            data.SettingsData.ConfigurationValueRow row = data.ConfigurationValue.FindBykey(name);
            if (row == null)
                data.ConfigurationValue.AddConfigurationValueRow(name, Value);
            else
                if (row.value != Value)
                row.value = Value;
        }
        #endregion
        /// <summary>
        /// Private, so the only instance is the one created by the static currentSettings
        /// initializer. It loads settings, then the custom filter graph, then the provider
        /// descriptions, in that order.
        /// </summary>
        private Settings()
        {
            data = new data.SettingsData();
            settingsXml = Path.Combine(SettingsPath, "Main.Settings.xml");
            if (File.Exists(settingsXml))
                try
                {
                    data.ReadXml(settingsXml);
                    // Marks the loaded rows unchanged, so loading alone never makes CommitChanges
                    // rewrite the file.
                    data.AcceptChanges();
                }
                catch
                {
                    // Any read failure, such as malformed XML, discards partly loaded data and
                    // starts from an empty dataset. Defaults then return one by one through
                    // GetValueRow.
                    data = new data.SettingsData();
                }

            customFilter = new data.FilterGraphData();
            string cfg = Path.Combine(SettingsPath, "CustomFilter.config");
            // Stays true when the file is missing or cannot be read. Either case falls through to
            // the embedded default below.
            bool noLoad = true;
            if (File.Exists(cfg))
            {
                try
                {
                    customFilter.ReadXml(cfg);
                    noLoad = false;
                }
                catch
                {
                    customFilter = new data.FilterGraphData();
                }
            }
            if (noLoad)
            {
                string resourceName = "Configuration.data.FilterGraphDefault.xml";
                using (Stream src = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
                {
                    // The embedded resource is the fallback description. Only its name is tied to
                    // this code, so renaming the resource breaks this load.
                    customFilter.ReadXml(src);
                }
                // Writes the embedded default to CustomFilter.config, replacing an unreadable file
                // there, so later runs load it from disk.
                customFilter.WriteXml(cfg);
            }

            extTools = new data.ExternalToolProviderData();
            string configPath = Path.Combine(LocalPath, "Provider\\encode");
            if (Directory.Exists(configPath))
            {
                // Each matching file is read into the same dataset, so the descriptions from all
                // provider files accumulate in one Configuration table.
                string[] list = Directory.GetFiles(configPath, "*.configuration.xml");
                foreach (string filename in list)
                {
                    extTools.ReadXml(filename);
                }
            }
            configPath = Path.Combine(LocalPath, "Provider\\mux");
            if (Directory.Exists(configPath))
            {
                string[] list = Directory.GetFiles(configPath, "*.configuration.xml");
                foreach (string filename in list)
                {
                    extTools.ReadXml(filename);
                }
            }
            // Select() returns a snapshot array, so deleting rows inside the loop does not disturb
            // the enumeration. Because && binds tighter than ||, a row is dropped when it is
            // inactive, or when its ToolType is neither encoder nor muxer.
            foreach (data.ExternalToolProviderData.ConfigurationRow ContentRow in extTools.Configuration.Select())
            {
                if (!ContentRow.IsActive || ContentRow.ToolType != "encoder" && ContentRow.ToolType != "muxer")
                {
                    ContentRow.Delete();
                }
            }
        }// Settings


        /// <summary>
        /// Deletes all data
        /// </summary>
        /// <returns></returns>
        public bool RestoreDefaults()
        {
            try
            {
                // Removes the whole settings folder recursively. The in-memory data is untouched,
                // so values stay as they are until the process restarts unless CommitChanges
                // writes them back. Any exception, such as a locked file, yields false.
                Directory.Delete(SettingsPath, true);
                return true;
            }
            catch
            {
                return false;
            }
        }



        private string LocalPath
        {
            get
            {
                // Directory of the entry executable. The provider subfolders and their executables
                // are resolved beneath it.
                return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            }
        }
        /// <summary>
        /// Current (local) settings file
        /// </summary>
        public string SettingsPath
        {
            get
            {
                // Each access creates the folder under the user's application-data directory if it
                // is missing. Callers therefore get an existing directory even after
                // RestoreDefaults.
                string spath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Cuttermaran");
                if (!System.IO.Directory.Exists(spath))
                    Directory.CreateDirectory(spath);
                return spath;
            }
        }

        #region coversions to data vars
        public data.ExternalToolProviderData ExternalTools
        {
            get
            {
                return extTools;
            }
        }

        public decimal SecCutOutSearch
        {
            get
            {
                // Values are stored as the text from ToString and read back with Parse, both under
                // the current culture. A missing key reads as 45. Stored text that Parse cannot
                // read makes the getter throw FormatException.
                return
                    decimal.Parse(GetValueRow("SecCutOutSearch", "45").value);
            }
            set
            {
                SetValueRow("SecCutOutSearch", value.ToString());
            }
        }
        public decimal SecCutPreview
        {
            get
            {
                return
                    decimal.Parse(GetValueRow("SecCutPreview", "5").value);
            }
            set
            {
                SetValueRow("SecCutPreview", value.ToString());
            }
        }
        public int SecQuickJumpStep
        {
            get
            {
                return
                    int.Parse(GetValueRow("SecQuickJumpStep", "5").value);
            }
            set
            {
                SetValueRow("SecQuickJumpStep", value.ToString());
            }
        }
        public bool ShowCutInPicture
        {
            get
            {
                // Booleans are stored as the text from bool.ToString, and bool.Parse reads that
                // text back without regard to case.
                return
                    bool.Parse(GetValueRow("ShowCutInPicture", false.ToString()).value);
            }
            set
            {
                SetValueRow("ShowCutInPicture", value.ToString());
            }
        }
        public int SkipFramesPlay
        {
            get
            {
                return
                    int.Parse(GetValueRow("SkipFramesPlay", "0").value);
            }
            set
            {
                SetValueRow("SkipFramesPlay", value.ToString());
            }
        }
        public int SliderPlacement
        {
            get
            {
                // Stored under the key VideoScroller.LargeChange rather than the property name.
                // Changing the key would orphan values that are already saved.
                return
                    int.Parse(GetValueRow("VideoScroller.LargeChange", "25").value);
            }
            set
            {
                SetValueRow("VideoScroller.LargeChange", value.ToString());
            }
        }
        public int CustomPlacementStep
        {
            get
            {
                return
                    int.Parse(GetValueRow("CustomPlacementStep", "100").value);
            }
            set
            {
                SetValueRow("CustomPlacementStep", value.ToString());
            }
        }
        public bool EncodeMode
        {
            get
            {
                return
                    bool.Parse(GetValueRow("EncodeMode", false.ToString()).value);
            }
            set
            {
                SetValueRow("EncodeMode", value.ToString());
            }
        }
        public int Encode_Bitrate
        {
            get
            {
                return
                    int.Parse(GetValueRow("Encode_Bitrate", "0").value);
            }
            set
            {
                SetValueRow("Encode_Bitrate", value.ToString());
            }
        }
        public bool UseNTSCDropFrame
        {
            get
            {
                return
                    bool.Parse(GetValueRow("UseNTSCDropFrame", true.ToString()).value);
            }
            set
            {
                SetValueRow("UseNTSCDropFrame", value.ToString());
            }
        }

        public string OpenDialogs_InitialDirectory
        {
            get
            {
                // An empty default means no initial directory has been recorded yet.
                return GetValueRow("openDialogs.InitialDirectory", "").value;
            }
            set
            {
                SetValueRow("openDialogs.InitialDirectory", value);
            }
        }

        public string ProjectDialog_InitialDirectory
        {
            get
            {
                return GetValueRow("ProjectDialog.InitialDirectory", "").value;
            }
            set
            {
                SetValueRow("ProjectDialog.InitialDirectory", value);
            }
        }

        public string SaveFrameDialog_InitialDirectory
        {
            get
            {
                return GetValueRow("saveFrameDialog.InitialDirectory", "").value;
            }
            set
            {
                SetValueRow("saveFrameDialog.InitialDirectory", value);
            }
        }

        public string Language
        {
            get
            {
                return GetValueRow("Language", "en").value;
            }
            set
            {
                SetValueRow("Language", value);
            }
        }

        public bool MuxingMode
        {
            get
            {
                return
                    bool.Parse(GetValueRow("MuxingMode", false.ToString()).value);
            }
            set
            {
                SetValueRow("MuxingMode", value.ToString());
            }
        }

        public string UsedEncoder
        {
            get
            {
                return GetValueRow("UsedEncoder", "").value;
            }
            set
            {
                SetValueRow("UsedEncoder", value);
            }
        }

        public string UsedMuxer
        {
            get
            {
                return GetValueRow("UsedMuxer", "mplex").value;
            }
            set
            {
                SetValueRow("UsedMuxer", value);
            }
        }

        public data.ExternalToolProviderData.ConfigurationRow UsedEncoderInfo
        {
            get
            {
                // Resolves the stored display name in the merged tool table. The result is null
                // when no row matches, for example with the empty default or when the constructor
                // removed that provider as inactive.
                return extTools.Configuration.FindByDisplayName(UsedEncoder);
            }
        }

        public data.ExternalToolProviderData.ConfigurationRow UsedMuxerInfo
        {
            get
            {
                return extTools.Configuration.FindByDisplayName(UsedMuxer);
            }
        }

        public string MuxOutputFolder
        {
            get
            {
                // The mux folder is the first entry of the filtered MRU list, or an empty string
                // when no stored path survives filtering.
                ArrayList a = MRUMuxPathEntries;
                if (a.Count == 0)
                    return string.Empty;
                return (string)a[0];
            }
        }

        public bool MuxPause
        {
            get
            {
                return
                    bool.Parse(GetValueRow("MuxPause", true.ToString()).value);
            }
            set
            {
                SetValueRow("MuxPause", value.ToString());
            }
        }

        public bool UseUpdateDetection
        {
            get
            {
                return
                    bool.Parse(GetValueRow("UseUpdateDetection", false.ToString()).value);
            }
            set
            {
                SetValueRow("UseUpdateDetection", value.ToString());
            }
        }

        public DateTime LastUpdateLookup
        {
            get
            {
                return
                    DateTime.Parse(
                        GetValueRow("LastUpdateLookup", new DateTime().ToString()).value
                        );
            }
            set
            {
                SetValueRow("LastUpdateLookup", value.ToString());
            }
        }

        public bool CreateInfoFile
        {
            get
            {
                return
                    bool.Parse(GetValueRow("CreateInfoFile", true.ToString()).value);
            }
            set
            {
                SetValueRow("CreateInfoFile", value.ToString());
            }
        }

        public int FirstSequence
        {
            get
            {
                return
                    int.Parse(
                        GetValueRow("FirstSequence", 1.ToString()).value
                    );
            }
            set
            {
                SetValueRow("FirstSequence", value.ToString());
            }
        }

        public bool CreateDVDCompliantStream
        {
            get
            {
                return
                    bool.Parse(
                        GetValueRow("CreateDVDCompliantStream", false.ToString()).value
                        );
            }
            set
            {
                SetValueRow("CreateDVDCompliantStream", value.ToString());
            }
        }

        public bool OnMuxDeleteES
        {
            get
            {
                return
                    bool.Parse(
                        GetValueRow("OnMuxDeleteES", false.ToString()).value
                        );
            }
            set
            {
                SetValueRow("OnMuxDeleteES", value.ToString());
            }
        }

        public int SequenceEndCode
        {
            get
            {
                return int.Parse(
                    GetValueRow("SequenceEndCode", 1.ToString()).value);
            }
            set
            {
                SetValueRow("SequenceEndCode", value.ToString());
            }
        }


        public ArrayList MRUFileEntries
        {
            get
            {
                // Returns the stored values in row order, without filtering. The setter replaces
                // the whole table through SaveList.
                ArrayList a = new ArrayList();

                foreach (data.SettingsData.RecentFilesRow cs in data.RecentFiles.Rows)
                {
                    a.Add(cs.value);
                }
                return a;
            }
            set
            {
                SaveList(value, data.RecentFiles);
            }
        }

        public ArrayList MRUMuxPathEntries
        {
            get
            {
                string fp;
                ArrayList ar = new ArrayList();
                foreach (data.SettingsData.RecentMuxPathsRow row in data.RecentMuxPaths.Rows)
                {
                    // Each stored path is mapped through MRUPathManager.FindExistingSubPath. Empty
                    // results are skipped, and paths that map to the same folder are kept once, in
                    // first-seen order. Example: two rows that both map to one folder yield a
                    // single entry. The setter stores the list exactly as given.
                    fp = MRUPathManager.FindExistingSubPath(row.value);
                    if (fp != string.Empty)
                        if (!ar.Contains(fp))
                            ar.Add(fp);
                }
                return ar;
            }
            set
            {
                SaveList(value, data.RecentMuxPaths);
            }
        }
        public ArrayList MRUOutputPathsEntries
        {
            get
            {
                string fp;
                ArrayList ar = new ArrayList();
                foreach (data.SettingsData.RecentOutputPathsRow row in data.RecentOutputPaths.Rows)
                {
                    // Filtered and de-duplicated the same way as MRUMuxPathEntries.
                    fp = MRUPathManager.FindExistingSubPath(row.value);
                    if (fp != string.Empty)
                        if (!ar.Contains(fp))
                            ar.Add(fp);
                }
                return ar;
            }
            set
            {
                SaveList(value, data.RecentOutputPaths);
            }
        }
        public bool DisplayFullPathInformations
        {
            get
            {
                return bool.Parse(GetValueRow("DisplayFullPathInformations", false.ToString()).value);
            }
            set
            {
                SetValueRow("DisplayFullPathInformations", value.ToString());
            }
        }

        public bool CreateD2VFile
        {
            get
            {
                return bool.Parse(GetValueRow("CreateD2VFile", false.ToString()).value);
            }
            set
            {
                SetValueRow("CreateD2VFile", value.ToString());
            }
        }

        public string D2VFileType
        {
            get
            {
                return GetValueRow("D2VFileType", "DGIndex V13").value;
            }
            set
            {
                SetValueRow("D2VFileType", value);
            }
        }

        public string TempDir
        {
            get
            {
                // When the stored directory no longer exists, the system temp path is returned and
                // also written back through the setter, so the stale value is replaced. Example:
                // after a deleted folder, the getter returns Path.GetTempPath() and the row now
                // holds it.
                string s = GetValueRow("TempDir", System.IO.Path.GetTempPath()).value;
                if (!System.IO.Directory.Exists(s))
                {
                    s = System.IO.Path.GetTempPath();
                    TempDir = s;
                }
                return s;
            }
            set
            {
                SetValueRow("TempDir", value);
            }
        }

        public bool IfoEditChapters
        {
            get
            {
                return bool.Parse(GetValueRow("IfoEditChapters", false.ToString()).value);
            }
            set
            {
                SetValueRow("IfoEditChapters", value.ToString());
            }
        }

        public bool MaestroChapters
        {
            get
            {
                return bool.Parse(GetValueRow("MaestroChapters", false.ToString()).value);
            }
            set
            {
                SetValueRow("MaestroChapters", value.ToString());
            }
        }

        public bool ScenaristChapters
        {
            get
            {
                return bool.Parse(GetValueRow("ScenaristChapters", false.ToString()).value);
            }
            set
            {
                SetValueRow("ScenaristChapters", value.ToString());
            }
        }

        public bool CCEChapters
        {
            get
            {
                return bool.Parse(GetValueRow("CCEChapters", false.ToString()).value);
            }
            set
            {
                SetValueRow("CCEChapters", value.ToString());
            }
        }

        public bool OGGChapters
        {
            get
            {
                return bool.Parse(GetValueRow("OGGChapters", false.ToString()).value);
            }
            set
            {
                SetValueRow("OGGChapters", value.ToString());
            }
        }

        public bool DVDAuthorChapters
        {
            get
            {
                return bool.Parse(GetValueRow("DVDAuthorChapters", false.ToString()).value);
            }
            set
            {
                SetValueRow("DVDAuthorChapters", value.ToString());
            }
        }

        public bool AutoCreateChapters
        {
            get
            {
                return bool.Parse(GetValueRow("AutoCreateChapters", false.ToString()).value);
            }
            set
            {
                SetValueRow("AutoCreateChapters", value.ToString());
            }
        }

        public int AutoChaptersValue
        {
            get
            {
                return int.Parse(GetValueRow("AutoChaptersValue", 5.ToString()).value);
            }
            set
            {
                SetValueRow("AutoChaptersValue", value.ToString());
            }
        }

        public bool RecalcBitrate
        {
            get
            {
                return bool.Parse(GetValueRow("RecalcBitrate", false.ToString()).value);
            }
            set
            {
                SetValueRow("RecalcBitrate", value.ToString());
            }
        }

        public bool RecalcSourceBitrate
        {
            get
            {
                // Stored under the key RecalcSourceBitrate2, not under the property name, and it
                // defaults to true.
                return bool.Parse(GetValueRow("RecalcSourceBitrate2", true.ToString()).value);
            }
            set
            {
                SetValueRow("RecalcSourceBitrate2", value.ToString());
            }
        }

        public int SDEaction
        {
            get
            {
                return int.Parse(GetValueRow("SDEaction", 0.ToString()).value);
            }
            set
            {
                SetValueRow("SDEaction", value.ToString());
            }
        }
        public ConversionType TempAVIColorEncoding
        {
            get
            {
                // The enum name is stored as text. Only the text YV12 maps to YV12; any other
                // text, including RGB32, comes back as RGB24.
                string ss = GetValueRow("TempAVIColorEncoding", Configuration.ConversionType.RGB24.ToString()).value;

                switch (ss)
                {
                    case "YV12":
                        return ConversionType.YV12;
                    case "RGB24":
                    default:
                        return ConversionType.RGB24;
                }
            }
            set
            {
                SetValueRow("TempAVIColorEncoding", value.ToString());
            }
        }
        public bool ShowCurrentFrameCaption
        {
            get
            {
                return bool.Parse(GetValueRow("CurrentFrameCaption", true.ToString()).value);
            }
            set
            {
                SetValueRow("CurrentFrameCaption", value.ToString());
            }
        }
        public int QuickJumpX
        {
            get
            {
                // The default of -1 is stored and returned like any other value.
                return int.Parse(GetValueRow("QuickJumpX", (-1).ToString()).value);
            }
            set
            {
                SetValueRow("QuickJumpX", value.ToString());
            }
        }
        public int QuickJumpY
        {
            get
            {
                return int.Parse(GetValueRow("QuickJumpY", (-1).ToString()).value);
            }
            set
            {
                SetValueRow("QuickJumpY", value.ToString());
            }
        }
        public bool ApplyAspectRatio
        {
            get
            {
                return bool.Parse(GetValueRow("ApplyAspectRatio", false.ToString()).value);
            }
            set
            {
                SetValueRow("ApplyAspectRatio", value.ToString());
            }
        }
        /// <summary>
        /// Plain field outside the dataset, so its value lasts only for the process lifetime and
        /// CommitChanges never saves it. Zero means unset.
        /// </summary>
        private int newAspectRatio;

        public bool AdditionalScrollBar
        {
            get
            {
                return bool.Parse(GetValueRow("AdditionalScrollBar", false.ToString()).value);
            }
            set
            {
                SetValueRow("AdditionalScrollBar", value.ToString());
            }
        }
        public bool AllowGUIResize
        {
            get
            {
                return bool.Parse(GetValueRow("AllowGUIResize", true.ToString()).value);
            }
            set
            {
                SetValueRow("AllowGUIResize", value.ToString());
            }
        }
        public bool AllowGUIFloating
        {
            get
            {
                return bool.Parse(GetValueRow("AllowGUIFloating", false.ToString()).value);
            }
            set
            {
                SetValueRow("AllowGUIFloating", value.ToString());
            }

        }
        public bool DPIRescaling
        {
            get
            {
                return bool.Parse(GetValueRow("DPIRescaling", true.ToString()).value);
            }
            set
            {
                SetValueRow("DPIRescaling", value.ToString());
            }
        }

        /// <summary>
        /// Immediate cut and close assumes multiple cuts don't make sense, so the project will close after cutting. For people that only want one clip taken from a video.
        /// </summary>
        public bool ForceCutAndClose
        {
            get
            {
                return bool.Parse(GetValueRow("ForceCutAndClose", false.ToString()).value);
            }
            set
            {
                SetValueRow("ForceCutAndClose", value.ToString());
            }
        }


        /// <summary>
        /// Makes the declaration of initial aspect ratio persistent from open file to open file.
        /// </summary>
        public int NewAspectRation
        {
            get
            {
                // Zero reads as -1. Example: never set returns -1, set to 4 returns 4, set to 0
                // returns -1.
                if (newAspectRatio != 0)
                    return newAspectRatio;
                return -1;
            }
            set
            {
                newAspectRatio = value;
            }
        }


        #endregion
        #region GUIPresets
        /// <summary>
        /// Window position, size, an opaque byte array and a table of custom values. The custom
        /// values travel as bytes through PrivateData.
        /// </summary>
        public class GUIPresetData
        {
            public Point pt;
            public Size sz;
            public byte[] data;
            /// <summary>
            /// Never null once constructed. It is either a fresh table or the one rebuilt by the
            /// PrivateData setter.
            /// </summary>
            Hashtable customSettings;
            #region exposed

            /// <summary>
            /// Use this to store custom data.
            /// </summary>
            /// <param name="key">Store data with this key</param>
            /// <returns>Object previously stored with key. Try a cast to get value</returns>
            public object this[string key]
            {
                get
                {
                    // Hashtable returns null for a key that was never stored, and a cast of that
                    // null to a value type throws.
                    return customSettings[key];
                }
                set
                {
                    customSettings[key] = value;
                }
            }
            /// <summary>
            /// Use for serialization. Not meant to be queried directly.
            /// </summary>
            public byte[] PrivateData
            {
                get
                {
                    // Serializes the whole table into a new byte array on every access. Each
                    // stored value must be serializable, otherwise BinaryFormatter throws.
                    using (MemoryStream ms = new System.IO.MemoryStream())
                    {
                        BinaryFormatter bf = new BinaryFormatter();
                        bf.Serialize(ms, customSettings);
                        return ms.ToArray();
                    }
                }
                set
                {
                    using (MemoryStream ms = new System.IO.MemoryStream(value))
                    {
                        BinaryFormatter bf = new BinaryFormatter();
                        // Replaces the entire table with the deserialized one; no earlier entries
                        // are kept.
                        customSettings = (Hashtable)bf.Deserialize(ms);
                    }
                }
            }
            #endregion
            public GUIPresetData(System.Drawing.Point p,
                System.Drawing.Size s,
                byte[] d, byte[] privateData)
            {
                this.pt = p;
                this.sz = s;
                this.data = d;
                // A null argument starts an empty table. Other input goes through the PrivateData
                // setter, so bytes that do not deserialize to a Hashtable make the constructor
                // throw.
                if (privateData == null)
                    customSettings = new Hashtable();
                else
                    PrivateData = privateData;
            }
        }



        /// <summary>
        /// Selects the internal GUIData.GUIPreset.xml for loading
        /// </summary>
        /// <param name="name">Preset name</param>
        /// <returns>An object holding the preset information</returns>
        public GUIPresetData LoadInternalGUIPreset(string name)
        {
            // The embedded presets are read into a throwaway dataset, so loading a built-in preset
            // never alters or saves the user's data.
            data.SettingsData tempData = new data.SettingsData();
            string resourceName = "Configuration.data.GUIPresets.xml";
            using (Stream src = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            {
                tempData.ReadXml(src);
            }
            data.SettingsData.GUISettingsRow row = tempData.GUISettings.FindByName(name);
            // Returns location (-1, -1) together with the preset's size and byte data, whereas
            // LoadGUIPreset returns the stored location.
            return new GUIPresetData(new Point(-1, -1), new Size(row.SizeX, row.SizeY),
                row.MagicData, row.PrivateData);
        }


        public void SaveGUIPreset(string name, GUIPresetData gpd)
        {
            // Updates an existing row in place or adds a new one, stamping guiVersion either way
            // so that LoadGUIPreset will accept it. The custom table is serialized at this point.
            // Nothing reaches disk until CommitChanges.
            data.SettingsData.GUISettingsRow row;
            row = data.GUISettings.FindByName(name);
            if (row != null)
            {
                row.LocationX = gpd.pt.X;
                row.LocationY = gpd.pt.Y;
                row.SizeX = gpd.sz.Width;
                row.SizeY = gpd.sz.Height;
                row.MagicData = gpd.data;
                row.PrivateData = gpd.PrivateData;
                row.Version = guiVersion;
            }
            else
                data.GUISettings.AddGUISettingsRow(name,
                    gpd.pt.X, gpd.pt.Y,
                    gpd.sz.Width, gpd.sz.Height,
                    guiVersion, gpd.data, gpd.PrivateData);
        }

        /// <summary>
        /// Loads a gui preset. Returns default data when data is outdated or missing.
        /// </summary>
        /// <param name="name">Preset name to load</param>
        /// <returns>Object holding gui preset data</returns>
        public GUIPresetData LoadGUIPreset(string name)
        {
            try
            {
                // A stored row is returned only when its Version is set and equals guiVersion.
                data.SettingsData.GUISettingsRow row = data.GUISettings.FindByName(name);
                if (row != null)
                    if (!row.IsVersionNull() && row.Version == guiVersion)
                        return new GUIPresetData(new Point(row.LocationX, row.LocationY),
                            new Size(row.SizeX, row.SizeY), row.MagicData, row.PrivateData);
                // A missing row, a missing or older version, and any exception while reading row
                // fields all yield the same fallback: location (0, 0), size 100 by 100, no byte
                // data and an empty custom table.
                return new GUIPresetData(new Point(0, 0), new Size(100, 100),
                            null, null);
            }
            catch
            {
                return new GUIPresetData(new Point(0, 0), new Size(100, 100),
                            null, null);
            }
        }

        public string PresetCurrentName
        {
            get
            {
                // Reserved preset name, which GetPresets excludes from the list it returns.
                return "current";
            }
        }
        public void DeletePreset(string name)
        {
            // Unknown names are ignored. Deletion reaches the file at the next CommitChanges.
            data.SettingsData.GUISettingsRow row = data.GUISettings.FindByName(name);
            if (row != null)
                row.Delete();
        }

        public string[] GetPresets()
        {
            //We want to show only GUI presets that match the current version. 
            string selectString =
                string.Format("name<>'{0}' and Version='{1}'", PresetCurrentName, guiVersion);
            // The filter text is built from the reserved name and guiVersion, and the sort is by
            // name ascending. Example: rows named current, b and a, all at the current version,
            // yield a and b.
            DataRow[] drs = data.GUISettings.Select(selectString, "name asc");
            string[] r = new string[drs.Length];
            for (int n = 0; n < drs.Length; n++)
                r[n] = ((data.SettingsData.GUISettingsRow)drs[n]).Name;
            return r;
        }
        #endregion
        /// <summary>
        /// Gets the filter for a media type.
        /// </summary>
        /// <param name="fmt">Desired media type.</param>
        /// <returns>The filter row for the specified media type,
        /// or null when it is disabled or incomplete</returns>
        public data.FilterGraphData.MediaRow GetFilter(FilterMediaType fmt)
        {
            // Looks up the row whose type equals the enum name; for example, Mpeg2Video looks up
            // Mpeg2Video. A null enabled column counts as enabled.
            data.FilterGraphData.MediaRow ret = customFilter.Media.FindBytype(fmt.ToString());
            if (ret != null)
                if (!ret.IsenabledNull())
                    if (!ret.enabled)
                        ret = null;
            if (ret != null)
                if ((ret.GetconnectRows().Length == 0) ||
                    (ret.GetFILTERRows().Length == 0))
                    ret = null;
            return ret;
        }


        /// <summary>
        /// Save the settings
        /// </summary>
        public void CommitChanges()
        {
            if (data.HasChanges())
            {
                // Changes are accepted before the write, so the same edits are not written again
                // on the next call.
                data.AcceptChanges();
                // Recreates the folder when it is missing, for example after RestoreDefaults. The
                // XML is written together with its schema.
                if (!Directory.Exists(Path.GetDirectoryName(settingsXml)))
                    Directory.CreateDirectory(Path.GetDirectoryName(settingsXml));
                data.WriteXml(settingsXml, XmlWriteMode.WriteSchema);
            }
        }
        #region Encode/Demux
        public void FillCombo(ComboBox combo, string filter, Button configBtn, CheckBox enableBox, string usedTool)
        {
            DataView dv = new DataView(extTools.Configuration);
            // The filter text is pasted directly into a DataView expression, so callers must pass
            // it as a quoted literal such as 'encoder'. A bare word would be read as a column
            // name.
            dv.RowFilter = "ToolType=" + filter;
            foreach (DataRowView drv in dv)
                combo.Items.Add(drv["DisplayName"]);
            combo.SelectedIndex = -1;
            // The config button stays enabled only when the tool named by usedTool exists and
            // declares a ConfigMethod. An unknown or empty name unchecks enableBox instead.
            configBtn.Enabled = false;
            data.ExternalToolProviderData.ConfigurationRow etpdr = extTools.Configuration.FindByDisplayName(usedTool);
            if (etpdr != null)
            {
                combo.SelectedItem = etpdr.DisplayName;
                configBtn.Enabled = !etpdr.IsConfigMethodNull();
            }
            else
                enableBox.Checked = false;
        }
        /// <summary>
        /// Calls the configureation function of a external tool provider.
        /// First it tries to invoke a method of the provider that is
        /// ment to specify the owner window owner window. This is only
        /// supported by new providers that contain this method.
        /// </summary>
        /// <param name="toolName">Tools name</param>
        /// <param name="i_Owner">Owner window on display. Mainly used to get
        /// around the focus stealing of new window objects.</param>
        public void CallExternalToolConfig(string toolName, System.Windows.Forms.Form i_Owner)
        {
            // Nothing happens when no provider has this display name.
            data.ExternalToolProviderData.ConfigurationRow etpdr = extTools.Configuration.FindByDisplayName(toolName);
            if (etpdr != null)
            {
                try
                {
                    string dir;
                    // Any ToolType other than encoder is looked up under the mux folder. After
                    // constructor filtering, the only other type left is muxer.
                    if (etpdr.ToolType == "encoder")
                        dir = "Provider\\encode";
                    else
                        dir = "Provider\\mux";

                    if (etpdr.IsAssembly)
                    {
                        AppDomain ad = AppDomain.CurrentDomain;
                        // The private path lets Load resolve the provider assembly from its
                        // subfolder. It is cleared again after the configuration method returns.
                        ad.AppendPrivatePath(dir);

                        // Executive holds the assembly name and ClassName holds the type to
                        // instantiate from it.
                        Assembly assembly = ad.Load(etpdr.Executive);
                        object instance = assembly.CreateInstance(etpdr.ClassName);

                        //Check for a WinForms ownership method
                        MethodInfo ownerMethod = null;
                        if (etpdr.IsSetOwnerWindowMethodNull() == false)
                            ownerMethod = instance.GetType().GetMethod(etpdr.SetOwnerWindowMethod);
                        // Providers exposing the named owner method receive the owner form. All
                        // other providers go to DisplayOldProviderError before configuration still
                        // proceeds.
                        if (ownerMethod != null)
                            ownerMethod.Invoke(instance, new object[] { i_Owner });
                        else
                            DisplayOldProviderError(i_Owner, assembly, etpdr.Executive, etpdr.DisplayName);

                        MethodInfo meth = instance.GetType().GetMethod(etpdr.ConfigMethod);
                        // ConfigMethod must name a public parameterless method; its return value
                        // is ignored.
                        meth.Invoke(instance, new object[] { });
                        ad.ClearPrivatePath();
                    }
                    else
                    {
                        string dst = Path.Combine(Path.Combine(LocalPath, dir), etpdr.Executive);
                        // Arguments are the method name followed by the UI culture name. Example:
                        // ConfigMethod config under de-DE gives the argument text config de-DE.
                        string args =
                            string.Format("{0} {1}", etpdr.ConfigMethod,
                            CultureInfo.CurrentUICulture.Name);
                        Process proc = Process.Start(dst, args);

                        // Blocks the calling thread until the external tool exits.
                        proc.WaitForExit();
                        proc.Close();
                    }
                }
                catch (System.Exception excp)
                {
                    // Any exception from either branch is shown to the user with the localized
                    // ERROR title and is not rethrown.
                    MessageBox.Show(i_Owner, excp.Message, Resource.CurrentResource["ERROR"]);
                }
            }
        }
        public static void DisplayOldProviderError(System.Windows.Forms.Form i_Owner, System.Reflection.Assembly i_Ass, 
            string s_Executive, string s_DisplayName)
        {
        }

        #endregion
        /// <summary>
        /// Makes sure the Lists table has a row, then replaces every row of dest with one row per
        /// entry, in list order, each built from the string and 0. Every entry must be a string,
        /// since the foreach cast throws for other types.
        /// </summary>
        void SaveList(ArrayList entries, DataTable dest)
        {
            //List is empty . . .
            if (data.Lists.Count == 0)
                data.Lists.AddListsRow();
            dest.Clear();
            foreach (string s in entries)
                dest.Rows.Add(new object[] { s, 0 });
        }

        /// <summary>
        /// Returns object that holds the current settings.
        /// On creation it attampts to load new settings data.
        /// </summary>
        public static Settings CurrentSettings
        {
            get
            {
                // Returns the same instance on every call. It is built when the type is first
                // used.
                return currentSettings;
            }
        }
        static ArrayList mi_ProviderErrors = new ArrayList();
        /// <summary>
        /// Created by the static initializer. An exception thrown in the constructor, such as an
        /// unreadable provider file, surfaces as a TypeInitializationException on first use of the
        /// type.
        /// </summary>
        static Settings currentSettings = new Settings();
    }
}
