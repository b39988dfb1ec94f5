/*
 * Holds one sprite's screen rectangle, its texture rectangle in pixels, its depth and its texture.
 * Instances come from a shared pool that Renderer rewinds at the start of each frame.
 */
using Sce.PlayStation.Core.Graphics;

namespace PSSRockBoshers.GameData
{
	public class RendererItem
	{
		private int m_X;
		public int X { 
			get { return m_X; }
			set { m_X = value; }
		}
		private int m_Y;
		public int Y { 
			get { return m_Y; }
			set { m_Y = value; }
		}
		private int m_W;
		public int W { 
			get { return m_W; }
			set { m_W = value; }
		}
		private int m_H;
		public int H { 
			get { return m_H; }
			set { m_H = value; }
		}
		private int m_U;
		public int U { 
			get { return m_U; }
			set { m_U = value; }
		}
		private int m_V;
		public int V { 
			get { return m_V; }
			set { m_V = value; }
		}
		private int m_UW;
		
		public int UW { 
			get { return m_UW; }
			set { m_UW = value; }
		}
		private int m_VH;
		public int VH { 
			get { return m_VH; }
			set { m_VH = value; }
		}
		private int m_Z;
		public int Z { 
			get { return m_Z; }
			set { m_Z = value; }
		}
		
		private Texture2D m_Image;
		public Texture2D Image { 
			get { return m_Image; }
			set { m_Image = value; }
		}
		
		public RendererItem()
		{
		}
		
		//object pooling code
		private static int m_PoolPosition = 0;
		public static void resetPool()
		{
			m_PoolPosition = 0;
		}
		private static RendererItem[] m_Pool = null;
		public static RendererItem getItemFromPool()
		{
			// The 1000 items are built on first use. Between resetPool calls at most 1000 items
			// can be taken; one more makes the index throw.
			if( null == m_Pool )
			{
				m_Pool = new RendererItem[1000];
				for( int i = 0; i < 1000; ++i )
				{
					m_Pool[i] = new RendererItem();
				}
			}
			
			return m_Pool[m_PoolPosition++];
		}
	}
}
