/*
 * Four integer codes, 0 to 3, kept as constants with no behaviour.
 */
namespace ExplorerClientApplication
{
    class ModalitaDiEsecuzione
    {
        public const int NonConsentita = 0;
        public const int Menu = 1;
        public const int Autorun = 2;
        public const int Logout = 3;
    }
}
