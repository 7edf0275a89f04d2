/*
 * Six integer codes, 0 to 5; GlobalData.modalitaDiNavigazione starts at PostPagata, which is 0.
 */
namespace ExplorerClientApplication
{
    class ModalitaDiNavigazione
    {
        public const int PostPagata = 0;
        public const int PrePagata = 1;
        public const int Traffico = 2;
        public const int Flat = 3;
        public const int ATempo = 4;
        public const int Gratuita = 5;
    }
}
