/*
 * Holds pooled, per-object playback state for a sprite: which frame of a SpriteDefinition's sheet
 * to show and where its source rectangle lies. initialiseObjectList fills a fixed pool that
 * allocateObject takes from and freeObject returns to. update advances the frame clock for the
 * first render slot and turns frame numbers, offset by facing direction, into pixel UV offsets
 * within the sheet. render then draws NumRenders copies side by side.
 */
using System.Collections.Generic;
using PSSRockBoshers.GameData.Room;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace PSSRockBoshers.GameData.Sprite
{
    public class SpriteInstance
    {
        /// <summary>
        /// Size of the per-slot frame and UV arrays, so NumRenders must not exceed it.
        /// </summary>
        private const int kMaxNumRenders = 10;
        
    	private SpriteDefinition   m_SpriteDefinition       = null;
    	private int[]              m_SpriteFrame            = new int[ kMaxNumRenders ];
        private int[]              m_SpriteU                = new int[ kMaxNumRenders ];
        private int[]              m_SpriteV                = new int[ kMaxNumRenders ];
        private int                m_NumRenders             = 1;
        private bool               m_Animating              = true;
        /// <summary>
        /// allocateObject overwrites this with the definition's AnimSpeed.
        /// </summary>
        private int                m_AnimationSpeed         = 30; // frames per second.
        private float              m_SpriteAnimTime         = 0f;

        public SpriteDefinition SpriteDef
        {
            get { return m_SpriteDefinition; }
        }

        /// <summary>
        /// Sets the frame for one render slot. update advances only slot 0, so other slots keep
        /// whatever is set here.
        /// </summary>
        public void SpriteFrame( int index, int value )
        {
            m_SpriteFrame[ index ] = value;
        }

        public int NumRenders
        {
            get { return m_NumRenders; }
            set { m_NumRenders = value; }
        }

        public bool Animating
        {
            get { return m_Animating; }
            set { m_Animating = value; }
        }

        public int MaxFrames
        {
            get { return m_SpriteDefinition.NumFrames; }
        }
        
        public int NumDirs
        {
            get { return m_SpriteDefinition.NumDirs; }
        }

        /// <summary>
        /// Splits the sheet's frames evenly across directions, so 32 frames over 8 directions gives
        /// 4. With no directions, all frames form one sequence.
        /// </summary>
        public int NumFramesPerDir
        {
            get 
            { 
                if ( 0 == NumDirs )
                    return MaxFrames;
            
                return MaxFrames / NumDirs;
            }
        }

        public int AnimSpeed
        {
            get { return m_AnimationSpeed; }
            set { m_AnimationSpeed = value; }
        }

        /**
         * STATIC METHODS & DATA
         **/
        private static int kMaxNumSpriteInstances = 512;
        private static IList<SpriteInstance> m_FreeObjectList = new List<SpriteInstance>( kMaxNumSpriteInstances );
        private static IList<SpriteInstance> m_UsedObjectList = new List<SpriteInstance>( kMaxNumSpriteInstances );

        /// <summary>
        /// Must be called before allocateObject; each call adds another 512 instances.
        /// </summary>
        public static void initialiseObjectList()
        {
            for( int objIndex = 0; objIndex < kMaxNumSpriteInstances; ++objIndex )
            {
                m_FreeObjectList.Add( new SpriteInstance() );
            }
        }

        /// <summary>
        /// Takes the first free instance and resets it. An empty free list makes the index-0 read
        /// throw.
        /// </summary>
        public static SpriteInstance allocateObject( SpriteDefinition spriteDefinition, RoomObjectInstance roomObjInst )
        {
            SpriteInstance newInstance = m_FreeObjectList[ 0 ];
            m_FreeObjectList.Remove( newInstance ); 
            m_UsedObjectList.Add( newInstance );

            newInstance.m_SpriteDefinition  = spriteDefinition;
            newInstance.m_AnimationSpeed    = newInstance.m_SpriteDefinition.AnimSpeed;
            newInstance.m_NumRenders        = 1;
            newInstance.m_Animating         = true;
            newInstance.m_SpriteAnimTime    = 0f;

            // update runs on each of the kMaxNumRenders passes. With deltaTime 0 and a fresh clock
            // no frame advances, so it only recomputes slot 0's UVs from frame 0.
            for ( int numRenders = 0; numRenders < SpriteInstance.kMaxNumRenders; ++numRenders )
            {
                newInstance.m_SpriteFrame[ numRenders ] = 0;
                newInstance.m_SpriteU[ numRenders ] = 0;
                newInstance.m_SpriteV[ numRenders ] = 0;
                newInstance.update( 0f, roomObjInst );
            }

            return newInstance;
        }
        
        /// <summary>
        /// Returns this instance to the free pool, after which it must not be used.
        /// </summary>
        public void deinitialise()
        {
            SpriteInstance.freeObject( this );
        }


        public static void freeObject( SpriteInstance obj )
        {
            m_UsedObjectList.Remove( obj );
            m_FreeObjectList.Add( obj );
        }

        public static void validateObjects()
        {
        }

        public static int getNumFreeObjects()
        {
            return m_FreeObjectList.Count;
        }

        /// <summary>
        /// Pool capacity, not the number of instances currently in use.
        /// </summary>
        public static int getTotalNumObjects()
        {
            return kMaxNumSpriteInstances;
        }


        /**
         * CLASS METHODS
         **/
        private SpriteInstance()
        {
        }


        /// <summary>
        /// Advances only slot 0, by at most one frame per call, keeping leftover time for the next
        /// call. Facing comes from the object's Face, and an index at or past NumDirs falls back to
        /// 0. When not animating, setDir stays 0, so UVs use the first direction's frames.
        /// </summary>
        public void update( float deltaTime, RoomObjectInstance roomObjInst )
        {
            int setDir = 0;
            if ( null != m_SpriteDefinition && NumFramesPerDir > 0 )
            {
                if ( m_Animating )
                {   
                    if ( NumDirs > 0 )
                    {
                        setDir = Direction.getDirAsIndex( roomObjInst.Face );
                        if ( setDir >= NumDirs )
                            setDir = 0;
                    }

                    m_SpriteAnimTime += deltaTime;
                    // For example, AnimSpeed 30 gives about 0.033 s per frame.
                    float timePerFrame = (1f / m_AnimationSpeed);
                    if ( m_SpriteAnimTime >= timePerFrame )
                    {
                        m_SpriteAnimTime -= timePerFrame;
                        m_SpriteFrame[0]++;
                        // With 4 frames per direction, the flag is set when the frame reaches 3,
                        // and the next step wraps 4 back to 0. With 1 frame per direction, the
                        // frame goes straight to 1 and wraps, so the flag is never set.
                        if ( m_SpriteFrame[0] == NumFramesPerDir - 1 )
                        {
                            roomObjInst.hasAnimFinished = true;
                        }
                        if ( m_SpriteFrame[0] >= NumFramesPerDir )
                            m_SpriteFrame[0] = 0;
                    }
                }

                // Frames per sheet row, taken from texture width: a 128-pixel sheet of 32-pixel
                // frames gives 4.
                int spriteWidthInTiles = m_SpriteDefinition.Thumb.Width / m_SpriteDefinition.FrameWidth; // how many tiles in the png.

                for ( int numRender = 0; numRender < m_NumRenders; ++numRender )
                {
                    // The sheet is read row by row using the linear frame number direction *
                    // framesPerDir + frame. With 4 frames per row, 32x32 frames, 3 frames per
                    // direction, direction 1 and frame 2, this gives 5, so U = 32 and V = 32.
                    m_SpriteU[ numRender ] = ( ( (setDir * NumFramesPerDir) + m_SpriteFrame[numRender] ) % spriteWidthInTiles ) * m_SpriteDefinition.FrameWidth;
                    m_SpriteV[ numRender ] = ( ( (setDir * NumFramesPerDir) + m_SpriteFrame[numRender] ) / spriteWidthInTiles ) * m_SpriteDefinition.FrameHeight;
                }
            }
        }

        // for anims which don't change per state; eg star, jigsaw etc.
        public void forceFrame(int frameNum)
        {
            // Sets only slot 0's UVs from an absolute frame number, ignoring direction. A later
            // update recomputes them from m_SpriteFrame.
            int spriteWidthInTiles = m_SpriteDefinition.Thumb.Width / m_SpriteDefinition.FrameWidth; // how many tiles in the png.

            m_SpriteU[0] = ( frameNum % spriteWidthInTiles ) * m_SpriteDefinition.FrameWidth;
            m_SpriteV[0] = ( frameNum / spriteWidthInTiles ) * m_SpriteDefinition.FrameHeight;
        }
        
        /// <summary>
        /// Draws NumRenders frames as a horizontal strip, each FrameWidth to the right of the last,
        /// all at depth z.
        /// </summary>
        public void render( int x, int y, int z, Renderer renderer )
        {
            for ( int numRender = 0; numRender < m_NumRenders; ++numRender )
            {
                renderer.add( 
                    x, 
                    y, 
                    m_SpriteDefinition.FrameWidth,
                    m_SpriteDefinition.FrameHeight,
                    m_SpriteU[ numRender ], 
                    m_SpriteV[ numRender ], 
                    m_SpriteDefinition.FrameWidth,
                    m_SpriteDefinition.FrameHeight,
                    z, 
                    m_SpriteDefinition.Thumb  
                );

                x += m_SpriteDefinition.FrameWidth;
            }
        }

        /// <summary>
        /// Defaults to the full frame at (x,y). If CollisionWidth and CollisionHeight are both set
        /// (not -1), it uses the offset box instead: a frame at (100,50) with offset (4,2) and size
        /// 8x12 gives (104,52,8,12).
        /// </summary>
        public void getCollisionRect( int x, int y, ref int x1, ref int y1, ref int w1, ref int h1 )
        {
            x1 = x;
            y1 = y;
            w1 = m_SpriteDefinition.FrameWidth;
            h1 = m_SpriteDefinition.FrameHeight;

            if ( -1 != m_SpriteDefinition.CollisionWidth && -1 != m_SpriteDefinition.CollisionHeight )
            {
                x1 = x1 + m_SpriteDefinition.CollisionX;
                y1 = y1 + m_SpriteDefinition.CollisionY;
                w1 = m_SpriteDefinition.CollisionWidth;
                h1 = m_SpriteDefinition.CollisionHeight;
            }
        }
    }
}
