/*
 * Keeps the mplex provider's settings in a DataSet that the static constructor fills once from
 * mplexProvider.settings.xml in the host's settings folder, and shows them in a dialog. Each
 * static property reads its row through GetValueRow, which adds a row holding the default when
 * none is stored, and then parses the text into its type. Settings_Load copies the values into the
 * controls. butOK_Click writes them back through SetValueRow, and CommitChanges saves the file.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace mplexProvider
{
	/// <summary>
	/// mplex settings: mux profile, silent mode, split size and extra mplex parameters.
	/// </summary>
	public class Settings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboProfile;
		private System.Windows.Forms.CheckBox checkFileSizeSplit;
		private System.Windows.Forms.NumericUpDown numFileSize;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox tbParameters;
		private System.Windows.Forms.CheckBox checkSilentMode;
		private System.Windows.Forms.Button butOK;
		private System.Windows.Forms.Button butCancel;
		/// Required designer variable.
		private System.ComponentModel.Container components = null;

		static string settingsXml;
		static SettingsData data=new SettingsData();

		static Settings()
		{
			settingsXml=Path.Combine(Configuration.Settings.CurrentSettings.SettingsPath,"mplexProvider.settings.xml");
			if(File.Exists(settingsXml))
			{
				data.ReadXml(settingsXml);
				// Accepting the loaded rows keeps them from counting as changes, so CommitChanges
				// writes nothing until a value is added or changed.
				data.AcceptChanges();
			}
		}

		/// <summary>
		/// Returns the stored row, or adds one holding the default.
		/// </summary>
		private static SettingsData.ConfigurationValueRow GetValueRow(string name,string defaultValue)
		{
			SettingsData.ConfigurationValueRow row=data.ConfigurationValue.FindBykey(name);
			if(row==null)
			{
				row=data.ConfigurationValue.NewConfigurationValueRow();
				row.key=name;
				row.value=defaultValue;
				// An added default row counts as a change, so a later CommitChanges writes it to
				// the file even when nothing was edited.
				data.ConfigurationValue.AddConfigurationValueRow(row);
			}
			return row;
		}

		public static void CommitChanges()
		{
			if (data.HasChanges())
			{
				data.AcceptChanges();
				data.WriteXml(settingsXml,System.Data.XmlWriteMode.IgnoreSchema);
			}
		}

		private static void SetValueRow(string name,string Value)
		{
			SettingsData.ConfigurationValueRow row=GetValueRow(name,Value);
			// Assigns only a differing value; a missing row is created already holding Value.
			if(row.value!=Value)
				row.value=Value;
		}

		/// <summary>mplex's format number (-f), 0-9; 8 is DVD with NAV sectors.</summary>
		public static int MuxProfile
		{
			get
			{
				// A stored text that is not an integer makes Int32.Parse throw.
				return Int32.Parse(GetValueRow("MuxProfile","8").value);
			}
		}

		public static bool SilentMode
		{
			get
			{
				return Boolean.Parse(GetValueRow("SilentMode","false").value);
			}
		}

		public static bool FileSizeSplit
		{
			get
			{
				return Boolean.Parse(GetValueRow("FileSizeSplit","false").value);
			}
		}

		/// <summary>Size of each part in MB when FileSizeSplit is set.</summary>
		public static int FileSize
		{
			get
			{
				return Int32.Parse(GetValueRow("FileSize","2000").value);
			}
		}

		/// <summary>Further mplex switches, such as "-r 10080 -V".</summary>
		public static string AdditionalParameters
		{
			get
			{
				return GetValueRow("AdditionalParameters","").value;
			}
		}

		public Settings()
		{
			InitializeComponent();
		}

		/// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Settings));
			this.label1 = new System.Windows.Forms.Label();
			this.comboProfile = new System.Windows.Forms.ComboBox();
			this.checkFileSizeSplit = new System.Windows.Forms.CheckBox();
			this.numFileSize = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.tbParameters = new System.Windows.Forms.TextBox();
			this.checkSilentMode = new System.Windows.Forms.CheckBox();
			this.butOK = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numFileSize)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AccessibleDescription = resources.GetString("label1.AccessibleDescription");
			this.label1.AccessibleName = resources.GetString("label1.AccessibleName");
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label1.Anchor")));
			this.label1.AutoSize = ((bool)(resources.GetObject("label1.AutoSize")));
			this.label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label1.Dock")));
			this.label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
			this.label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
			this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
			this.label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.ImageAlign")));
			this.label1.ImageIndex = ((int)(resources.GetObject("label1.ImageIndex")));
			this.label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label1.ImeMode")));
			this.label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
			this.label1.Name = "label1";
			this.label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label1.RightToLeft")));
			this.label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
			this.label1.TabIndex = ((int)(resources.GetObject("label1.TabIndex")));
			this.label1.Text = resources.GetString("label1.Text");
			this.label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
			this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
			// 
			// comboProfile
			// 
			this.comboProfile.AccessibleDescription = resources.GetString("comboProfile.AccessibleDescription");
			this.comboProfile.AccessibleName = resources.GetString("comboProfile.AccessibleName");
			this.comboProfile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboProfile.Anchor")));
			this.comboProfile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboProfile.BackgroundImage")));
			this.comboProfile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboProfile.Dock")));
			this.comboProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboProfile.Enabled = ((bool)(resources.GetObject("comboProfile.Enabled")));
			this.comboProfile.Font = ((System.Drawing.Font)(resources.GetObject("comboProfile.Font")));
			this.comboProfile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboProfile.ImeMode")));
			this.comboProfile.IntegralHeight = ((bool)(resources.GetObject("comboProfile.IntegralHeight")));
			this.comboProfile.ItemHeight = ((int)(resources.GetObject("comboProfile.ItemHeight")));
			this.comboProfile.Items.AddRange(new object[] {
				resources.GetString("comboProfile.Items"),
				resources.GetString("comboProfile.Items1"),
				resources.GetString("comboProfile.Items2"),
				resources.GetString("comboProfile.Items3"),
				resources.GetString("comboProfile.Items4"),
				resources.GetString("comboProfile.Items5"),
				resources.GetString("comboProfile.Items6"),
				resources.GetString("comboProfile.Items7"),
				resources.GetString("comboProfile.Items8"),
				resources.GetString("comboProfile.Items9")});
			this.comboProfile.Location = ((System.Drawing.Point)(resources.GetObject("comboProfile.Location")));
			this.comboProfile.MaxDropDownItems = ((int)(resources.GetObject("comboProfile.MaxDropDownItems")));
			this.comboProfile.MaxLength = ((int)(resources.GetObject("comboProfile.MaxLength")));
			this.comboProfile.Name = "comboProfile";
			this.comboProfile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboProfile.RightToLeft")));
			this.comboProfile.Size = ((System.Drawing.Size)(resources.GetObject("comboProfile.Size")));
			this.comboProfile.TabIndex = ((int)(resources.GetObject("comboProfile.TabIndex")));
			this.comboProfile.Text = resources.GetString("comboProfile.Text");
			this.comboProfile.Visible = ((bool)(resources.GetObject("comboProfile.Visible")));
			// 
			// checkFileSizeSplit
			// 
			this.checkFileSizeSplit.AccessibleDescription = resources.GetString("checkFileSizeSplit.AccessibleDescription");
			this.checkFileSizeSplit.AccessibleName = resources.GetString("checkFileSizeSplit.AccessibleName");
			this.checkFileSizeSplit.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkFileSizeSplit.Anchor")));
			this.checkFileSizeSplit.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkFileSizeSplit.Appearance")));
			this.checkFileSizeSplit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkFileSizeSplit.BackgroundImage")));
			this.checkFileSizeSplit.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkFileSizeSplit.CheckAlign")));
			this.checkFileSizeSplit.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkFileSizeSplit.Dock")));
			this.checkFileSizeSplit.Enabled = ((bool)(resources.GetObject("checkFileSizeSplit.Enabled")));
			this.checkFileSizeSplit.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkFileSizeSplit.FlatStyle")));
			this.checkFileSizeSplit.Font = ((System.Drawing.Font)(resources.GetObject("checkFileSizeSplit.Font")));
			this.checkFileSizeSplit.Image = ((System.Drawing.Image)(resources.GetObject("checkFileSizeSplit.Image")));
			this.checkFileSizeSplit.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkFileSizeSplit.ImageAlign")));
			this.checkFileSizeSplit.ImageIndex = ((int)(resources.GetObject("checkFileSizeSplit.ImageIndex")));
			this.checkFileSizeSplit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkFileSizeSplit.ImeMode")));
			this.checkFileSizeSplit.Location = ((System.Drawing.Point)(resources.GetObject("checkFileSizeSplit.Location")));
			this.checkFileSizeSplit.Name = "checkFileSizeSplit";
			this.checkFileSizeSplit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkFileSizeSplit.RightToLeft")));
			this.checkFileSizeSplit.Size = ((System.Drawing.Size)(resources.GetObject("checkFileSizeSplit.Size")));
			this.checkFileSizeSplit.TabIndex = ((int)(resources.GetObject("checkFileSizeSplit.TabIndex")));
			this.checkFileSizeSplit.Text = resources.GetString("checkFileSizeSplit.Text");
			this.checkFileSizeSplit.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkFileSizeSplit.TextAlign")));
			this.checkFileSizeSplit.Visible = ((bool)(resources.GetObject("checkFileSizeSplit.Visible")));
			this.checkFileSizeSplit.CheckedChanged += new System.EventHandler(this.checkFileSizeSplit_CheckedChanged);
			// 
			// numFileSize
			// 
			this.numFileSize.AccessibleDescription = resources.GetString("numFileSize.AccessibleDescription");
			this.numFileSize.AccessibleName = resources.GetString("numFileSize.AccessibleName");
			this.numFileSize.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numFileSize.Anchor")));
			this.numFileSize.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numFileSize.Dock")));
			this.numFileSize.Enabled = ((bool)(resources.GetObject("numFileSize.Enabled")));
			this.numFileSize.Font = ((System.Drawing.Font)(resources.GetObject("numFileSize.Font")));
			this.numFileSize.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numFileSize.ImeMode")));
			this.numFileSize.Location = ((System.Drawing.Point)(resources.GetObject("numFileSize.Location")));
			this.numFileSize.Maximum = new System.Decimal(new int[] {
				1000000,
				0,
				0,
				0});
			this.numFileSize.Minimum = new System.Decimal(new int[] {
				1,
				0,
				0,
				0});
			this.numFileSize.Name = "numFileSize";
			this.numFileSize.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numFileSize.RightToLeft")));
			this.numFileSize.Size = ((System.Drawing.Size)(resources.GetObject("numFileSize.Size")));
			this.numFileSize.TabIndex = ((int)(resources.GetObject("numFileSize.TabIndex")));
			this.numFileSize.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numFileSize.TextAlign")));
			this.numFileSize.Visible = ((bool)(resources.GetObject("numFileSize.Visible")));
			// 
			// label2
			// 
			this.label2.AccessibleDescription = resources.GetString("label2.AccessibleDescription");
			this.label2.AccessibleName = resources.GetString("label2.AccessibleName");
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label2.Anchor")));
			this.label2.AutoSize = ((bool)(resources.GetObject("label2.AutoSize")));
			this.label2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label2.Dock")));
			this.label2.Enabled = ((bool)(resources.GetObject("label2.Enabled")));
			this.label2.Font = ((System.Drawing.Font)(resources.GetObject("label2.Font")));
			this.label2.Image = ((System.Drawing.Image)(resources.GetObject("label2.Image")));
			this.label2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label2.ImageAlign")));
			this.label2.ImageIndex = ((int)(resources.GetObject("label2.ImageIndex")));
			this.label2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label2.ImeMode")));
			this.label2.Location = ((System.Drawing.Point)(resources.GetObject("label2.Location")));
			this.label2.Name = "label2";
			this.label2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label2.RightToLeft")));
			this.label2.Size = ((System.Drawing.Size)(resources.GetObject("label2.Size")));
			this.label2.TabIndex = ((int)(resources.GetObject("label2.TabIndex")));
			this.label2.Text = resources.GetString("label2.Text");
			this.label2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label2.TextAlign")));
			this.label2.Visible = ((bool)(resources.GetObject("label2.Visible")));
			// 
			// label3
			// 
			this.label3.AccessibleDescription = resources.GetString("label3.AccessibleDescription");
			this.label3.AccessibleName = resources.GetString("label3.AccessibleName");
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label3.Anchor")));
			this.label3.AutoSize = ((bool)(resources.GetObject("label3.AutoSize")));
			this.label3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label3.Dock")));
			this.label3.Enabled = ((bool)(resources.GetObject("label3.Enabled")));
			this.label3.Font = ((System.Drawing.Font)(resources.GetObject("label3.Font")));
			this.label3.Image = ((System.Drawing.Image)(resources.GetObject("label3.Image")));
			this.label3.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label3.ImageAlign")));
			this.label3.ImageIndex = ((int)(resources.GetObject("label3.ImageIndex")));
			this.label3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label3.ImeMode")));
			this.label3.Location = ((System.Drawing.Point)(resources.GetObject("label3.Location")));
			this.label3.Name = "label3";
			this.label3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label3.RightToLeft")));
			this.label3.Size = ((System.Drawing.Size)(resources.GetObject("label3.Size")));
			this.label3.TabIndex = ((int)(resources.GetObject("label3.TabIndex")));
			this.label3.Text = resources.GetString("label3.Text");
			this.label3.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label3.TextAlign")));
			this.label3.Visible = ((bool)(resources.GetObject("label3.Visible")));
			// 
			// tbParameters
			// 
			this.tbParameters.AccessibleDescription = resources.GetString("tbParameters.AccessibleDescription");
			this.tbParameters.AccessibleName = resources.GetString("tbParameters.AccessibleName");
			this.tbParameters.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tbParameters.Anchor")));
			this.tbParameters.AutoSize = ((bool)(resources.GetObject("tbParameters.AutoSize")));
			this.tbParameters.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tbParameters.BackgroundImage")));
			this.tbParameters.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tbParameters.Dock")));
			this.tbParameters.Enabled = ((bool)(resources.GetObject("tbParameters.Enabled")));
			this.tbParameters.Font = ((System.Drawing.Font)(resources.GetObject("tbParameters.Font")));
			this.tbParameters.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tbParameters.ImeMode")));
			this.tbParameters.Location = ((System.Drawing.Point)(resources.GetObject("tbParameters.Location")));
			this.tbParameters.MaxLength = ((int)(resources.GetObject("tbParameters.MaxLength")));
			this.tbParameters.Multiline = ((bool)(resources.GetObject("tbParameters.Multiline")));
			this.tbParameters.Name = "tbParameters";
			this.tbParameters.PasswordChar = ((char)(resources.GetObject("tbParameters.PasswordChar")));
			this.tbParameters.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tbParameters.RightToLeft")));
			this.tbParameters.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("tbParameters.ScrollBars")));
			this.tbParameters.Size = ((System.Drawing.Size)(resources.GetObject("tbParameters.Size")));
			this.tbParameters.TabIndex = ((int)(resources.GetObject("tbParameters.TabIndex")));
			this.tbParameters.Text = resources.GetString("tbParameters.Text");
			this.tbParameters.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("tbParameters.TextAlign")));
			this.tbParameters.Visible = ((bool)(resources.GetObject("tbParameters.Visible")));
			this.tbParameters.WordWrap = ((bool)(resources.GetObject("tbParameters.WordWrap")));
			// 
			// checkSilentMode
			// 
			this.checkSilentMode.AccessibleDescription = resources.GetString("checkSilentMode.AccessibleDescription");
			this.checkSilentMode.AccessibleName = resources.GetString("checkSilentMode.AccessibleName");
			this.checkSilentMode.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkSilentMode.Anchor")));
			this.checkSilentMode.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkSilentMode.Appearance")));
			this.checkSilentMode.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkSilentMode.BackgroundImage")));
			this.checkSilentMode.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkSilentMode.CheckAlign")));
			this.checkSilentMode.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkSilentMode.Dock")));
			this.checkSilentMode.Enabled = ((bool)(resources.GetObject("checkSilentMode.Enabled")));
			this.checkSilentMode.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkSilentMode.FlatStyle")));
			this.checkSilentMode.Font = ((System.Drawing.Font)(resources.GetObject("checkSilentMode.Font")));
			this.checkSilentMode.Image = ((System.Drawing.Image)(resources.GetObject("checkSilentMode.Image")));
			this.checkSilentMode.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkSilentMode.ImageAlign")));
			this.checkSilentMode.ImageIndex = ((int)(resources.GetObject("checkSilentMode.ImageIndex")));
			this.checkSilentMode.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkSilentMode.ImeMode")));
			this.checkSilentMode.Location = ((System.Drawing.Point)(resources.GetObject("checkSilentMode.Location")));
			this.checkSilentMode.Name = "checkSilentMode";
			this.checkSilentMode.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkSilentMode.RightToLeft")));
			this.checkSilentMode.Size = ((System.Drawing.Size)(resources.GetObject("checkSilentMode.Size")));
			this.checkSilentMode.TabIndex = ((int)(resources.GetObject("checkSilentMode.TabIndex")));
			this.checkSilentMode.Text = resources.GetString("checkSilentMode.Text");
			this.checkSilentMode.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkSilentMode.TextAlign")));
			this.checkSilentMode.Visible = ((bool)(resources.GetObject("checkSilentMode.Visible")));
			// 
			// butOK
			// 
			this.butOK.AccessibleDescription = resources.GetString("butOK.AccessibleDescription");
			this.butOK.AccessibleName = resources.GetString("butOK.AccessibleName");
			this.butOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("butOK.Anchor")));
			this.butOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("butOK.BackgroundImage")));
			this.butOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.butOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("butOK.Dock")));
			this.butOK.Enabled = ((bool)(resources.GetObject("butOK.Enabled")));
			this.butOK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("butOK.FlatStyle")));
			this.butOK.Font = ((System.Drawing.Font)(resources.GetObject("butOK.Font")));
			this.butOK.Image = ((System.Drawing.Image)(resources.GetObject("butOK.Image")));
			this.butOK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("butOK.ImageAlign")));
			this.butOK.ImageIndex = ((int)(resources.GetObject("butOK.ImageIndex")));
			this.butOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("butOK.ImeMode")));
			this.butOK.Location = ((System.Drawing.Point)(resources.GetObject("butOK.Location")));
			this.butOK.Name = "butOK";
			this.butOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("butOK.RightToLeft")));
			this.butOK.Size = ((System.Drawing.Size)(resources.GetObject("butOK.Size")));
			this.butOK.TabIndex = ((int)(resources.GetObject("butOK.TabIndex")));
			this.butOK.Text = resources.GetString("butOK.Text");
			this.butOK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("butOK.TextAlign")));
			this.butOK.Visible = ((bool)(resources.GetObject("butOK.Visible")));
			this.butOK.Click += new System.EventHandler(this.butOK_Click);
			// 
			// butCancel
			// 
			this.butCancel.AccessibleDescription = resources.GetString("butCancel.AccessibleDescription");
			this.butCancel.AccessibleName = resources.GetString("butCancel.AccessibleName");
			this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("butCancel.Anchor")));
			this.butCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("butCancel.BackgroundImage")));
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("butCancel.Dock")));
			this.butCancel.Enabled = ((bool)(resources.GetObject("butCancel.Enabled")));
			this.butCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("butCancel.FlatStyle")));
			this.butCancel.Font = ((System.Drawing.Font)(resources.GetObject("butCancel.Font")));
			this.butCancel.Image = ((System.Drawing.Image)(resources.GetObject("butCancel.Image")));
			this.butCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("butCancel.ImageAlign")));
			this.butCancel.ImageIndex = ((int)(resources.GetObject("butCancel.ImageIndex")));
			this.butCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("butCancel.ImeMode")));
			this.butCancel.Location = ((System.Drawing.Point)(resources.GetObject("butCancel.Location")));
			this.butCancel.Name = "butCancel";
			this.butCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("butCancel.RightToLeft")));
			this.butCancel.Size = ((System.Drawing.Size)(resources.GetObject("butCancel.Size")));
			this.butCancel.TabIndex = ((int)(resources.GetObject("butCancel.TabIndex")));
			this.butCancel.Text = resources.GetString("butCancel.Text");
			this.butCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("butCancel.TextAlign")));
			this.butCancel.Visible = ((bool)(resources.GetObject("butCancel.Visible")));
			// 
			// Settings
			// 
			this.AcceptButton = this.butOK;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.butCancel;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOK);
			this.Controls.Add(this.checkSilentMode);
			this.Controls.Add(this.tbParameters);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.numFileSize);
			this.Controls.Add(this.checkFileSizeSplit);
			this.Controls.Add(this.comboProfile);
			this.Controls.Add(this.label1);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "Settings";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.Settings_Load);
			((System.ComponentModel.ISupportInitialize)(this.numFileSize)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void Settings_Load(object sender, System.EventArgs e)
		{
			int profile=MuxProfile;
			// A stored profile outside the ten combo entries, such as 12, shows entry 8.
			comboProfile.SelectedIndex=profile>=0 && profile<comboProfile.Items.Count ? profile : 8;
			checkFileSizeSplit.Checked=FileSizeSplit;
			// Clamped to the control's range of 1 to 1000000, since a value outside it would make
			// the Value setter throw; a stored 0 shows as 1.
			numFileSize.Value=Math.Max(numFileSize.Minimum,Math.Min(numFileSize.Maximum,FileSize));
			numFileSize.Enabled=checkFileSizeSplit.Checked;
			tbParameters.Text=AdditionalParameters;
			checkSilentMode.Checked=SilentMode;
		}

		private void checkFileSizeSplit_CheckedChanged(object sender, System.EventArgs e)
		{
			numFileSize.Enabled=checkFileSizeSplit.Checked;
		}

		/// <summary>
		/// butOK's DialogResult closes the form after this handler runs.
		/// </summary>
		private void butOK_Click(object sender, System.EventArgs e)
		{
			SetValueRow("MuxProfile",comboProfile.SelectedIndex.ToString());
			SetValueRow("FileSizeSplit",checkFileSizeSplit.Checked.ToString());
			// The decimal is cast to int, dropping any fraction.
			SetValueRow("FileSize",((int)numFileSize.Value).ToString());
			SetValueRow("AdditionalParameters",tbParameters.Text.Trim());
			SetValueRow("SilentMode",checkSilentMode.Checked.ToString());
			CommitChanges();
		}
	}
}
