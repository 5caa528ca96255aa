using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

/// <summary>
/// Turns images into icons, and gives the icon of a fact's value type.
/// </summary>
public static class IconConverter
{
    private static readonly Dictionary<Image, Icon> icons = new Dictionary<Image, Icon>();

    /// <summary>The icon of the value type's image.</summary>
    public static Icon ForItemType(CodeTables.McaValueTypeCode itemType, string balanceType, object calculated)
    {
        return GetIcon((Image)CodeTables.mcaValueTypeIconMap[itemType]);
    }

    /// <summary>An icon with the image's picture, made once for each image.</summary>
    public static Icon GetIcon(Image image)
    {
        Icon icon;
        if (!icons.TryGetValue(image, out icon))
        {
            using (MemoryStream png = new MemoryStream())
            using (MemoryStream ico = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(ico))
            {
                image.Save(png, ImageFormat.Png);
                // An icon file holding one PNG picture: the header, one directory entry, the PNG.
                writer.Write((short)0);
                writer.Write((short)1);
                writer.Write((short)1);
                writer.Write((byte)image.Width);
                writer.Write((byte)image.Height);
                writer.Write((short)0);
                writer.Write((short)1);
                writer.Write((short)32);
                writer.Write((int)png.Length);
                writer.Write(22);
                writer.Write(png.ToArray());
                writer.Flush();
                ico.Position = 0;
                icon = new Icon(ico);
            }
            icons[image] = icon;
        }
        return icon;
    }
}
