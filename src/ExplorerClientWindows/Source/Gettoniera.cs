using System;

namespace ExplorerClientApplication
{
	class Gettoniera
	{
		public string PortName(int i) { throw new NotImplementedException(); }
		public bool TestPort(string portName) { throw new NotImplementedException(); }
		public int ScanPorts() { throw new NotImplementedException(); }
		public void Inizializza(int portIndex, bool accepting) { throw new NotImplementedException(); }
		public void StartAcceptingCoins() { throw new NotImplementedException(); }
		public void StopAcceptingCoins() { throw new NotImplementedException(); }
	}
}
