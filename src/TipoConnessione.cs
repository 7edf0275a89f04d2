/*
 * Three integer codes, 0 to 2, with no behaviour attached.
 */
namespace ExplorerClientApplication
{
    class TipoConnessione
    {
        public const int tcLan1Fissa = 0;
        public const int tcLan2WIFI = 1;
        public const int tcLan2Fissa = 2;
    }
}
