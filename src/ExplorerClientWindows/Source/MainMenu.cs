using System;

namespace ExplorerClientApplication
{
	class MainMenu
	{
		public void CaricaListaProgrammi() { throw new NotImplementedException(); }
		public void UpdateFileMenuData() { throw new NotImplementedException(); }
		public void ExecAppletCommand(int comando) { throw new NotImplementedException(); }
		public static void ExecMenuItemApplication(AppMenuItem ami, int modalita) { throw new NotImplementedException(); }
	}
}
