/*
 * Three integer codes, 0 to 2: Chiedi, Yes and No.
 */
namespace ExplorerClientApplication
{
    class YesNo
    {
        public const int Chiedi = 0;
        public const int Yes = 1;
        public const int No = 2;
    }
}
