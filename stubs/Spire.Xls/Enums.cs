// Stand-in for Spire.XLS (not served by NuGet): the enumerations that 001_berdotnet names.
using System.Drawing;

namespace Spire.Xls
{
    public enum ExcelVersion { Version97to2003, Version2007, Version2010, Version2013, Version2016 }
    public enum FileFormat { Version97to2003, Version2007, Version2010, Version2013, Version2016, PDF }
    public enum HorizontalAlignType { General, Left, Center, Right, Fill, Justify }
    public enum VerticalAlignType { Top, Center, Bottom, Justify }
    public enum IgnoreErrorType { None, NumberStoredAsText }
    public enum CellDataType { Any, Decimal, List, ListValidation }
    public enum SheetProtectionType { None, All, UserInterfaceOnly }
    public enum BordersLineType { EdgeLeft, EdgeTop, EdgeBottom, EdgeRight }
    public enum InsertOptionsType { FormatDefault, FormatAsBefore, FormatAsAfter }
    public enum LineStyleType { None, Thin, Medium, Dashed, Dotted, Thick, Double, Hair }

    /// <summary>The palette colours the program names.</summary>
    public enum ExcelColors
    {
        Red, LightGreen1, Turquoise1, Turquoise3, Gray25Percent, Gray40PercentPara, Gray40PercentColorIndex,
        Gold2, Green1, Green3, LightBlue, Pink2, Pink3, Violet4, Yellow3, YellowGreen
    }

    internal static class ExcelColorMap
    {
        public static Color ToColor(ExcelColors c)
        {
            switch (c)
            {
                case ExcelColors.Red: return Color.Red;
                case ExcelColors.LightGreen1: return Color.FromArgb(204, 255, 204);
                case ExcelColors.Turquoise1: return Color.FromArgb(204, 255, 255);
                case ExcelColors.Turquoise3: return Color.FromArgb(51, 204, 204);
                case ExcelColors.Gray25Percent: return Color.FromArgb(192, 192, 192);
                case ExcelColors.Gray40PercentPara:
                case ExcelColors.Gray40PercentColorIndex: return Color.FromArgb(150, 150, 150);
                case ExcelColors.Gold2: return Color.FromArgb(255, 204, 0);
                case ExcelColors.Green1: return Color.FromArgb(0, 128, 0);
                case ExcelColors.Green3: return Color.FromArgb(51, 153, 102);
                case ExcelColors.LightBlue: return Color.FromArgb(51, 102, 255);
                case ExcelColors.Pink2: return Color.FromArgb(255, 153, 204);
                case ExcelColors.Pink3: return Color.FromArgb(255, 0, 255);
                case ExcelColors.Violet4: return Color.FromArgb(128, 0, 128);
                case ExcelColors.Yellow3: return Color.FromArgb(255, 255, 0);
                case ExcelColors.YellowGreen: return Color.FromArgb(153, 204, 0);
            }
            return Color.White;
        }
    }
}
