/*
 * Runs an external muxer program on the video and audio files named in a DataSet and moves its
 * result to the requested output path. Mux reads the first MuxInfo row and every Audio row, builds
 * a quoted command line, starts the program at Settings.MuxerPath and blocks until it exits. While
 * Mux waits, the running Process is held in mi_Process so that AbortAction, called from another
 * thread, can kill it. The form given to SetOwnerWindow becomes the parent of the message boxes
 * and the settings dialog.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

namespace ImagoMPGMuxerProvider
{
	/// <summary>
	/// Provides a bridge between Imago and ImagoMPGMuxer
	/// </summary>
	public class Connector
	{
		private Form			mi_OwnerForm = null;
		private Process	mi_Process = null;

		/// <summary>Initializes a new instance of the Connector class.</summary>
		public Connector()
		{
		}

		public void	AbortAction()
		{
			// The field is read once into a local, so Mux setting it to null between the check and
			// Kill cannot cause a null dereference.
			Process	pMuxer = mi_Process;
			if (pMuxer != null)
			{
				try
				{
					pMuxer.Kill();
				}
				catch (InvalidOperationException)
				{
					// the muxer has already exited
				}
			}
		}


		public int		GetProgress()
		{
			// Always reports 0, because no progress is tracked.
			return 0;
		}


		public void		SetOwnerWindow(Form i_Owner)
		{
			mi_OwnerForm = i_Owner;
		}


		public int Mux(DataSet data)
		{
			int			iError;
			DataRow	diRow = null;

			try
			{
				diRow = data.Tables["MuxInfo"].Rows[0];
				// An Mpeg1 job is refused only when attended, while an unattended Mpeg1 job is
				// still passed on to the muxer.
				if (((string)diRow["VideoType"] == "Mpeg1") && ((bool)diRow["Unattended"] == false))
				{
					MessageBox.Show(mi_OwnerForm, "ImagoMPG-Muxer supports MPEG-2 only.");
					iError = -1;
					return iError;
				}

				//Passes the command line parameters to the ImagoMPG-Muxer
				StringBuilder		sbArguments = new StringBuilder();

				sbArguments.AppendFormat("\"{0}\"", diRow["VideoFile"]);
				foreach (DataRow diAudio in data.Tables["Audio"].Rows)
				{
					sbArguments.AppendFormat(" \"{0}\"", diAudio["AudioFile"]);
				}

				string		sTempDirectoryPath;
				string		sTempSuffix;
				ProcessStartInfo	psiMuxer;
				sTempDirectoryPath = Path.GetDirectoryName((string)diRow["OutputMPG"]);
				//Remove '\' at end
				sTempDirectoryPath = sTempDirectoryPath.TrimEnd(Path.DirectorySeparatorChar);
				// OutputType "1" gives vob, "2" gives vobs and anything else gives mpg. The suffix
				// is both an option to the muxer and the extension expected on its output file.
				switch (Settings.OutputType)
				{
				case "1":
					sTempSuffix = "vob";
					break;
				case "2":
					sTempSuffix = "vobs";
					break;
				default:
					sTempSuffix = "mpg";
					break;
				}
				sbArguments.AppendFormat(" -o -{0} \"{1}\"", sTempSuffix, sTempDirectoryPath);
				psiMuxer = new ProcessStartInfo(Settings.MuxerPath, sbArguments.ToString());
				if (Settings.SilentMode || (bool)diRow["Unattended"] || ((mi_OwnerForm != null) && (mi_OwnerForm.WindowState == FormWindowState.Minimized)))
				{
					psiMuxer.WindowStyle = ProcessWindowStyle.Hidden;
				}
				mi_Process = Process.Start(psiMuxer);
				mi_Process.WaitForExit();
				int			iExitCode = mi_Process.ExitCode;
				// The field is cleared before Close, so AbortAction never gets a process that has
				// already been closed.
				Process		pMuxer = mi_Process;
				mi_Process = null;
				pMuxer.Close();
				if (iExitCode != 0)
				{
					throw new ApplicationException(String.Format("ImagoMPG-Muxer returned {0}.", iExitCode));
				}

				string		sTempFilename;
				// An empty directory means OutputMPG is a bare file name, so it is placed next to
				// the video. For example, video C:\v\a.m2v and OutputMPG out.mpg give
				// C:\v\out.mpg.
				if (sTempDirectoryPath == String.Empty)
				{
					sTempFilename = Path.Combine(Path.GetDirectoryName((string)diRow["VideoFile"]), (string)diRow["OutputMPG"]);
				}
				else
				{
					sTempFilename = (string)diRow["OutputMPG"];
				}
				// The muxer names its output after the video; it is moved to OutputMPG.
				string		sMuxerOutput = Path.Combine(Path.GetDirectoryName(sTempFilename), Path.GetFileNameWithoutExtension((string)diRow["VideoFile"]) + "." + sTempSuffix);
				// For example, video a.m2v with suffix mpg and OutputMPG C:\o\b.mpg give muxer
				// output C:\o\a.mpg, which replaces any existing b.mpg.
				if (File.Exists(sMuxerOutput) && (sMuxerOutput != sTempFilename))
				{
					File.Delete(sTempFilename);
					File.Move(sMuxerOutput, sTempFilename);
				}
				iError = 0;
			}
			catch (Exception ex)
			{
				// diRow is null when the MuxInfo lookup itself failed, and then no message is
				// shown. Any failure, including a nonzero exit code, returns -1.
				if ((diRow != null) && ((bool)diRow["Unattended"] == false))
				{
					MessageBox.Show(mi_OwnerForm, ex.Message, "ImagoMPGMuxerProvider");
				}
				iError = -1;
			}

			return iError;
		}

		public void	Config()
		{
			Settings dlg = new Settings();

			dlg.ShowDialog(mi_OwnerForm);
		}
	}
}
