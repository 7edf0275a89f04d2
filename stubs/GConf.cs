// Stand-in for gconf-sharp (GNOME configuration database client), written from this project's callers.
namespace GConf
{
	public class Client
	{
		public object Get(string key) { throw new System.NotImplementedException(); }
		public void Set(string key, object val) { throw new System.NotImplementedException(); }
	}
}
