using System;

namespace ExplorerClientApplication
{
	public class Cleaner
	{
		public void Start() { throw new NotImplementedException(); }
		public void ClearAll() { throw new NotImplementedException(); }
	}
}
