/*
 * Holds one background image entry read from XML: its name, image file name and pixel width and
 * height, with the thumbnail loaded later from the file name. Each attribute is optional and a
 * missing one leaves the current value, but an imagewidth or imageheight that is not a whole
 * number makes int.Parse throw.
 */
using System;
using System.Linq;
using System.Xml.Linq;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace PSSRockBoshers.GameData.Background
{
    public class BackgroundDefinition : IGEItemDefinition
    {

        private string m_FileName;
        private int m_ImageWidth;
        private int m_ImageHeight;

        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        public int ImageWidth
        {
            get { return m_ImageWidth; }
            set { m_ImageWidth = value; }
        }

        public int ImageHeight
        {
            get { return m_ImageHeight; }
            set { m_ImageHeight = value; }
        }

        public BackgroundDefinition()
        {
            
        }

        public override void deserialise(System.Xml.Linq.XElement node)
        {
            if (null != node.Attribute("name"))
            {
                Name = node.Attribute("name").Value;
            }
            if (null != node.Attribute("filename"))
            {
                FileName = node.Attribute("filename").Value;
            }

            if (null != node.Attribute("imagewidth"))
            {
                ImageWidth = int.Parse(node.Attribute("imagewidth").Value);
            }

            if (null != node.Attribute("imageheight"))
            {
                ImageHeight = int.Parse(node.Attribute("imageheight").Value);
            }
        }

        /// <summary>
        /// Must run after deserialise so FileName holds the attribute value;
        /// RoomDefinition.deferredLoadAsset later copies this item's Thumb.
        /// </summary>
        public void deferredLoadAsset()
        {
            loadThumb(FileName);
        }
    }
}
