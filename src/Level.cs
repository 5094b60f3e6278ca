using System;
using System.ComponentModel;

namespace AlienAbductionMissionPakEditor
{
	/// <summary>
	/// Defines a level.
	/// </summary>
	[Serializable(), DefaultProperty("Background")]
	public class Level
	{
		/// <summary>
		/// The backgrounds.
		/// </summary>
		public enum BackgroundTexture
		{
			/// <summary>Backround 1 (green).</summary>
			background1							  ,
			/// <summary>Backround 2 (blue/purple/pink).</summary>
			background2 						  ,
			/// <summary>Backround 3 (pink/orange).</summary>
			background3 						  ,
		}

        /// <summary>
        /// The background defaults to background1, the value 0. The enum values are implicit, from
        /// 0 to 2 in declaration order.
        /// </summary>
        private BackgroundTexture		        background;
		/// <summary>
		/// The defaults are a width of 100 and a height of 15. The setters accept any float,
		/// including zero, negative or NaN.
		/// </summary>
		private float							 width		= 100;
		private float							 height		=  15;
		/// <summary>
		/// Every colour field gets its own default instance, so editing one colour never changes
		/// another until references are assigned.
		/// </summary>
		private RGBAColour backgroundLayer1Colour	= new RGBAColour();
		private RGBAColour backgroundLayer2Colour	= new RGBAColour();
		private RGBAColour backgroundLayer3Colour	= new RGBAColour();
		private RGBAColour innerLightningBarrierColour = new RGBAColour();
		private RGBAColour outerLightningBarrierColour = new RGBAColour();
		private RGBAColour menuHeaderTopColour = new RGBAColour();
		private RGBAColour menuHeaderBottomColour = new RGBAColour();
		private RGBAColour menuHeaderLineColour = new RGBAColour();
		private RGBAColour menuHeaderFooterColour = new RGBAColour();
		private RGBAColour menuHeaderFooterBorderColour = new RGBAColour();
		/// <summary>
		/// Both collections are created once with the level and exposed without setters. Callers
		/// change their contents but cannot replace them.
		/// </summary>
		private BlockCollection blocks			            = new BlockCollection();
		private TimedEventCollection timedEvents	        = new TimedEventCollection();

		/// <summary>
		/// Construct and initialise a new instance of <tt>Level</tt>.
		/// </summary>
		public Level()
		{
		}
        
		/// <summary>
		/// Gets and sets the RGBA colour of the first background layer.
		/// </summary>
		[Description("The colour of the first background layer."), Category("Appearance"), Editor(typeof(RGBAColourEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public RGBAColour BackgroundLayer1Colour
		{
			get{ return backgroundLayer1Colour;}
			set{ backgroundLayer1Colour = value;}
		}

		/// <summary>
		/// Gets and sets the RGBA colour of the second background layer.
		/// </summary>
		[Description("The colour of the second background layer."), Category("Appearance"), Editor(typeof(RGBAColourEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public RGBAColour BackgroundLayer2Colour
		{
			get{ return backgroundLayer2Colour;}
			set{ backgroundLayer2Colour = value;}
		}

		/// <summary>
		/// Gets and sets the RGBA colour of the third background layer.
		/// </summary>
		[Description("The colour of the third background layer."), Category("Appearance"), Editor(typeof(RGBAColourEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public RGBAColour BackgroundLayer3Colour
		{
			get{ return backgroundLayer3Colour;}
			set{ backgroundLayer3Colour = value;}
		}

		/// <summary>
		/// Gets and sets the RGBA colour of the inner lightning barrier.
		/// </summary>
		[Description("The colour of the inner lightning barrier stream."), Category("Appearance"), Editor(typeof(RGBAColourEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public RGBAColour InnerLightningBarrierColour
		{
			get{ return innerLightningBarrierColour;}
			set{ innerLightningBarrierColour = value;}
		}

		/// <summary>
		/// Gets and sets the RGBA colour of the outer lightning barrier.
		/// </summary>
		[Description("The colour of the outer lightning barrier stream."), Category("Appearance"), Editor(typeof(RGBAColourEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public RGBAColour OuterLightningBarrierColour
		{
			get{ return outerLightningBarrierColour;}
			set{ outerLightningBarrierColour = value;}
		}

		
		/// <summary>
		/// Gets and sets the RGBA colour of the top of the menu header.
		/// </summary>
		[Description("The colour of the top of the menu header."), Category("Appearance"), Editor(typeof(RGBAColourEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public RGBAColour MenuHeaderTopColour
		{
			get{ return menuHeaderTopColour;}
			set{ menuHeaderTopColour = value;}
		}

		/// <summary>
		/// Gets and sets the RGBA colour of the bottom of the menu header.
		/// </summary>
		[Description("The colour of the bottom of the menu header."), Category("Appearance"), Editor(typeof(RGBAColourEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public RGBAColour MenuHeaderBottomColour
		{
			get{ return menuHeaderBottomColour;}
			set{ menuHeaderBottomColour = value;}
		}


		/// <summary>
		/// Gets and sets the RGBA colour of the menu footer.
		/// </summary>
		[Description("The colour of the menu footer."), Category("Appearance"), Editor(typeof(RGBAColourEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public RGBAColour MenuHeaderFooterColour
		{
			get{ return menuHeaderFooterColour;}
			set{ menuHeaderFooterColour = value;}
		}

		/// <summary>
		/// Gets and sets the RGBA colour of menu footer border.
		/// </summary>
		[Description("The colour of the menu footer border."), Category("Appearance"), Editor(typeof(RGBAColourEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public RGBAColour MenuHeaderFooterBorderColour
		{
			get{ return menuHeaderFooterBorderColour;}
			set{ menuHeaderFooterBorderColour = value;}
		}
		/// <summary>
		/// Gets and sets the width of the level.
		/// </summary>
		[Description("The length of the level."), Category("Layout")]
		public float Width
		{
			get{ return width;}
			set{ width = value;}
		}

		/// <summary>
		/// Gets and sets the height of the level.
		/// This affects the height of the lighting barrier.
		/// </summary>
		[Description("The height of the level."), Category("Layout")]
		public float Height
		{
			get{ return height;}
			set{ height = value;}
		}

		/// <summary>
		/// Gets and sets the texture name to use for the background.
		/// </summary>
		[Description("The name of the texture to use for the backgorund."), Category("Appearance")]
		public BackgroundTexture Background
		{
			get{ return background;}
			set{ background = value;}
		}

		/// <summary>
		/// Gets the collection of block objects (that make up the lighting barrier).
		/// </summary>
		[Description("The blocks."), Category("Misc"), Browsable(false)]
		public BlockCollection Blocks{ get{ return blocks;} }

		/// <summary>
		/// Gets the list of timed events.
		/// </summary>
		[Description("A list of timed events."), Category("Misc"), Browsable(false)]
		public TimedEventCollection TimedEvents{ get{ return timedEvents;} }
	}
}
