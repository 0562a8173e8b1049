namespace MapTiles
{
	/// <summary>
	/// This class stores the tile array from a topmap and allows you to retreive/modify its content easily.
	/// </summary>
	public class TileGrid
	{
	    private int height;
        private int horizontalSectionCount;  // amount of sections on the axe X
        private int sectionWidth;            // width in tiles of a section.
        private PixelAccessor pixelAccessor;
        /// <summary>
        /// Tiles are stored row by row, width tiles per row, so a world tile (x, y) sits at index
        /// x + y * width.
        /// </summary>
        private Tile[] tiles;
        private int verticalSectionCount;    // amount of sections on the axe Y
        private int sectionHeight;           // height in tiles of a section.
        private int width;

	    /// <summary>
	    /// Returns the height of the map (in tiles).
	    /// </summary>
	    public int Height
	    {
	        get { return this.height; }
	    }


	    /// <summary>
	    /// Returns the number of sections on the axe Y
	    /// </summary>
	    public int SectionRows
	    {
	        get { return this.verticalSectionCount; }
	    }


	    /// <summary>
	    /// Returns the width of one section (in tiles).
	    /// </summary>
	    public int SectionWidth
	    {
	        get { return this.sectionWidth; }
	    }

	    /// <summary>
	    /// Get the current tile
	    /// </summary>
	    /// <param name="index">index in a 1D int array </param>
	    /// <returns>The tile at the specified index position.</returns>
	    public Tile this[int index]
	    {
	        get { return this.tiles[index]; }
	        set { this.tiles[index] = value; }
	    }


	    /// <summary>
		/// Get the current tile
		/// </summary>
		/// <param name="sectionX">value included between 0 and the value of SectionColumns </param>
		/// <param name="sectionY">value included between 0 and the value of SectionRows </param>
		/// <param name="x">tile position on the X axe in the section </param>
		/// <param name="y">tile position on the y axe in the section </param>
		/// <returns>The tile at the specified section and position in the specified section.</returns>
		public Tile this[int sectionX, int sectionY, int x, int y]
		{
			get
			{
				// World row is sectionY * sectionHeight + y and world column is sectionX *
				// sectionWidth + x. With 64x64 sections and width = 256, section (1, 2) tile (3, 5)
				// gives 133 * 256 + 67 = 34115. x and y are not checked against the section size,
				// so an oversized x lands in the next section or wraps into the next row.
				int indexInTileArray = (sectionY * this.sectionHeight + y) * this.width +
				                       (sectionX * this.sectionWidth + x);
				return this.tiles[indexInTileArray];
			}
            
            set
			{
				int indexInTileArray = (sectionY * this.sectionHeight + y) * this.width +
				                       (sectionX * this.sectionWidth + x);
				
                this.tiles[indexInTileArray] = value;
			}
		}
		
		/// <summary>
		/// Get the current tile
		/// </summary>
		/// <param name="x">tile position on the X axe in the world </param>
		/// <param name="y">tile position on the y axe in the world </param>
		/// <returns>The tile at the specified position.</returns>
		public Tile this[int x, int y]
		{
			get
			{
				// No per-axis check: with width = 256, (256, 0) reads the same tile as (0, 1); only an
				// index past the array throws.
				int indexInTileArray = x + y * this.width;
				return this.tiles[indexInTileArray];
			}
		    set
			{
				int indexInTileArray = x + y * this.width;
                
				this.tiles[indexInTileArray] = value;
			}
		}

		/// <summary>
		/// Get or set the tile in the specified section
		/// </summary>
		/// <param name="sectionIndex">index of the section, counted row by row</param>
		/// <param name="x">tile position on the X axe in the section</param>
		/// <param name="y">tile position on the Y axe in the section</param>
		/// <returns> The tile at the specified position</returns>
		public Tile this[int sectionIndex, int x, int y]
		{
			get
			{
				// Sections are numbered row by row: with 4 section columns, index 9 is column 1,
				// row 2.
				int sectionX = sectionIndex % this.horizontalSectionCount;
				int sectionY = sectionIndex / this.horizontalSectionCount;
				return this[sectionX, sectionY, x, y];
			}
			set
			{
				int sectionX = sectionIndex % this.horizontalSectionCount;
				int sectionY = sectionIndex / this.horizontalSectionCount;
				this[sectionX, sectionY, x, y] = value;
			}
		}
		
		/// <summary>
		/// Returns an accessor over each tiles of this map.
		/// </summary>
		public PixelAccessor Accessor
		{
			get { return this.pixelAccessor; }
		}

	    /// <summary>
	    /// Returns the number of sections on the axe X
	    /// </summary>
	    public int SectionColumns
	    {
	        get { return this.horizontalSectionCount; }
	    }

	    /// <summary>
	    /// Returns the height of one section (in tiles).
	    /// </summary>
	    public int SectionHeight
	    {
	        get { return this.sectionHeight; }
	    }

	    /// <summary>
	    /// Returns the width of the map (in tiles).
	    /// </summary>
	    public int Width
	    {
	        get { return this.width; }
	    }


	    /// <summary>
		/// Creates a map.
		/// </summary>
		/// <param name="width"> map width</param>
		/// <param name="height">map height</param>
		/// <param name="sectionWidth">width of a section</param>
		/// <param name="sectionHeight">height of a section</param>
		public TileGrid(int width, int height, int sectionWidth, int sectionHeight)
		{
			this.width = width;
			this.height = height;
			this.sectionHeight = sectionHeight;
			this.sectionWidth = sectionWidth;
		    // Integer division: a 100-tile width with 32-tile sections gives 3 columns and leaves
		    // the last 4 tiles outside any section. A section size of 0 throws
		    // DivideByZeroException.
		    this.verticalSectionCount = height / sectionHeight;
		    this.horizontalSectionCount = width / sectionWidth;
			// Every slot holds default(Tile) until a loader fills it.
			this.tiles = new Tile[width*height];
			this.pixelAccessor = new PixelAccessor(this);
		}
	}

}
