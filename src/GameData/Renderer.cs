/*
 * Collects the sprites of one frame, grouped by texture, and draws each group with a single
 * triangle-strip call. beginFrame clears the groups, the screen and the RendererItem pool. Next,
 * add and addUnScaled take one pooled item per sprite and file it under its texture. Last,
 * endFrame turns every item into clip-space vertices and submits one draw per texture. A frame can
 * hold at most maxNumKeys distinct textures.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core.Graphics;

namespace PSSRockBoshers.GameData
{
	public class Renderer
	{
		private GraphicsContext m_GraphicsDevice = null;
		private ShaderProgram m_Effect = null;

		/// <summary>
		/// keys[i] is the texture whose sprites sit in itemLists[i]; only the first numKeysInUse
		/// slots are live.
		/// </summary>
		int numKeysInUse = 0;
		public static int maxNumKeys = 100;
		Texture2D [] keys = new Texture2D[maxNumKeys];
		List<RendererItem>[] itemLists = new List<RendererItem>[maxNumKeys];

		/// <summary>
		/// add doubles game coordinates and shifts them right by m_XOffset; e.g. x = 10 becomes 264
		/// + 20 = 284 pixels.
		/// </summary>
		public static int m_ScaleFactor = 2;
		
		public static int m_XOffset = 264;
		public static int m_YOffset = 0;

		public static int ScreenSizeW = 320;
		public static int ScreenSizeH = 240;

		public const int kDebugZ = 254;
		
		//stats
		public int numSprites = 0;
		public int numTextures = 0;
		public int numVerts = 0;
		
		//vertices
		private float [] positions = new float[12000];
		private float [] uvs = new float[8000];
		VertexBuffer vb1 = null;
		VertexBuffer vb2 = null;
		VertexBuffer vb3 = null;
		VertexBuffer vb4 = null;
		VertexBuffer vb5 = null;
		
		public Renderer( ShaderProgram effect, GraphicsContext graphicsDevice )
		{
			m_GraphicsDevice = graphicsDevice;
			m_Effect = effect;

			m_GraphicsDevice.Enable( EnableMode.DepthTest );
			m_GraphicsDevice.SetDepthFunc( DepthFuncMode.GEqual, true );
			m_GraphicsDevice.SetShaderProgram( m_Effect );
			//initialise lists
			for( int i = 0; i < maxNumKeys; ++i )
				itemLists[i] = new List<RendererItem>();
			//initialise vertex buffers
			vb1 = new VertexBuffer( 1600, new VertexFormat[]{ VertexFormat.Float3, VertexFormat.Float2 } );
			// The buffers hold 1600, 800, 400, 200 and 100 vertices, and endFrame picks one by the
			// vertex count of the batch.
			vb2 = new VertexBuffer( 800, new VertexFormat[]{ VertexFormat.Float3, VertexFormat.Float2 } );
			vb3 = new VertexBuffer( 400, new VertexFormat[]{ VertexFormat.Float3, VertexFormat.Float2 } );
			vb4 = new VertexBuffer( 200, new VertexFormat[]{ VertexFormat.Float3, VertexFormat.Float2 } );
			vb5 = new VertexBuffer( 100, new VertexFormat[]{ VertexFormat.Float3, VertexFormat.Float2 } );
		}
		
		public void beginFrame()
		{
			//clear items lists
			for( int i = 0; i < numKeysInUse; ++i )
				itemLists[i].Clear();
			// Entries of keys past this count are ignored, because lookups stop at numKeysInUse.
			numKeysInUse = 0;
			m_GraphicsDevice.SetClearColor( 0.0f, 0.0f, 0.0f, 0.0f );
			m_GraphicsDevice.SetClearDepth( 1.0f );
			m_GraphicsDevice.Disable( EnableMode.Blend );
			m_GraphicsDevice.Clear();
			
			// Pooled items from the previous frame are reused from here on, so no reference to
			// them should be kept past this call.
			RendererItem.resetPool();
		}
		
		public void add( int x, int y, int w, int h, int u, int v, int uw, int vh, int z, Texture2D image )
		{
			RendererItem newItem = RendererItem.getItemFromPool();
			newItem.X = m_XOffset + (x * m_ScaleFactor);
			newItem.Y = m_YOffset + (y * m_ScaleFactor);
			newItem.W = w * m_ScaleFactor;
			newItem.H = h * m_ScaleFactor;
			newItem.U = u;
			newItem.V = v;
			newItem.UW = uw;
			newItem.VH = vh;
			newItem.Z = z;
			newItem.Image = image;
			
			bool bAdded = false;
			// Keys are unique, so at most one list matches; a texture not yet seen opens the next
			// slot.
			for( int i = 0; i < numKeysInUse; ++i )
			{
				if( keys[i] == image )
				{
					itemLists[i].Add( newItem );
					bAdded = true;
				}
			}

			if( false == bAdded )
			{
				keys[numKeysInUse] = image;
				itemLists[numKeysInUse].Add( newItem );
				++numKeysInUse;
			}
		}

		/// <summary>
		/// Takes x, y, w and h as screen pixels, without the offset and scale that add applies.
		/// </summary>
		public void addUnScaled( int x, int y, int w, int h, int u, int v, int uw, int vh, int z, Texture2D image )
		{
			RendererItem newItem = RendererItem.getItemFromPool();
			newItem.X = x;
			newItem.Y = y;
			newItem.W = w;
			newItem.H = h;
			newItem.U = u;
			newItem.V = v;
			newItem.UW = uw;
			newItem.VH = vh;
			newItem.Z = z;
			newItem.Image = image;
			
			bool bAdded = false;
			for( int i = 0; i < numKeysInUse; ++i )
			{
				if( keys[i] == image )
				{
					itemLists[i].Add( newItem );
					bAdded = true;
				}
			}

			if( false == bAdded )
			{
				keys[numKeysInUse] = image;
				itemLists[numKeysInUse].Add( newItem );
				++numKeysInUse;
			}
		}
		
		public void endFrame()
		{
			//do the actual drawing
			numSprites = 0;
			numTextures = 0;
			numVerts = 0;
			if(numKeysInUse > 0 )
			{
				float screenWidth = m_GraphicsDevice.GetFrameBuffer().Width;
				float screenHeight = m_GraphicsDevice.GetFrameBuffer().Height;
				float halfScreenWidth = screenWidth / 2.0f;
				float halfScreenHeight = screenHeight / 2.0f;
				
				// Pixel to clip space: x maps to x / halfWidth - 1 and y to -(y / halfHeight - 1),
				// which flips y so it grows downward. On a 960-wide buffer, x = 284 gives about
				// -0.41.
				float oneOverHalfScreenWidth = 1.0f/halfScreenWidth;
				float oneOverHalfScreenHeight = 1.0f/halfScreenHeight;
				
				// Z values 0 to 255 map into 0 to just under 1.
				float zScale = 1.0f/256.0f; // 0.003906250000f;
				for( int i = 0; i < numKeysInUse; ++i )
				{
					numTextures++;
					List<RendererItem> items = itemLists[i];
					int numVertsForPrim = items.Count * 6;
					int vertexOffset = 0;
					// Every item in a list shares the list's texture, and a live list has at least
					// one item. So items[0] gives the size used to scale pixel UVs into 0 to 1.
					float texWidth = items[0].Image.Width;
					float texHeight = items[0].Image.Height;
					float uScale = 1.0f/texWidth;
					float vScale = 1.0f/texHeight;
					foreach( RendererItem it in items )
					{
						//increment stats
						numSprites++;
						//positions
						//first tri
						positions[vertexOffset*18] = positions[vertexOffset*18+3] = (it.X * oneOverHalfScreenWidth) - 1.0f;
						positions[vertexOffset*18+1] = positions[vertexOffset*18+4] = -((it.Y * oneOverHalfScreenHeight) - 1.0f);
						positions[vertexOffset*18+2] = positions[vertexOffset*18+5] = it.Z * zScale;
						//uvs
						uvs[vertexOffset*12] = uvs[vertexOffset*12+2] = it.U * uScale;
						uvs[vertexOffset*12+1] = uvs[vertexOffset*12+3] = it.V * vScale;
						
						//top right
						positions[vertexOffset*18+6] = ((it.X + it.W) * oneOverHalfScreenWidth) - 1.0f;
						positions[vertexOffset*18+7] = -((it.Y * oneOverHalfScreenHeight) - 1.0f);
						positions[vertexOffset*18+8] = it.Z * zScale;
						//uvs
						uvs[vertexOffset*12+4] = (it.U + it.UW) * uScale;
						uvs[vertexOffset*12+5] = it.V * vScale;
						
						//bottom left
						positions[vertexOffset*18+9] = (it.X * oneOverHalfScreenWidth) - 1.0f;
						positions[vertexOffset*18+10] = -(((it.Y + it.H) * oneOverHalfScreenHeight) - 1.0f);
						positions[vertexOffset*18+11] = it.Z * zScale;
						//uvs
						uvs[vertexOffset*12+6] = it.U * uScale;
						uvs[vertexOffset*12+7] = (it.V + it.VH) * vScale;
						
						//second tri
						//bottom right
						positions[vertexOffset*18+15] = positions[vertexOffset*18+12] = ((it.X + it.W) * oneOverHalfScreenWidth) - 1.0f;
						positions[vertexOffset*18+16] = positions[vertexOffset*18+13] = -(((it.Y + it.H) * oneOverHalfScreenHeight) - 1.0f);
						positions[vertexOffset*18+17] = positions[vertexOffset*18+14] = it.Z * zScale;
						//uvs
						uvs[vertexOffset*12+8] = uvs[vertexOffset*12+10] = (it.U + it.UW) * uScale;
						uvs[vertexOffset*12+9] = uvs[vertexOffset*12+11] = (it.V + it.VH) * vScale;
						
						vertexOffset++;
					}
					// Chosen by lower thresholds: 300 vertices (50 sprites) is at least 200 but
					// under 400, so vb3 with 400 slots is used.
					VertexBuffer vb = vb5;
					if( numVertsForPrim >= 800 )
						vb = vb1;
					else if( numVertsForPrim >= 400 )
						vb = vb2;
					else if( numVertsForPrim >= 200 )
						vb = vb3;
					else if( numVertsForPrim >= 100 )
						vb = vb4;
					vb.SetVertices(0,positions,0,0,numVertsForPrim);
					vb.SetVertices(1,uvs,0,0,numVertsForPrim);
					// numVerts keeps the largest single batch, not a total over all textures.
					if( numVertsForPrim > numVerts )
						numVerts = numVertsForPrim;
					//draw prim
					m_GraphicsDevice.SetTexture( 0, items[0].Image );
					m_GraphicsDevice.SetVertexBuffer( 0, vb );
					m_GraphicsDevice.DrawArrays( DrawMode.TriangleStrip, 0, numVertsForPrim );
				}
			}
		}
	}
}
