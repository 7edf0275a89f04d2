using System;
using System.Net.Sockets;

namespace ExplorerClientApplication
{
	class Server
	{
		public Socket mainSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		public string hostAddress = "";

		public void Connect(string host, int timeout) { throw new NotImplementedException(); }
		public string HandShake(bool postLogin) { throw new NotImplementedException(); }
		public string Login(string login, string password, bool smartCard) { throw new NotImplementedException(); }
		public string LoginSmartCard(string IDUser, string nome, string cognome) { throw new NotImplementedException(); }
		public string RichiestaLoginKioskUser() { throw new NotImplementedException(); }
		public string ForceLogin(int IDUser, string login, string password, string name, string lastName, int IDWorkstation, int IDManager, bool useSmartCard) { throw new NotImplementedException(); }
		public string Logout(int IDUser) { throw new NotImplementedException(); }
		public string RequestInfoCredit(int IDUser) { throw new NotImplementedException(); }
		public void SendImAlive() { throw new NotImplementedException(); }
		public void ExplorerClientClosed() { throw new NotImplementedException(); }
		public void MessaggioTesto(string testo, int IDUser, int IDManager) { throw new NotImplementedException(); }
		public string RichiestaAccreditoRicaricaPrepagata(string codice, int IDUser) { throw new NotImplementedException(); }
		public string RichiestaInvioSMS(string testo, string cellulare, string mittente, int IDUser) { throw new NotImplementedException(); }
		public string RichiestaRegistrazioneSMS(string cellulare, string nome, string cognome, string dataDiNascita, string nazione, string indirizzo, string cap, string citta, string provincia, string email, string codiceRicarica, string telefono) { throw new NotImplementedException(); }
		public string CambioPreferenze(string password, int language, int IDUser) { throw new NotImplementedException(); }
	}
}
