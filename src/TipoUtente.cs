/*
 * Four integer codes, 0 to 3, plus an empty constructor.
 */
namespace ExplorerClientApplication
{
	class TipoUtente
	{
		public const int Registrato = 0;
		public const int BigliettoPrepagato = 1;
		public const int OnFlyUser = 2;
		public const int Kiosk = 3;
		
		public TipoUtente ()
		{
		}
	}
}
