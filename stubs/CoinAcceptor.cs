class CoinAcceptor
{
	static void Main(string[] args)
	{
	}
}
