using System;

namespace KifejezesKiertekeloLib
{
    /// <summary>
    /// Token értelmező: a kifejezés Kezdopozicio-jától felismer egy tokent. Ha nem az övé,
    /// null-t ad és a pozíciót nem változtatja; ha felismerte, a pozíciót a token utánra teszi.
    /// OperandusKell: az elemző operandust vár ezen a helyen (nem műveletet).
    /// A nagyobb Prioritas-ú értelmező próbálkozik előbb.
    /// </summary>
    public interface ITokenErtelmezo
    {
        int Prioritas { get; }
        Token Ertelmezes(string Kifejezes, ref int Kezdopozicio, bool OperandusKell);
    }

    /// <summary>
    /// Névvel (betűvel vagy aláhúzással kezdődő, betűkből, számjegyekből, aláhúzásból álló
    /// szóval) megadott tokenek értelmezője: a nevet a NevErtekeles alakítja tokenné (változó
    /// vagy függvény), vagy null-t ad, ha a név nem az övé.
    /// </summary>
    public abstract class NevAlapuTokenErtelmezo : ITokenErtelmezo
    {
        protected NevAlapuTokenErtelmezo()
        {
        }

        public abstract int Prioritas { get; }

        public abstract Token NevErtekeles(string Nev, int Kezdopozicio);

        public Token Ertelmezes(string Kifejezes, ref int Kezdopozicio, bool OperandusKell)
        {
            if (!OperandusKell)
                return null;
            if (Kezdopozicio >= Kifejezes.Length || !NevKezdet(Kifejezes[Kezdopozicio]))
                return null;
            int vege = NevVege(Kifejezes, Kezdopozicio);
            Token t = NevErtekeles(Kifejezes.Substring(Kezdopozicio, vege - Kezdopozicio), Kezdopozicio);
            if (t != null)
                Kezdopozicio = vege;
            return t;
        }

        internal static bool NevKezdet(char c)
        {
            return Char.IsLetter(c) || c == '_';
        }

        internal static int NevVege(string Kifejezes, int Kezdopozicio)
        {
            int i = Kezdopozicio;
            while (i < Kifejezes.Length && (Char.IsLetterOrDigit(Kifejezes[i]) || Kifejezes[i] == '_'))
                i++;
            return i;
        }
    }
}
