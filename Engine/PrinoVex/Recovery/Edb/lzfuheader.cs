namespace PrinoVex.Recovery.Edb
{
	/// <summary>
	/// Header of a compressed RTF stream (MS-OXRTFCP): compressed size, raw size, magic
	/// ("LZFu" compressed or "MELA" uncompressed) and CRC.
	/// </summary>
	internal struct lzfuheader
	{
		internal uint cbSize;
		internal uint cbRawSize;
		internal uint dwMagic;
		internal uint dwCRC;
	}
}
