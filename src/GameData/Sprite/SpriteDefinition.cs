/*
 * Describes a sprite sheet: frame size, frame and direction counts, animation speed, and a
 * collision box and origin in pixels, all read from XML attributes. deserialise records the file
 * name, and deferredLoadAsset later loads the texture into Thumb through loadThumb, which uses
 * only the base file name.
 */
using System.Xml.Linq;

namespace PSSRockBoshers.GameData.Sprite
{
    public class SpriteDefinition : IGEItemDefinition
    {
        private string m_FileName;
        private int m_FrameWidth;
        private int m_FrameHeight;
        private int m_NumFrames;
        private int m_NumDirs;
        private int m_AnimSpeed;
        private int m_CollisionX;
        private int m_CollisionY;
        private int m_CollisionWidth;
        private int m_CollisionHeight;
        private int m_OriginX;
        private int m_OriginY;

        public int FrameWidth { get { return m_FrameWidth; } }
        public int FrameHeight { get { return m_FrameHeight; } }
        public int NumFrames { get { return m_NumFrames; } }
        public int NumDirs { get { return m_NumDirs; } }
        public int AnimSpeed { get { return m_AnimSpeed; } }
        public int CollisionX { get { return m_CollisionX; } }
        public int CollisionY { get { return m_CollisionY; } }
        public int CollisionWidth { get { return m_CollisionWidth; } }
        public int CollisionHeight { get { return m_CollisionHeight; } }
        public int OriginX { get { return m_OriginX; } }
        public int OriginY { get { return m_OriginY; } }

        public override void deserialise(XElement node)
        {
            // Without a name attribute Name stays null and getNameHash returns 0.
            if (null != node.Attribute("name"))
            {
                Name = node.Attribute("name").Value;
            }
            m_FileName = readString(node, "filename", null);
            m_FrameWidth = readInt(node, "framewidth", 0);
            m_FrameHeight = readInt(node, "frameheight", 0);
            // numframes defaults to 1 and numdirs to 0.
            m_NumFrames = readInt(node, "numframes", 1);
            m_NumDirs = readInt(node, "numdirs", 0);
            m_AnimSpeed = readInt(node, "animspeed", 30);
            m_CollisionX = readInt(node, "collisionx", 0);
            m_CollisionY = readInt(node, "collisiony", 0);
            // -1 : collide with the whole frame
            m_CollisionWidth = readInt(node, "collisionwidth", -1);
            // The height has the same -1 default as the width.
            m_CollisionHeight = readInt(node, "collisionheight", -1);
            m_OriginX = readInt(node, "originx", 0);
            m_OriginY = readInt(node, "originy", 0);
        }

        public void deferredLoadAsset()
        {
            // Must run after deserialise has set m_FileName. A missing filename attribute leaves
            // it null, and loadThumb's catch then leaves Thumb unset.
            loadThumb(m_FileName);
        }
    }
}
