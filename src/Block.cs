using System;
using System.ComponentModel;

namespace AlienAbductionMissionPakEditor
{
	/// <summary>
	/// Defines a block.
	/// </summary>
	[Serializable(), DefaultProperty("Type")]
	public class Block
    {
		/// <summary>
		/// The types of blocks.
		/// </summary>
        public enum BlockType
        {
			/// <summary>Standard block.</summary>
			BlockStandard		     =  0,
        }

		/// <summary>
		/// The visual appearance of the block.
		/// I suspect any int value may be used and some integers have non-block
		/// related effects in the game.
		/// </summary>
        public enum BlockModel
        {
			/// <summary>The standard block.</summary>
			standard_block					 ,
			/// <summary>Pointy ring.</summary>
			block2b							 ,
			/// <summary>Diamond ring (thin).</summary>
			block3							 ,
			/// <summary>Diamond ring (medium).</summary>
			block6							 ,
			/// <summary>Diamond ring (thick).</summary>
			block7							 ,
			/// <summary>Circle of circles.</summary>
			block8							 ,
			/// <summary>Birds.</summary>
			block9							 ,
			/// <summary>Ring of star like things.</summary>
			block10							 ,
			/// <summary>Diamond ring (extra thick).</summary>
			block11							 ,
			/// <summary>Circle of ball like ships.</summary>
			block12							 ,
			/// <summary>Model of lighting barrier acting as an obstacle (BROKEN).</summary>
			block13							 ,
        }

        /// <summary>
        /// There is no setter, so every block keeps BlockStandard.
        /// </summary>
        private BlockType		  blockType	    	= BlockType.BlockStandard;
        /// <summary>
        /// Each block starts with its own Position object. The setter replaces the reference, so
        /// assigning one Position to two blocks makes them share it.
        /// </summary>
        private Position	      position		    = new Position();
        /// <summary>
        /// The BlockModel values are implicit, from 0 to 10 in declaration order. Reordering or
        /// inserting members changes the stored numbers.
        /// </summary>
        private BlockModel		    blockModel		= BlockModel.standard_block;
		/// <summary>
		/// Each block gets a separate colour instance by default. Assigned colours are shared by
		/// reference.
		/// </summary>
		private RGBAColour		       colour		= new RGBAColour();
        
		/// <summary>
		/// Construct and initialise a new instance of <tt>Block</tt>.
		/// </summary>
		public Block()
        {
        }

		/// <summary>
		/// Gets the type of this block.
		/// There is only one type of block (BlockStandard).
		/// </summary>
		[Description("The type of block."), Category("Misc")]
		public BlockType Type{ get{ return blockType;} }

		/// <summary>
		/// Gets and sets the position of the block.
		/// </summary>
		[Description("The position of the block relative to the lightning barrier."), MergableProperty(false), Category("Layout")]
		public Position Position
		{
			get{ return position;}
			set{ position = value;}
		}

		/// <summary>
		/// Gets and sets the model used to draw the block.
		/// </summary>
		[Description("The model used when drawing the block."), Category("Appearance")]
		public BlockModel Model
		{
			get{ return blockModel;}
			set{ blockModel = value;}
		}

        /// <summary>
        /// Gets and sets the RGBA colour of the block.
        /// </summary>
        [Description("The colour of the block."), Category("Appearance"), Editor(typeof(RGBAColourEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public RGBAColour Colour
        {
            get { return colour; }
            set { colour = value; }
        }
    }
}
