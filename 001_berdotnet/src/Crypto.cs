using System;
using System.Security.Cryptography;

namespace berdotnet
{
    /// <summary>Véletlen jelszó készítése (pl. az e-mailben küldött titkosított csatolmányokhoz).</summary>
    public static class Crypto
    {
        private const string Betuk = "abcdefghijkmnopqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ23456789";
        private const string Jelek = "!@#$%*()-_=+[]{};:,.?";

        /// <summary>
        /// hossz hosszú jelszó, amelyben legalább nemBetuSzam nem betű-szám karakter van,
        /// kriptográfiai véletlenből, összekeverve.
        /// </summary>
        public static string GeneratePassword(int hossz, int nemBetuSzam)
        {
            if (hossz < 1) throw new ArgumentOutOfRangeException("hossz");
            if (nemBetuSzam < 0 || nemBetuSzam > hossz) throw new ArgumentOutOfRangeException("nemBetuSzam");
            char[] jelszo = new char[hossz];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                for (int i = 0; i < hossz; i++)
                {
                    string keszlet = i < nemBetuSzam ? Jelek : Betuk;
                    jelszo[i] = keszlet[Veletlen(rng, keszlet.Length)];
                }
                for (int i = hossz - 1; i > 0; i--)
                {
                    int j = Veletlen(rng, i + 1);
                    char c = jelszo[i]; jelszo[i] = jelszo[j]; jelszo[j] = c;
                }
            }
            return new string(jelszo);
        }

        private static int Veletlen(RandomNumberGenerator rng, int felso)
        {
            byte[] b = new byte[4];
            uint korlat = uint.MaxValue - (uint.MaxValue % (uint)felso);
            uint ertek;
            do
            {
                rng.GetBytes(b);
                ertek = BitConverter.ToUInt32(b, 0);
            } while (ertek >= korlat);
            return (int)(ertek % (uint)felso);
        }
    }
}
