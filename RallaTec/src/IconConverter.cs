using System.Collections.Generic;
using System.Drawing;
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
            Bitmap bitmap = new Bitmap(image);
            int maskStride = ((bitmap.Width + 31) / 32) * 4;
            using (MemoryStream ico = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(ico))
            {
                // An icon file with one 32-bit picture: the header, one directory entry, then the
                // bitmap header, the pixels bottom-up and an empty transparency mask.
                int size = 40 + bitmap.Width * bitmap.Height * 4 + maskStride * bitmap.Height;
                writer.Write((short)0);
                writer.Write((short)1);
                writer.Write((short)1);
                writer.Write((byte)bitmap.Width);
                writer.Write((byte)bitmap.Height);
                writer.Write((short)0);
                writer.Write((short)1);
                writer.Write((short)32);
                writer.Write(size);
                writer.Write(22);
                writer.Write(40);
                writer.Write(bitmap.Width);
                writer.Write(bitmap.Height * 2);
                writer.Write((short)1);
                writer.Write((short)32);
                writer.Write(new byte[24]);
                for (int y = bitmap.Height - 1; y >= 0; y--)
                {
                    for (int x = 0; x < bitmap.Width; x++)
                    {
                        writer.Write(bitmap.GetPixel(x, y).ToArgb());
                    }
                }
                writer.Write(new byte[maskStride * bitmap.Height]);
                writer.Flush();
                ico.Position = 0;
                icon = new Icon(ico);
            }
            icons[image] = icon;
        }
        return icon;
    }
}
