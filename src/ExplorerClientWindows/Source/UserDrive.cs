using System;

namespace ExplorerClientApplication
{
	public class UserDrive
	{
		public void Create() { throw new NotImplementedException(); }
		public void Clear() { throw new NotImplementedException(); }
	}
}
