/*
 * Runs a multiplex job described by a DataSet by showing an OutputWindow and waiting until it
 * closes, returning 0 on an OK result and -1 otherwise. Mux checks the MuxInfo row's video type
 * against Settings.MuxProfile, then marshals ShowDialogAsync onto the owner form's thread.
 * mi_OutDlg holds the running window so AbortAction and GetProgress can reach it, and is null
 * outside a job. Without SetOwnerWindow, Invoke throws and Mux returns -1.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Data;

namespace mplexProvider
{
	public class Connector
	{
		private delegate void  delegateShowDlgAsync();
		private DialogResult   mi_DlgResult = DialogResult.Cancel;
		private Form           mi_OwnerForm = null;
		private OutputWindow   mi_OutDlg    = null;

		public Connector()
		{
		}

		public void   SetOwnerWindow( Form i_Owner )
		{
			mi_OwnerForm = i_Owner;
		}

		public void   AbortAction()
		{
			if( mi_OutDlg != null )
				mi_OutDlg.OnButtonAbort( null, null );
		}

		public int    GetProgress()
		{
			if( mi_OutDlg == null )
				return( 0 );
			return( mi_OutDlg.Progress );
		}

		public int    Mux( DataSet i_Data )
		{
			DataRow       row_mux = null;

			try
			{
				row_mux = i_Data.Tables[ "MuxInfo" ].Rows[0];

				String        video_type = (String) row_mux[ "VideoType" ];

				// Mpeg2 with profile 0–2 or 6, or Mpeg1 with profile 3–5 or 7, is rejected; for
				// example Mpeg1 with profile 4 throws, while other video types pass.
				if(    ( "Mpeg2" == video_type && ( 0 <= Settings.MuxProfile && 2 >= Settings.MuxProfile || 6 == Settings.MuxProfile ) )
						|| ( "Mpeg1" == video_type && ( 3 <= Settings.MuxProfile && 5 >= Settings.MuxProfile || 7 == Settings.MuxProfile )) )
					throw new ApplicationException( "Video format and Mux Profile didn't match." );

				mi_OutDlg = new OutputWindow( i_Data, row_mux, mi_OwnerForm );
				if( ( Settings.SilentMode || ( (bool) row_mux[ "Unattended" ] ) ) || ( ( mi_OwnerForm != null ) && ( mi_OwnerForm.WindowState == FormWindowState.Minimized ) ) )
				{
					mi_OutDlg.WindowState = FormWindowState.Minimized;
				}
				// Invoke blocks until ShowDialogAsync returns, which is after the window closes.
				mi_OwnerForm.Invoke( new delegateShowDlgAsync( ShowDialogAsync ) );
				mi_OutDlg = null;

				return( DialogResult.OK == mi_DlgResult ? 0 : -1 );
			}
			catch( Exception ex )
			{
				mi_OutDlg = null;
				// A message is shown only if the row was read and the job is attended.
				if( ( row_mux != null ) && ( ! (bool) row_mux[ "Unattended" ] ) )
					MessageBox.Show( mi_OwnerForm, ex.Message, "mplexProvider" );
				return( -1 );
			}
		}

		private void   ShowDialogAsync()
		{
			mi_OutDlg.Show();
			// Polls every 15 ms, and DoEvents keeps the window responsive while this loop holds
			// the UI thread.
			do
			{
				Thread.Sleep( 15 );
				Application.DoEvents();
			}
			while( ! mi_OutDlg.HasClosed );
			mi_DlgResult = mi_OutDlg.DialogResult;
		}

		public void   Config()
		{
			Settings     dlg = new Settings();
			
			dlg.ShowDialog( mi_OwnerForm );
		}
	}
}
