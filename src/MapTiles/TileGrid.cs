namespace MapTiles
{
	/// <summary>
	/// This class stores the tile array from a topmap and allows you to retreive/modify its content easily.
	/// </summary>
	public class TileGrid
	{
	    private int h;
        private int horizontalSectionCount;  // amount of sections on the axe X
        private int sectionSize;             // width in tiles of a section.
        private PixelAccessor myTileInfoIterator;
        /// <summary>
        /// Tiles are stored row by row, w tiles per row, so a world tile (x, y) sits at index x + y
        /// * w.
        /// </summary>
        private Tile[] tiles;
        private int verticalSectionCount;    // amount of sections on the axe Y
        private int sectionHeight;           // height in tiles of a section.
        private int w;

	    /// <summary>
	    /// Returns the height of the map (in tiles).
	    /// </summary>
	    public int Height
	    {
	        get { return this.h; }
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
	        get { return this.sectionSize; }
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
				// sectionSize + x. With 64x64 sections and w = 256, section (1, 2) tile (3, 5)
				// gives 133 * 256 + 67 = 34115. x and y are not checked against the section size,
				// so an oversized x lands in the next section or wraps into the next row.
				int indexInTileArray = (sectionY * this.sectionHeight + y) * this.w +
				                       (sectionX * this.sectionSize + x);
				return this.tiles[indexInTileArray];
			}
            
            set
			{
				int indexInTileArray = (sectionY * this.sectionHeight + y) * this.w +
				                       (sectionX * this.sectionSize + x);
				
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
				// No per-axis check: with w = 256, (256, 0) reads the same tile as (0, 1); only an
				// index past the array throws.
				int indexInTileArray = x + y * this.w;
				return this.tiles[indexInTileArray];
			}
		    set
			{
				int indexInTileArray = x + y * this.w;
                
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
				int inSectionX = sectionIndex % this.horizontalSectionCount;
				int inSectionY = sectionIndex / this.horizontalSectionCount;
				return this[inSectionX, inSectionY, x, y];
			}
			set
			{
				int inSectionX = sectionIndex % this.horizontalSectionCount;
				int inSectionY = sectionIndex / this.horizontalSectionCount;
				this[inSectionX, inSectionY, x, y] = value;
			}
		}
		
		/// <summary>
		/// Returns an accessor over each tiles of this map.
		/// </summary>
		public PixelAccessor Accessor
		{
			get { return this.myTileInfoIterator; }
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
	        get { return this.w; }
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
			this.w = width;
			this.h = height;
			this.sectionHeight = sectionHeight;
			this.sectionSize = sectionWidth;
		    // Integer division: a 100-tile width with 32-tile sections gives 3 columns and leaves
		    // the last 4 tiles outside any section. A section size of 0 throws
		    // DivideByZeroException.
		    this.verticalSectionCount = height / sectionHeight;
		    this.horizontalSectionCount = width / sectionWidth;
			// Every slot holds default(Tile) until a loader fills it.
			this.tiles = new Tile[width*height];
			this.myTileInfoIterator = new PixelAccessor(this);
		}
	}

}
