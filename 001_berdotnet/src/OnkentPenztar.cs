/*
 * Internal class, since it has no access modifier, holding OnkentAzon, a name, a type code and an
 * OnkentesBankszam string.
 */
namespace berdotnet
{
    class OnkentPenztar
    {
        public int OnkentAzon;
        public string OnkentNev;
        public short OnkentTipus;
        public string OnkentesBankszam;
    }
}
