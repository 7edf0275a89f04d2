namespace ExplorerClientApplication
{
	//definiamo il costruttore dell'evento, la firma che dovranno avere i gestori dell''evento
	public delegate void GotoEventHandler (object sender, GotoDeviceEventArgs args);
}
