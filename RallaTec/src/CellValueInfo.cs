/*
 * Holds display details for one cell value (a value type code, an image, a caption, a description,
 * a format string and an index), each read and written through a plain get/set method pair with no
 * checks.
 */
using System.Windows.Forms;
using System.Drawing;


public sealed class CellValueInfo
{
    private CodeTables.McaValueTypeCode _ValueType;
	private Image _Image;
	private string _Caption;
	private string _Description;
    private string _Format;
    private int _Index;

	/// <summary>
	/// Nothing is initialized, so until set, the image and strings are null, the index is 0 and the
	/// type code holds its enum's default value.
	/// </summary>
	public CellValueInfo()
	{
	}

    public CodeTables.McaValueTypeCode GetValueTypeCode()
	{
        return _ValueType;
	}

    public void SetValueTypeCode(CodeTables.McaValueTypeCode value)
	{
        _ValueType = value;
	}

	public Image GetImage()
	{
		return _Image;
	}

	public void SetImage(Image value)
	{
		_Image = value;
	}

	public string GetCaption()
	{
		return _Caption;
	}

	public void SetCaption(string value)
	{
		_Caption = value;
	}

	public string GetDescription()
	{
		return _Description;
	}

	public void SetDescription(string value)
	{
		_Description = value;
	}

	public string GetFormat()
	{
		return _Format;
	}

	public void SetFormat(string value)
	{
		_Format = value;
	}

    public int GetIndex()
    {
        return _Index;
    }

    /// <summary>
    /// Any int is stored as given, including negatives.
    /// </summary>
    public void SetIndex(int value)
    {
        _Index = value;
    }
}
