/*
 * Runs one muxing job with Muxer.Mplex on a worker thread that starts when the form loads, and
 * shows its output in this window. The worker builds a string of option letters and a matching
 * argument list from Settings, the job row and the "Audio" table. Muxer messages come back through
 * Invoke to the UI thread, where they become colored log lines, progress-bar values or
 * minimized-window titles. The flags mb_ErrorOccurred, mb_Aborted and mb_ThreadRunning are shared
 * by the worker, the abort button and the closing handler. The worker's outcome is kept in
 * me_Result and becomes the form's DialogResult when it closes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Diagnostics;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Data;
using System.IO;

namespace mplexProvider
{
	public class OutputWindow : System.Windows.Forms.Form
	{
		/// <summary>
		/// SB_BOTTOM sent with WM_VSCROLL scrolls a control to its end, and WndProc watches for
		/// WM_WINDOWPOSCHANGED.
		/// </summary>
		private   const   int              SB_BOTTOM = 7;
		private   const   int              WM_VSCROLL = 0x115;	
		private   const   int              WM_WINDOWPOSCHANGED = 0x47;

		/// <summary>
		/// These delegate types let the worker pass calls to the UI thread through Invoke.
		/// </summary>
		private   delegate  void           delPrintMsg( Muxer.Mplex.ePrintType e_Type, String s_Msg );
		private   delegate  void           delThreadFinished();

		[DllImport("user32.dll")]
		private static extern int  SendMessageA(IntPtr hWnd, int wMsg, int wParam, int lParam);

		private System.Windows.Forms.Button butPlay;
		private System.Windows.Forms.RichTextBox richTextBox;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Button butAbort;
		
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The owner is kept here because OnLoad clears Owner, and OnButtonPlay still needs it as
		/// the parent of its message box.
		/// </summary>
		private   Form           mi_Owner;
		private   String         ms_WindowTitle;
		/// <summary>
		/// This holds a "%02d" pattern while split output is on, the "_01" name after the run, and
		/// is what the Play button opens.
		/// </summary>
		private   String         ms_OutFile;
		private   DataSet        mi_DataSet;
		private   DataRow        mi_DataRow;
		private   Muxer.Mplex    mi_Mplex;
		private   bool           mb_ErrorOccurred;
		private   bool           mb_Aborted;
		private   bool           mb_ThreadRunning;
		private   bool           mb_Closed;
		/// <summary>
		/// This is the last WindowState seen, so WndProc acts only on real state changes.
		/// </summary>
		private   FormWindowState me_LastState;
		private   int            ms32_Progress;
		/// <summary>
		/// The worker writes this and OnClosing reads it, so closing the window after the run keeps
		/// the run's outcome.
		/// </summary>
		private   DialogResult   me_Result;
		
		
		/// <summary>
		/// The designer title is cached here so SetCpuLoad can put it back after progress or error
		/// text has replaced it.
		/// </summary>
		public OutputWindow( DataSet i_DataSet, DataRow i_DataRow, Form i_Owner )
		{
			InitializeComponent();

			mi_Owner         = i_Owner;
			ms_WindowTitle   = Text;
			ms_OutFile       = "";
			mi_Mplex         = new Muxer.Mplex();
			mi_DataSet       = i_DataSet;
			mi_DataRow       = i_DataRow;
			mb_ErrorOccurred = false;
			mb_ThreadRunning = false;
			mb_Aborted       = false;
			mb_Closed        = false;
			me_LastState     = WindowState;
			ms32_Progress    = 0;
		}

		/// <summary>
		/// This is the last percentage parsed from a Progress message, and it stays 0 until the
		/// first one arrives.
		/// </summary>
		public   int      Progress
		{
			get
			{
				return( ms32_Progress );
			}
		}

		public   bool     HasClosed
		{
			get
			{
				return( mb_Closed );
			}
		}

		/// <summary>
		/// SetCpuLoad runs before the worker starts, so the first load matches the starting window
		/// state.
		/// </summary>
		private void OnLoad(object sender, System.EventArgs ev)
		{
			Owner			= null;
			SetCpuLoad();

			Thread	th_Worker = new Thread( new ThreadStart( WorkerThread ) );
			th_Worker.Start();
		}

		/// <summary>
		/// This runs on its own thread. Every UI change it makes goes through Invoke.
		/// </summary>
		private void WorkerThread()
		{
			mb_ThreadRunning = true;

			StringBuilder     sb_MuxSettings = new StringBuilder( 1000 );
			ArrayList         list_Settings  = new ArrayList();

			ms_OutFile = (String) mi_DataRow[ "OutputMPG" ];
			if( Settings.FileSizeSplit )
			{
				sb_MuxSettings.Append( 'S' );
				list_Settings.Add( Settings.FileSize.ToString() );
				
				String     s_Dir  = Path.GetDirectoryName( ms_OutFile );
				String     s_Name = Path.GetFileNameWithoutExtension( ms_OutFile );
				String     s_Ext  = Path.GetExtension( ms_OutFile );
				// For example, "C:\v\out.mpg" becomes "C:\v\out_%02d.mpg", which the muxer gets as
				// a name pattern. OnThreadFinished turns it into "_01" to find the first part.
				ms_OutFile         = Path.Combine( s_Dir, String.Format( "{0}_%02d{1}", s_Name, s_Ext ) );
			}

			// Each "-x value" adds letter x to the option string and its value to the argument
			// list at the same position. A bare switch adds an empty argument, so "-b 46 -V" gives
			// "bV" with {"46", ""}.
			Regex	      r = new Regex( @"-(?<cmd>[a-zA-Z])\s*(?<argument>(?!-)\S*)" );
			foreach( Match m in r.Matches( Settings.AdditionalParameters ) )
			{
				sb_MuxSettings.Append( m.Groups[ "cmd" ].Value[0] );
				list_Settings.Add( m.Groups[ "argument" ].Value );
			}
			
			// Options keep this order: S, extra switches, o, i for the video, one i per audio row,
			// f. With no split, no extras and one audio file the string is "oiif".
			sb_MuxSettings.Append( 'o' );
			list_Settings.Add( ms_OutFile );
			
			sb_MuxSettings.Append( 'i' );
			list_Settings.Add( mi_DataRow[ "VideoFile" ] );
			
			// One input is added per audio row, in table order. With no rows, only the video is
			// passed.
			foreach( DataRow row_Audio in mi_DataSet.Tables[ "Audio" ].Rows )
			{
				sb_MuxSettings.Append( 'i' );
				list_Settings.Add( row_Audio[ "AudioFile" ] );
			}
			
			sb_MuxSettings.Append( 'f' );
			list_Settings.Add( Settings.MuxProfile.ToString() );
			
			// Every element must be a string, so a non-string cell in VideoFile or AudioFile
			// throws here.
			String[]          as_MuxSettings = (String[]) list_Settings.ToArray( typeof( String ) );
			// The callback is set on the Mplex type, not on mi_Mplex, and it sends every muxer
			// message to this form.
			Muxer.Mplex.CallbackPrintMessage = new Muxer.Mplex.delPrintMessage( OnPrintMplexMessage );
			
			// An exception from the muxer is printed as an error, so the result comes only from the
			// error and abort flags.
			try
			{
				// Execute runs on this worker, so the UI thread stays free to handle the Invoke
				// calls the callback makes.
				mi_Mplex.Execute( sb_MuxSettings.ToString(), as_MuxSettings );
			}
			catch( Exception ex )
			{
				OnPrintMplexMessage( Muxer.Mplex.ePrintType.Error, ex.Message );
			}
			
			// An abort outranks an error, and an error outranks success.
			me_Result = DialogResult.OK;
			if( mb_ErrorOccurred )
				me_Result = DialogResult.Abort;
			if( mb_Aborted )
				me_Result = DialogResult.Cancel;

			// Blocks this worker until OnThreadFinished has run on the UI thread.
			Invoke( new delThreadFinished( OnThreadFinished ) );
		}

		/// <summary>
		/// This runs on the UI thread through Invoke from WorkerThread.
		/// </summary>
		private void OnThreadFinished()
		{
			mb_ThreadRunning = false;
			// mb_ThreadRunning is already false, so OnClosing lets this close go through.
			if( mb_Aborted )
			{
				Thread.Sleep( 1000 );
				base.Close();
				return;
			}
			// A minimized run closes itself on success. On error it stays open with " Error" as
			// its title.
			if( WindowState == FormWindowState.Minimized )
			{
				if( mb_ErrorOccurred )
				{
					Text      = " Error";
				}
				else
				{
					base.Close();
				}
			}
			if( Settings.FileSizeSplit )
			{
				ms_OutFile = ms_OutFile.Replace( "_%02d", "_01" );
			}
			// Play is enabled only if the output file, or its first part, exists.
			if( File.Exists( ms_OutFile ) )
			    butPlay.Enabled = true;

			// From here on, Abort is disabled, and closing takes the path in OnClosing where no
			// worker is running.
			butAbort.Enabled = false;
		}
		
		/// <summary>
		/// This is called on the worker. Invoke waits until the UI thread has shown the message,
		/// and the 10 ms sleep adds at least that much delay for each message.
		/// </summary>
		private void   OnPrintMplexMessage( Muxer.Mplex.ePrintType e_Type, String s_Message )
		{
			delPrintMsg		d_Message = new delPrintMsg( OnPrintMplexMessageAsync );
			Invoke( d_Message, new object[2]{ e_Type, s_Message } );
			Thread.Sleep( 10 );
		}
		
		/// <summary>
		/// When minimized, a report of "42" sets the progress bar to 42 and the title to " 42%".
		/// </summary>
		private void   OnPrintMplexMessageAsync( Muxer.Mplex.ePrintType e_Type, String s_Message )
		{
			if( e_Type == Muxer.Mplex.ePrintType.Progress )
			{
				// Progress arrives as integer text that must fit the progress bar's range.
				ms32_Progress      = int.Parse( s_Message );
				progressBar.Value  = ms32_Progress;
				if( WindowState == FormWindowState.Minimized )
				{
					Text           = " " + s_Message + "%";
				}
				return;
			}

			switch( e_Type )
			{
			case Muxer.Mplex.ePrintType.Error:
				// The color is set before AppendText, so the text appended next takes it.
				richTextBox.SelectionColor = Color.HotPink;
				s_Message = "ERROR: " + s_Message;
				// Any single error message marks the whole run as failed.
				mb_ErrorOccurred = true;
				break;
			case Muxer.Mplex.ePrintType.Warn:
				richTextBox.SelectionColor = Color.Yellow;
				s_Message = "WARNING: " + s_Message;
				break;
			case Muxer.Mplex.ePrintType.Info:
				richTextBox.SelectionColor = Color.LightGray;
				break;
			case Muxer.Mplex.ePrintType.Header:
				richTextBox.SelectionColor = Color.Cyan;
				break;
			default:
				richTextBox.SelectionColor = Color.White;
				break;
			}

			richTextBox.AppendText( s_Message + "\r\n" );
			// The log scrolls to its end after each line, so the newest message stays visible.
			SendMessageA( richTextBox.Handle, WM_VSCROLL, SB_BOTTOM, 0 );
		}

		/// <summary>
		/// The timer's SynchronizingObject makes this run on the UI thread. It scrolls the log to
		/// its end once more after a restore.
		/// </summary>
		private void OnTimer(object sender, System.Timers.ElapsedEventArgs e)
		{
			SendMessageA( richTextBox.Handle, WM_VSCROLL, SB_BOTTOM, 0 );
		}

		protected override void WndProc( ref Message Msg )
		{
			// The base handler runs first, so WindowState already shows the new state when it is
			// checked below.
			base.WndProc (ref Msg);

			// This message also comes on moves and resizes. The code acts only when WindowState
			// has changed.
			if( WM_WINDOWPOSCHANGED == Msg.Msg && me_LastState != WindowState )
			{
				SetCpuLoad();
				me_LastState      = WindowState;

				if( WindowState != FormWindowState.Minimized )
				{
					CenterToScreen();
					// Hack to fix windows paint issues:

					System.Timers.Timer		aTimer = new System.Timers.Timer( 500 );
					// Fires once, 500 ms after the window leaves the minimized state.
					aTimer.AutoReset = false;
					aTimer.SynchronizingObject = this;
					aTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimer);
					aTimer.Start();
				}
			}
		}

		/// <summary>
		/// The muxer gets 40 while the window is minimized and 95 otherwise. This runs at load and
		/// on every change of window state.
		/// </summary>
		private void   SetCpuLoad()
		{
			// Restoring also brings back the title that progress or error text replaced.
			if( WindowState == FormWindowState.Minimized )
			{
				mi_Mplex.SetCpuLoad( 40 );
			}
			else
			{
				mi_Mplex.SetCpuLoad( 95 );
				Text      = ms_WindowTitle;
			}
		}
		
		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Closing the window by any means counts as an abort. While the worker runs, the close
			// is cancelled, and OnThreadFinished closes the window after the muxer returns.
			mb_Aborted       = true;
			mi_Mplex.AbortMuxing();
			if( mb_ThreadRunning )
			{
				e.Cancel     = true;
				return;
			}
			// me_Result was fixed by the worker, so the mb_Aborted set above doesn't change the
			// result of a run that has already finished.
			DialogResult     = me_Result;
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed (e);
			
			// Set only after the form has closed. This ends Connector's wait loop.
			mb_Closed  = true;
		}

		/// <summary>
		/// While the worker runs, this only tells the muxer to stop, and OnThreadFinished closes
		/// the window later. Otherwise Close goes through OnClosing.
		/// </summary>
		public void OnButtonAbort(object sender, System.EventArgs e)
		{
			mb_Aborted       = true;
			mi_Mplex.AbortMuxing();
			if( ! mb_ThreadRunning )
			{
				Close();
				return;
			}
		}

		private void OnButtonPlay(object sender, System.EventArgs e)
		{
			try
			{
				// This opens the path through the shell. Any failure is shown together with the
				// path.
				Process.Start( ms_OutFile );
			}
			catch( Exception ex )
			{
				MessageBox.Show( mi_Owner, ex.Message + "\n" + ms_OutFile );
			}		
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Most control properties are read from the form's resources by control name. Both click
		/// handlers and the Load and Closing handlers are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(OutputWindow));
			this.richTextBox = new System.Windows.Forms.RichTextBox();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.butAbort = new System.Windows.Forms.Button();
			this.butPlay = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// richTextBox
			// 
			this.richTextBox.AccessibleDescription = resources.GetString("richTextBox.AccessibleDescription");
			this.richTextBox.AccessibleName = resources.GetString("richTextBox.AccessibleName");
			this.richTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("richTextBox.Anchor")));
			this.richTextBox.AutoSize = ((bool)(resources.GetObject("richTextBox.AutoSize")));
			this.richTextBox.BackColor = System.Drawing.Color.Black;
			this.richTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("richTextBox.BackgroundImage")));
			this.richTextBox.BulletIndent = ((int)(resources.GetObject("richTextBox.BulletIndent")));
			this.richTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("richTextBox.Dock")));
			this.richTextBox.Enabled = ((bool)(resources.GetObject("richTextBox.Enabled")));
			this.richTextBox.Font = ((System.Drawing.Font)(resources.GetObject("richTextBox.Font")));
			this.richTextBox.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.richTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("richTextBox.ImeMode")));
			this.richTextBox.Location = ((System.Drawing.Point)(resources.GetObject("richTextBox.Location")));
			this.richTextBox.MaxLength = ((int)(resources.GetObject("richTextBox.MaxLength")));
			this.richTextBox.Multiline = ((bool)(resources.GetObject("richTextBox.Multiline")));
			this.richTextBox.Name = "richTextBox";
			this.richTextBox.ReadOnly = true;
			this.richTextBox.RightMargin = ((int)(resources.GetObject("richTextBox.RightMargin")));
			this.richTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("richTextBox.RightToLeft")));
			this.richTextBox.ScrollBars = ((System.Windows.Forms.RichTextBoxScrollBars)(resources.GetObject("richTextBox.ScrollBars")));
			this.richTextBox.Size = ((System.Drawing.Size)(resources.GetObject("richTextBox.Size")));
			this.richTextBox.TabIndex = ((int)(resources.GetObject("richTextBox.TabIndex")));
			this.richTextBox.Text = resources.GetString("richTextBox.Text");
			this.richTextBox.Visible = ((bool)(resources.GetObject("richTextBox.Visible")));
			this.richTextBox.WordWrap = ((bool)(resources.GetObject("richTextBox.WordWrap")));
			this.richTextBox.ZoomFactor = ((System.Single)(resources.GetObject("richTextBox.ZoomFactor")));
			// 
			// progressBar
			// 
			this.progressBar.AccessibleDescription = resources.GetString("progressBar.AccessibleDescription");
			this.progressBar.AccessibleName = resources.GetString("progressBar.AccessibleName");
			this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("progressBar.Anchor")));
			this.progressBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("progressBar.BackgroundImage")));
			this.progressBar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("progressBar.Dock")));
			this.progressBar.Enabled = ((bool)(resources.GetObject("progressBar.Enabled")));
			this.progressBar.Font = ((System.Drawing.Font)(resources.GetObject("progressBar.Font")));
			this.progressBar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("progressBar.ImeMode")));
			this.progressBar.Location = ((System.Drawing.Point)(resources.GetObject("progressBar.Location")));
			this.progressBar.Name = "progressBar";
			this.progressBar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("progressBar.RightToLeft")));
			this.progressBar.Size = ((System.Drawing.Size)(resources.GetObject("progressBar.Size")));
			this.progressBar.TabIndex = ((int)(resources.GetObject("progressBar.TabIndex")));
			this.progressBar.Text = resources.GetString("progressBar.Text");
			this.progressBar.Visible = ((bool)(resources.GetObject("progressBar.Visible")));
			// 
			// butAbort
			// 
			this.butAbort.AccessibleDescription = resources.GetString("butAbort.AccessibleDescription");
			this.butAbort.AccessibleName = resources.GetString("butAbort.AccessibleName");
			this.butAbort.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("butAbort.Anchor")));
			this.butAbort.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("butAbort.BackgroundImage")));
			this.butAbort.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("butAbort.Dock")));
			this.butAbort.Enabled = ((bool)(resources.GetObject("butAbort.Enabled")));
			this.butAbort.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("butAbort.FlatStyle")));
			this.butAbort.Font = ((System.Drawing.Font)(resources.GetObject("butAbort.Font")));
			this.butAbort.Image = ((System.Drawing.Image)(resources.GetObject("butAbort.Image")));
			this.butAbort.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("butAbort.ImageAlign")));
			this.butAbort.ImageIndex = ((int)(resources.GetObject("butAbort.ImageIndex")));
			this.butAbort.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("butAbort.ImeMode")));
			this.butAbort.Location = ((System.Drawing.Point)(resources.GetObject("butAbort.Location")));
			this.butAbort.Name = "butAbort";
			this.butAbort.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("butAbort.RightToLeft")));
			this.butAbort.Size = ((System.Drawing.Size)(resources.GetObject("butAbort.Size")));
			this.butAbort.TabIndex = ((int)(resources.GetObject("butAbort.TabIndex")));
			this.butAbort.Text = resources.GetString("butAbort.Text");
			this.butAbort.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("butAbort.TextAlign")));
			this.butAbort.Visible = ((bool)(resources.GetObject("butAbort.Visible")));
			this.butAbort.Click += new System.EventHandler(this.OnButtonAbort);
			// 
			// butPlay
			// 
			this.butPlay.AccessibleDescription = resources.GetString("butPlay.AccessibleDescription");
			this.butPlay.AccessibleName = resources.GetString("butPlay.AccessibleName");
			this.butPlay.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("butPlay.Anchor")));
			this.butPlay.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("butPlay.BackgroundImage")));
			this.butPlay.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("butPlay.Dock")));
			this.butPlay.Enabled = ((bool)(resources.GetObject("butPlay.Enabled")));
			this.butPlay.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("butPlay.FlatStyle")));
			this.butPlay.Font = ((System.Drawing.Font)(resources.GetObject("butPlay.Font")));
			this.butPlay.Image = ((System.Drawing.Image)(resources.GetObject("butPlay.Image")));
			this.butPlay.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("butPlay.ImageAlign")));
			this.butPlay.ImageIndex = ((int)(resources.GetObject("butPlay.ImageIndex")));
			this.butPlay.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("butPlay.ImeMode")));
			this.butPlay.Location = ((System.Drawing.Point)(resources.GetObject("butPlay.Location")));
			this.butPlay.Name = "butPlay";
			this.butPlay.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("butPlay.RightToLeft")));
			this.butPlay.Size = ((System.Drawing.Size)(resources.GetObject("butPlay.Size")));
			this.butPlay.TabIndex = ((int)(resources.GetObject("butPlay.TabIndex")));
			this.butPlay.Text = resources.GetString("butPlay.Text");
			this.butPlay.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("butPlay.TextAlign")));
			this.butPlay.Visible = ((bool)(resources.GetObject("butPlay.Visible")));
			this.butPlay.Click += new System.EventHandler(this.OnButtonPlay);
			// 
			// OutputWindow
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.butPlay,
																		  this.progressBar,
																		  this.richTextBox,
																		  this.butAbort});
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "OutputWindow";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);
		}
	}
}
