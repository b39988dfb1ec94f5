/*
 * Finds routes across a room laid out as a grid of 8-pixel squares, using one shared instance.
 * createRoom must run first to size the open/closed grid and the occupancy grid, and openSquare
 * then marks fixed walls. buildPath clears occupancy, stamps the footprint of every blocking
 * object except on the destination square, then keeps asking a pooled RouteNode tree to expand
 * toward the target, while isExitOpen decides which neighbour moves are allowed. Only one search
 * runs per frame until resetForFrame is called. storePath copies a found route into nodes the
 * caller supplied, start first.
 */
using PSSRockBoshers.GameData.Room;
using PSSRockBoshers.GameData.Sprite;
using System;
using System.Collections.Generic;
using System.Linq;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace PSSRockBoshers.GameData
{
public class PathFinder
{
    public int MinX
    {
        get { return m_MinX; }
    }

    public int MaxX
    {
        get { return m_MaxX; }
    }

    public int MinY
    {
        get { return m_MinY; }
    }

    public int MaxY
    {
        get { return m_MaxY; }
    }

    private int m_MinX = 0;
    /// <summary>
    /// Defaults until createRoom runs. The maxima are exclusive bounds in squares and are used by
    /// every range check below.
    /// </summary>
    private int m_MaxX = 12;
    private int m_MinY = 0;
    private int m_MaxY = 12;

    /// <summary>
    /// Room whose ObjectInstList buildPath scans for obstacles.
    /// </summary>
    private RoomInstance m_RoomInstance = null;

    public enum SquareState
    {
    	eClosed,
    	eOpen
    };
    
    /// <summary>
    /// Same bit layout as Direction.Directions but a separate enum type, so moving a value between
    /// the two needs a cast.
    /// </summary>
    public enum Directions
    {
    	eNone       = 0x0000,
        eUp         = 0x0001,
        eRight      = 0x0002,
        eDown       = 0x0004,
        eLeft       = 0x0008,
        eUpRight    = eUp   |   eRight,
        eDownRight  = eDown |   eRight,
        eDownLeft   = eDown |   eLeft,
        eUpLeft     = eUp   |   eLeft
    };

    /// <summary>
    /// Indexed [y][x]; holds the fixed open/closed state set by openSquare.
    /// </summary>
    private SquareState[][] m_RoomStates = null;
    /// <summary>
    /// Indexed [y][x]; rebuilt by each buildPath call to mark squares covered by other objects.
    /// </summary>
    private bool[][] m_RoomInUse = null;
    private static PathFinder m_PathFinderInstance = null;
    
    private List<RouteNode> m_Path = new List<RouteNode>();

    private PathFinder()
    {
    }
    
    public static PathFinder getInstance()
    {
        if ( null == m_PathFinderInstance )
        {
            m_PathFinderInstance = new PathFinder();
        }
        return m_PathFinderInstance;
    }
    
    // Our graph is updated every frame, but we dont want to do a full
    private int m_NumPathsThisFrame = 0;
    
    /// <summary>
    /// Must be called every frame, or buildPath refuses every request after the first.
    /// </summary>
    public void resetForFrame()
    {
        m_NumPathsThisFrame = 0;
    }

    /// <summary>
    /// Allocates both grids as ySize rows of xSize squares, all open and unused, replacing any
    /// earlier grid. It must run before isExitOpen, buildPath and debugRender, which index these
    /// arrays without null checks.
    /// </summary>
    public void createRoom( int xSize, int ySize, RoomInstance roomInstance )
    {
        m_MinX = 0;
        m_MinY = 0;
        m_MaxX = xSize;
        m_MaxY = ySize;
        m_RoomInstance = roomInstance;

        m_RoomStates = new SquareState[ySize][];
        for ( int y = 0; y < ySize; ++y )
        {
            m_RoomStates[ y ] = new SquareState[ xSize ];
            for ( int x = 0; x < xSize; ++x )
            {
                m_RoomStates[ y ][ x ] = SquareState.eOpen;
            }
        }

        m_RoomInUse = new bool[ySize][];
        for ( int y = 0; y < ySize; ++y )
        {
            m_RoomInUse[ y ] = new bool[ xSize ];
            for ( int x = 0; x < xSize; ++x )
            {
                m_RoomInUse[ y ][ x ] = false;
            }
        }
    }

    public void openSquare( int x, int y, bool open )
    {
        if ( null != m_RoomStates )
        {
            // Squares out of range are ignored without error.
            if ( x >= m_MinX && x < m_MaxX && y >= m_MinY && y < m_MaxY )
            {
                m_RoomStates[ y ][ x ] = (open ? SquareState.eOpen : SquareState.eClosed );
            }
        }
    }

    /// <summary>
    /// A move is open only if the target square is in bounds, open and unoccupied. Diagonals also
    /// need both side neighbours free, so a route can't cut a corner: eUpRight from (3,3) needs
    /// (3,2), (4,3) and (4,2). eNone returns false. The start square x,y itself is not
    /// range-checked.
    /// </summary>
    public bool isExitOpen( int x, int y, Directions direction )
    {
        bool isOpen = false;
        switch( direction )
        {
            case Directions.eUp:
            {
                // getInstance() returns this same singleton, so this reads this object's
                // m_RoomInUse.
                if ( y > 0 && m_RoomStates[ y - 1 ][ x ] == SquareState.eOpen && !( getInstance().inUse( x, y - 1 ) ) )
                {
                    isOpen = true;
                }
            }
            break;
            case Directions.eRight:
            {
                if ( x < (m_MaxX - 1) && m_RoomStates[ y ][ x + 1 ] == SquareState.eOpen && !( getInstance().inUse( x + 1, y ) ) )
                {
                    isOpen = true;
                }
            }
            break;
            case Directions.eDown:
            {
                if ( y < (m_MaxY - 1) && m_RoomStates[ y + 1 ][ x ] == SquareState.eOpen && !( getInstance().inUse( x, y + 1 ) ) )
                {
                    isOpen = true;
                }
            }
            break;
            case Directions.eLeft:
            {
                if ( x > 0 && m_RoomStates[ y ][ x - 1 ] == SquareState.eOpen && !( getInstance().inUse( x - 1, y ) ) )
                {
                    isOpen = true;
                }
            }
            break;
            case Directions.eUpRight:
            {
                if ( y > 0 && x < (m_MaxX - 1) 
                    && m_RoomStates[ y - 1 ][ x ] == SquareState.eOpen 
                    && m_RoomStates[ y ][ x + 1 ] == SquareState.eOpen 
                    && m_RoomStates[ y - 1 ][ x + 1 ] == SquareState.eOpen 
                    && !( getInstance().inUse( x, y - 1 ) )
                    && !( getInstance().inUse( x + 1, y ) )
                    && !( getInstance().inUse( x + 1, y - 1 ) ) )
                {
                    isOpen = true;
                }
            }
            break;
            case Directions.eDownRight:
            {
                if ( y < (m_MaxY - 1) && x < (m_MaxX - 1) 
                    && m_RoomStates[ y + 1 ][ x ] == SquareState.eOpen 
                    && m_RoomStates[ y ][ x + 1 ] == SquareState.eOpen 
                    && m_RoomStates[ y + 1 ][ x + 1 ] == SquareState.eOpen 
                    && !( getInstance().inUse( x, y + 1 ) )
                    && !( getInstance().inUse( x + 1, y ) )
                    && !( getInstance().inUse( x + 1, y + 1 ) ) )
                {
                    isOpen = true;
                }
            }
            break;
            case Directions.eDownLeft:
            {
                if ( y < (m_MaxY - 1) && x > 0
                    && m_RoomStates[ y + 1 ][ x ] == SquareState.eOpen 
                    && m_RoomStates[ y ][ x - 1 ] == SquareState.eOpen 
                    && m_RoomStates[ y + 1 ][ x - 1 ] == SquareState.eOpen 
                    && !( getInstance().inUse( x, y + 1 ) )
                    && !( getInstance().inUse( x - 1, y ) )
                    && !( getInstance().inUse( x - 1, y + 1 ) ) )
                {
                    isOpen = true;
                }
            }
            break;
            case Directions.eUpLeft:
            {
                if ( y > 0 && x > 0
                    && m_RoomStates[ y - 1 ][ x ] == SquareState.eOpen 
                    && m_RoomStates[ y ][ x - 1 ] == SquareState.eOpen 
                    && m_RoomStates[ y - 1 ][ x - 1 ] == SquareState.eOpen 
                    && !( getInstance().inUse( x, y - 1 ) )
                    && !( getInstance().inUse( x - 1, y ) )
                    && !( getInstance().inUse( x - 1, y - 1 ) ) )
                {
                    isOpen = true;
                }
            }
            break;
        }

        return isOpen;
    }

    /// <summary>
    /// Reads as not in use if the square is out of range or no grid exists yet.
    /// </summary>
    public bool inUse( int x, int y )
    {
        if ( null != m_RoomInUse )
        {
            if ( x >= m_MinX && x < m_MaxX && y >= m_MinY && y < m_MaxY )
            {
                return m_RoomInUse[ y ][ x ];
            }
        }
        return false;
    }

    public void setInUse( int x, int y )
    {
        if ( null != m_RoomInUse )
        {
            if ( x >= m_MinX && x < m_MaxX && y >= m_MinY && y < m_MaxY )
            {
                m_RoomInUse[ y ][ x ] = true;
            }
        }
    }

    private RouteNode[] m_PathNodesList = null; // List of nodes, max capacity is maxNumPathListNodes - used to store the path not allocated each frame.
    /// <summary>
    /// Next free slot in m_PathNodesList; storePath moves it forward.
    /// </summary>
    private int         m_PathNodesCount = 0;
    private int         m_PathNodesMax = 0;

    /// <summary>
    /// Returns true if the destination was reached or equals the start. Returns false if no route
    /// was found or this frame's one search is already used. A non-zero dontOverlap stops objects
    /// sharing the seeker's InflictDamageAs value from blocking. pathList and pathListNodes are
    /// kept so storePath can fill them later.
    /// </summary>
    public bool buildPath( int startX, int startY, int destX, int destY, int dontOverlap, RoomObjectInstance seeker, List<RouteNode> pathList, RouteNode[] pathListNodes, int maxNumPathListNodes )
    {
        // The output list is cleared before the frame-limit check, so a refused call still leaves
        // it empty.
        m_Path = pathList;
        m_Path.Clear();

        m_PathNodesList = pathListNodes;
        m_PathNodesCount = 0;
        m_PathNodesMax = maxNumPathListNodes;

        // Only one search per frame; resetForFrame clears the counter.
        if ( m_NumPathsThisFrame >= 1 )
            return false;
        m_NumPathsThisFrame++;

        // This still counts toward the frame limit even though no search runs and the path stays
        // empty.
        if ( ( startX == destX ) && ( startY == destY ) )
        {
            // already here, return true.
            return true;
        }

        // Don't search the target as we want to keep that
        for ( int y = 0; y < m_MaxY; ++y )
        {
            for ( int x = 0; x < m_MaxX; ++x )
            {
                m_RoomInUse[ y ][ x ] = false;
            }
        }

        // An object blocks if it is not the seeker, is not excused by the shared-InflictDamageAs
        // rule, and is either collidable or has a current-state DontOverlap mask sharing a bit
        // with the seeker's InflictDamageAs.
        for ( int objIndex = 0; objIndex < m_RoomInstance.ObjectInstList.Count; ++objIndex )
        {
            RoomObjectInstance entityToCheck = m_RoomInstance.ObjectInstList[ objIndex ];
            bool AreSameSpeciesAsBlocks = false;
            if ( 0 != dontOverlap && seeker.RoomObjDef.ObjectDef.InflictDamageAs == entityToCheck.RoomObjDef.ObjectDef.InflictDamageAs )
                AreSameSpeciesAsBlocks = true;

            if ( ( seeker != entityToCheck && ! AreSameSpeciesAsBlocks ) &&
                 ( entityToCheck.Collidable || ( 0 != (entityToCheck.ObjectInst.CurrentStateInst.ObjStateDef.DontOverlap & seeker.RoomObjDef.ObjectDef.InflictDamageAs) ) ) 
               )
            {
                // Converts pixels to squares, so X = 20 gives column 2. The footprint spans
                // FrameWidth/8 by FrameHeight/8 squares, so a 16x24 sprite at (20,40) marks
                // columns 2-3 and rows 5-7.
                int topX = entityToCheck.X / 8;
                int topY = entityToCheck.Y / 8;

                SpriteDefinition spriteDefinition = entityToCheck.ObjectInst.CurrentStateInst.SpriteDefInst.SpriteDef;
                int spriteWidth = spriteDefinition.FrameWidth;
                int spriteHeight = spriteDefinition.FrameHeight;
                for ( int spriteY = 0; spriteY < spriteHeight / 8; ++spriteY )
                {
                    for ( int spriteX = 0; spriteX < spriteWidth / 8; ++spriteX )
                    {
                        // The destination square stays free so that a target occupied by an object
                        // can still be reached.
                        if ( ! ( topX + spriteX == destX && topY + spriteY == destY ) )
                        {
                            m_RoomInUse[ topY + spriteY ][ topX + spriteX ] = true;
                        }
                    }
                }
            }
        }

        // Nodes come from a pool that is reset for each search. The start node has no parent and
        // no direction.
        RouteNode.resetPool();
        RouteNode startNode = RouteNode.getPoolItem( null, Directions.eNone, startX, startY );
        
        bool reachedTarget = false;
        bool stillSearching = true;
        // The loop repeats only while find sets stillSearching back to true, so it ends once the
        // target is reached or a pass reports nothing left to expand.
        while ( ! reachedTarget && stillSearching )
        {
            stillSearching = false;
            reachedTarget = startNode.find( destX, destY, ref stillSearching );
        }
        
        return reachedTarget;
    }

    /// <summary>
    /// Follows parent links from end back to the start, copying each position, start included, into
    /// the next supplied node with no parent. It then reverses the list so it runs from start to
    /// destination.
    /// </summary>
    public void storePath( RouteNode end )
    {
        while ( null != end )
        {
            RouteNode newNode = m_PathNodesList [ m_PathNodesCount ];
            ++m_PathNodesCount;
            newNode.initialise ( null, Directions.eNone, end.X, end.Y);
            m_Path.Add ( newNode );
            end = end.parent;
        }
        m_Path.Reverse ();
    }

private Texture2D DebugBlockSprite = null;
private Texture2D DebugPathSprite = null;

/// <summary>
/// Loads the two textures that debugRender draws.
/// </summary>
public void LoadDebugSprite( string blockFileName, string pathFileName )
{
        DebugBlockSprite = TextureLoader.Load( blockFileName );
        DebugPathSprite = TextureLoader.Load( pathFileName );
}

/// <summary>
/// Draws the squares occupied during the last buildPath, then each square of the current path, at 8
/// pixels per square. Blocked squares sit one z step above the path.
/// </summary>
public void debugRender( Renderer renderer )
{
    for ( int y = 0; y < m_MaxY; ++y )
    {
        for ( int x = 0; x < m_MaxX; ++x )
        {
            if ( m_RoomInUse[ y ][ x ] )
            {
                renderer.add( x * 8, y * 8, 8, 8, 0, 0, 8, 8, Renderer.kDebugZ + 1, DebugBlockSprite );
            }
        }
    }

    foreach ( RouteNode node in m_Path )
    {
        renderer.add( node.X * 8, node.Y * 8, 8, 8, 0, 0, 8, 8, Renderer.kDebugZ, DebugPathSprite );
    }
}
}
}
