/*
 * Builds the shared brushes used to colour day types and selected or plain backgrounds.
 * NapszinAllit turns colour names into brushes through BrushConverter and stores each one in a
 * static field of prgvar. Every call makes new brush objects and replaces the ones in the fields,
 * so anything that read a field earlier keeps the old brush. A colour name that WPF does not know
 * makes ConvertFromString throw, and none of the later fields in the method is set.
 */
using System.Windows.Media;

namespace berdotnet
{
    public partial class prgvar
    {
        public static void NapszinAllit()
        {
            // One converter is reused for every name. The known-colour lookup ignores letter case,
            // so "CornFlowerBlue" matches the same colour as "CornflowerBlue".
            BrushConverter bc = new BrushConverter();
            // For a named colour, BrushConverter returns a SolidColorBrush, so the `as` cast
            // succeeds here. If it returned another Brush type, the cast would give null instead
            // of throwing.
            MunkanapSzin = bc.ConvertFromString("Gray") as SolidColorBrush;
            PihenonapSzin = bc.ConvertFromString("CornFlowerBlue") as SolidColorBrush;
            MunkaszunetinapSzin = bc.ConvertFromString("Crimson") as SolidColorBrush;
            SzabadnapSzin = bc.ConvertFromString("MediumSeaGreen") as SolidColorBrush;
            KiesoidoSzin = bc.ConvertFromString("Sienna") as SolidColorBrush;
            SzabadsagSzin = bc.ConvertFromString("Green") as SolidColorBrush;
            FizetettTavolletSzin = bc.ConvertFromString("LimeGreen") as SolidColorBrush;
            NemdolgozikSzin = bc.ConvertFromString("Tan") as SolidColorBrush;
            KijeloltHatterszin = bc.ConvertFromString("LightSteelBlue") as SolidColorBrush;
            BetegSzabadsagSzin = bc.ConvertFromString("DarkTurquoise") as SolidColorBrush;
            IskolaSzin = bc.ConvertFromString("DeepSkyBlue") as SolidColorBrush;
            IskolaSzunetSzin = bc.ConvertFromString("YellowGreen") as SolidColorBrush;
            KikuldetesSzin = bc.ConvertFromString("Purple") as SolidColorBrush;
            HomeOfficeSzin = bc.ConvertFromString("LightSlateGray") as SolidColorBrush;
            GyakorlatUnnepSzin = bc.ConvertFromString("OrangeRed") as SolidColorBrush;
            FeherHatterszin = bc.ConvertFromString("White") as SolidColorBrush;
        }

    }
}
