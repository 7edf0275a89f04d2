class c {
	public c ()
	{
	}
}
