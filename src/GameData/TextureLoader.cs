/*
 * Loads a PNG texture from the resources folder, picks a subfolder from the first letters of the
 * lowercased name, and sets nearest filtering.
 */
using System;
using Sce.PlayStation.Core.Graphics;

namespace PSSRockBoshers.GameData
{
	public class TextureLoader
	{
		/// <summary>
		/// Rounds up to a power of two: 100 gives 128, and 64 stays 64.
		/// </summary>
		private static int pow2( int number )
		{
			for( int i = 0; i < 32; ++i )
			{
				if( number == (1 << i) )
					return number;

				if( (number > (1 << i)) && (number < (1 << (i+1))) )
					return (1 << (i+1));
			}
			return number;
		}
		
		public static Texture2D Load( string fileName )
		{
			Texture2D image = null;
			int indexOfDotPNG = fileName.LastIndexOf(".");
			string fn = fileName.ToLower();
			string directory = fn[0].ToString() + "/";
			// 'Boulder' goes to bo/, 'SR_Gate' to sr_1/ because 'g' comes before 'h', 'sr_wall' to
			// sr_2/, and 'ball' to b/.
			if( 'b' == fn[0] && 'o' == fn[1] )
			{
				directory= "bo/";
			}
			else if( ('s' == fn[0]) && ('r' == fn[1]) && ('_' == fn[2]) )
			{
				if( fn[3] < 'h' )
					directory = "sr_1/";
				else
					directory = "sr_2/";
			}
			
			// A name without a dot gets .png appended; a name with a dot is used lowercased.
			if( -1 == indexOfDotPNG )
			{
				image = new Texture2D( "/Application/resources/" + directory + fn + ".png", false );
			}
			else
			{
				image = new Texture2D( "/Application/resources/" + directory + fn, false );
			}
			image.SetFilter( TextureFilterMode.Nearest );
			return image;
		}
	}
}
