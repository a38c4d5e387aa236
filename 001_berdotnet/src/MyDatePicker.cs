namespace berdotnet
{
    /// <summary>The windows' local:MyDatePicker: the date picker of dotnetcommon.</summary>
    public class MyDatePicker : Pelretix.Lib.WpfControls.MyDatePicker
    {
    }
}
