class ExplorerManager
{
	static void Main(string[] args)
	{
	}
}
