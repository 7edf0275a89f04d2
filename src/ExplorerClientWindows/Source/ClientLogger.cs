using System;

namespace ExplorerClientApplication
{
	class ClientLogger
	{
		public void StartLogging() { throw new NotImplementedException(); }
		public void StopLogging() { throw new NotImplementedException(); }
	}
}
