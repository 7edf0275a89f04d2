/*
 * Two bit values, 0x0008 and 0x0010, which can be combined in one mask.
 */
namespace ExplorerClientApplication
{
    class StatoPostazione
    {
        public const int InAttesaDiSaldo = 0x0008;
        public const int InManutenzione = 0x0010;
    }
}
