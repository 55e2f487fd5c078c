using System;

namespace SYSALIN.Controls.Grid.Container
{
	/// <summary>
	/// Summary description for TileEventArgs.
	/// </summary>
	public class TileEventArgs : System.EventArgs
	{
		private Tile tile;

		public Tile Tile
		{
			get{ return this.tile; }
		}

		public TileEventArgs(Tile tile)
		{
			this.tile = tile;
		}
	}
}
