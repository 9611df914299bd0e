/*
 * Holds a page number, an X/Y position and a signer name, which start as zero or empty.
 */
namespace GalsaDex
{
    class SignParm
    {
        public int numPage;
        public int posX;
        public int posY;
        public string signerName;

        public SignParm()
        {
            numPage = 0;
            posX = 0;
            posY = 0;
            signerName = "";
        }
    }
}
