/*
 * Plain data holder with fields only; GlobalData.appMenuData keeps a list of these.
 */
namespace ExplorerClientApplication
{
	class AppMenuItem
	{
		public string exename;
		public string parameter;
		public string workDir;
		public int IDApplication;
		public bool autorun;
		public bool maximized;
	}
}
