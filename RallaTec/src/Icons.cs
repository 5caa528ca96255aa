using System.Drawing;

/// <summary>
/// Stand-in for the program's icon art, which is missing: every icon is a blank 16 x 16
/// placeholder.
/// </summary>
public static class Icons
{
    public static readonly Image SmallInfo = new Bitmap(8, 8);
    public static readonly Image CommentIndicator = new Bitmap(5, 5);
    public static readonly Image Settings = new Bitmap(16, 16);
    public static readonly Image Unlock = new Bitmap(16, 16);
    public static readonly Image MultiCalc = new Bitmap(16, 16);
    public static readonly Image ExemptedChild = new Bitmap(16, 16);
    public static readonly Image Lock = new Bitmap(16, 16);
    public static readonly Image MandatoryField = new Bitmap(8, 8);
    public static readonly Image ShowExtendedLinks = new Bitmap(16, 16);
    public static readonly Image Delete = new Bitmap(16, 16);
}

/// <summary>
/// Stand-in for the program's toolbar and background art, which is missing: blank placeholders.
/// </summary>
public static class ImageResources
{
    public static readonly Image application_go = new Bitmap(16, 16);
    public static readonly Image arrow_right = new Bitmap(16, 16);
    public static readonly Image Validate = new Bitmap(16, 16);
    public static readonly Image find = new Bitmap(16, 16);
    public static readonly Image settingsscreennew = new Bitmap(32, 32);
}
