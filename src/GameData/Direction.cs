/*
 * Maps the eight directions, built as bit flags where a diagonal is the OR of two side bits, to
 * and from indices 0 to 7 running clockwise from Up. getDirAsIndex and getDirFromIndex undo each
 * other over those eight values, and anything else falls back to index 0 or Up.
 */
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData
{
    /**
     * Instead of up / down / left / right have directions in 45 degree sweeps.
     * Clockwise up is easier and strightforward to process if we use hexadectical for each direction,
     * and can use bit manipulation.
     **/
    public class Direction
    {
    	/// <summary>
    	/// Diagonals reuse the side bits, so UpRight is 0x0003; None has no bit set and no index of
    	/// its own.
    	/// </summary>
    	public enum Directions
    	{
    	    None    = 0x0000,
    	    Up      = 0x0001,
    	    Right   = 0x0002,
    	    Down    = 0x0004,
    	    Left    = 0x0008,
    	    UpRight   = Up   | Right,
    	    DownRight = Down | Right,
    	    DownLeft  = Down | Left,
    	    UpLeft    = Up   | Left
    	}
    	
        /// <summary>
        /// Lookup table in clockwise order, so an entry's position is the index getDirAsIndex
        /// returns for it; for example, entry 3 is Right|Down.
        /// </summary>
        private static Directions[] dir = new Directions[8]
        {
            Directions.Up,
            Directions.Up   | Directions.Right,
            Directions.Right,
            Directions.Right| Directions.Down,
            Directions.Down,
            Directions.Down | Directions.Left,
            Directions.Left,
            Directions.Left | Directions.Up

        };

        // static methods
        public static int getDirAsIndex( Directions dir )
        {
            switch( dir )
            {
                case Directions.Up: return 0;
                case Directions.Up | Directions.Right:  return 1;
                case Directions.Right: return 2;
                case Directions.Right | Directions.Down: return 3;
                case Directions.Down: return 4;
                case Directions.Down | Directions.Left: return 5;
                case Directions.Left: return 6;
                case Directions.Left | Directions.Up: return 7;
            }
            // None, or any mix not in the table such as Up|Down (0x0005), maps to 0, the same
            // index as Up.
            return 0;
        }

        public static Directions getDirFromIndex( int index )
        {
            // Out-of-range indices such as 8 or -1 return Up instead of throwing.
            if ( index > -1 && index < 8 )
            {
                return dir[index];
            }
            return Directions.Up;
        }
    }
}
