class SmtpStandIn
{
	static void Main(string[] args)
	{
	}
}
