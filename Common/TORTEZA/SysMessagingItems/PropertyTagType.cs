namespace TORTEZA.SysMessagingItems
{
	/// <summary>
	/// Data type of an image property item (System.Drawing.Imaging.PropertyItem.Type), as the
	/// EXIF/TIFF specification numbers them.
	/// </summary>
	public enum PropertyTagType
	{
		Byte=1,
		ASCII=2,
		Int16=3,
		Int32=4,
		Rational=5,
		Undefined=7,
		SLONG=9,
		SRational=10
	}

	/// <summary>
	/// Id of an image property item (System.Drawing.Imaging.PropertyItem.Id) that ImageItem reads.
	/// </summary>
	public enum PropertyTagId
	{
		GpsLatitudeRef=0x0001,
		GpsLongitudeRef=0x0003,
		NewSubfileType=0x00FE,
		ImageWidth=0x0100,
		ImageHeight=0x0101,
		DateTime=0x0132,
		ExifIFD=0x8769,
		ColorSpace=0xA001
	}
}
