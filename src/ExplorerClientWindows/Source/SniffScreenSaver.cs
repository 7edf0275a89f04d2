using System;

namespace ExplorerClientApplication
{
	class SniffScreenSaver
	{
		public void StartSniffing() { throw new NotImplementedException(); }
		public void Enable(bool enabled) { throw new NotImplementedException(); }
		public void Stop() { throw new NotImplementedException(); }
	}
}
