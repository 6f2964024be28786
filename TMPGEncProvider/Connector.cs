using System;
using System.Windows.Forms;

namespace TMPGEncProvider
{
	/// <summary>
	/// The class the host calls to open the TMPGEnc settings
	/// </summary>
	public class Connector
	{
		private Form	mi_OwnerForm = null;

		public Connector()
		{
		}

		public void		SetOwnerWindow(Form i_Owner)
		{
			mi_OwnerForm = i_Owner;
		}

		public void	Config()
		{
			Settings dlg = new Settings();

			dlg.ShowDialog(mi_OwnerForm);
		}
	}
}
