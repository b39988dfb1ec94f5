/*
 * Builds a search tree over grid squares for the pathfinder, with one node per square reached and
 * each node linked to its parent. Every call of find on the root grows the tree one level deeper.
 * Nodes not yet expanded create up to eight children through createRoutes, and nodes already
 * expanded test for the destination and recurse. Nodes come from a static pool of 2000 that
 * resetPool rewinds. Exit checks, bounds and the found path all go through
 * PathFinder.getInstance().
 */
namespace PSSRockBoshers.GameData
{
	public class RouteNode
	{

		private PathFinder.Directions m_Dir = PathFinder.Directions.eNone;
		private int m_MyX = 0;
		private int m_MyY = 0;
		private RouteNode m_Parent = null;
		private bool m_bCreatedRoutes = false;
		private int m_RoutesCount = 0;
		/// <summary>
		/// exitTable has eight entries, so at most eight of these slots are filled.
		/// </summary>
		private RouteNode[] m_Routes = new RouteNode[9];
		
		/// <summary>
		/// Children are created, and later searched, in this order: diagonal moves before straight
		/// ones.
		/// </summary>
		private PathFinder.Directions[] exitTable =
		{
			PathFinder.Directions.eUpRight,
			PathFinder.Directions.eDownRight,
			PathFinder.Directions.eDownLeft,
			PathFinder.Directions.eUpLeft,
			PathFinder.Directions.eUp,
			PathFinder.Directions.eRight,
			PathFinder.Directions.eDown,
			PathFinder.Directions.eLeft
		};
		
		public RouteNode parent
		{
			get{return m_Parent;}
		}
		
		
		public int X
		{
			get{return m_MyX;}
		}
		
		public int Y
		{
			get{return m_MyY;}
		}
		
		public bool isSquarePos( int x, int y )
		{
			if( (m_MyX == x) && (m_MyY == y) )
				return true;
				
			return false;
		}
		
		public RouteNode()
		{
		}
		
		public RouteNode( RouteNode parent, PathFinder.Directions directionForThisRoute, int myX, int myY )
		{
			initialise( parent, directionForThisRoute, myX, myY );
		}
		
		public void initialise( RouteNode parent, PathFinder.Directions directionForThisRoute, int myX, int myY )
		{
			m_Parent = parent;
			m_Dir = directionForThisRoute;
			m_MyX = myX;
			m_MyY = myY;
		}
		
		/// <summary>
		/// A node created in one pass is expanded in the next and tested against the destination
		/// only after that, so find is called pass by pass until it returns true. bStillRunning is
		/// only ever set to true here and shows whether any node was expanded. Every node at one
		/// depth is tested in the same pass, so a destination at depth d is found before any deeper
		/// node reaching it, which gives a route with the fewest steps.
		/// </summary>
		public bool find( int destX, int destY, ref bool bStillRunning )
		{
			if( false == m_bCreatedRoutes )
			{
				bool addedNew = createRoutes();
				if( addedNew == true )
				{
					bStillRunning = true;
				}
			}
			else
			{
				if( (m_MyX == destX) && (m_MyY == destY) )
				{
					// Hands this node to PathFinder.storePath; following parent from it leads back
					// to the root.
					PathFinder.getInstance().storePath( this );
					return true;
				}
				
				for( int i = 0; i < m_RoutesCount; ++i )
				{
					RouteNode rn = m_Routes[i];
					bool bFound = rn.find( destX, destY, ref bStillRunning );
					if( true == bFound )
					{
						return true;
					}
				}	
			}
			
			return false;
		}
		
		private static int m_PoolPosition = 0;
		public static void resetPool()
		{
			m_PoolPosition = 0;
		}
		private static RouteNode[] m_Pool = null;
		public static RouteNode getPoolItem( RouteNode parent, PathFinder.Directions directionForThisRoute, int myX, int myY )
		{
			if( null == m_Pool )
			{
				m_Pool = new RouteNode[2000];
				for( int i = 0; i < 2000; ++i )
				{
					m_Pool[i] = new RouteNode(null, PathFinder.Directions.eNone, 0, 0 );
				}
			}

			// Takes the next pooled node and resets its expansion state. More than 2000 nodes
			// between resetPool calls would run past the array.
			RouteNode rn = m_Pool[m_PoolPosition++];
			rn.m_Parent = parent;
			rn.m_Dir = directionForThisRoute;
			rn.m_MyX = myX;
			rn.m_MyY = myY;
			rn.m_bCreatedRoutes = false;
			rn.m_RoutesCount = 0;

			return rn;
		}
		
		private bool createRoutes()
		{
			bool returnVal = false;
			for( int i = 0; i < exitTable.Length; ++i )
			{
				PathFinder.Directions d = exitTable[i];
				int nextX = m_MyX + getXForDir(d);
				int nextY = m_MyY + getYForDir(d);
				// Skips the step that would undo the move into this node, and any exit that
				// PathFinder reports closed or that leaves the bounds. The root's direction is
				// eNone, so no exit counts as opposite there.
				if( (false == isOpposite(d)) && (true == canExit(d)) )
				{
					m_Routes[m_RoutesCount] = getPoolItem( this, d, nextX, nextY );
					++m_RoutesCount;
					// Each new square is reported to PathFinder through setInUse.
					PathFinder.getInstance().setInUse( nextX, nextY );
					returnVal = true;
				}
			}
			
			m_bCreatedRoutes = true;
			
			return returnVal;
		}
		
		private bool canExit( PathFinder.Directions direction )
		{
			if( false == PathFinder.getInstance().isExitOpen( m_MyX, m_MyY, direction ) )
				return false;
				
			int nextX = m_MyX + getXForDir(direction);
			int nextY = m_MyY + getYForDir(direction);
			
			// The bounds are inclusive: MinX and MaxX themselves are valid squares.
			if( nextX < PathFinder.getInstance().MinX )
				return false;
			if( nextX > PathFinder.getInstance().MaxX )
				return false;
			if( nextY < PathFinder.getInstance().MinY )
				return false;
			if( nextY > PathFinder.getInstance().MaxY )
				return false;
				
			return true;
		}
		
		private bool isOpposite( PathFinder.Directions direction )
		{
			switch( direction )
			{
				case PathFinder.Directions.eUp:
				{
					if( PathFinder.Directions.eDown == m_Dir )
						return true;
				}
				break;
				
				case PathFinder.Directions.eRight:
				{
					if( PathFinder.Directions.eLeft == m_Dir )
						return true;
				}
				break;
				
				case PathFinder.Directions.eDown:
				{
					if( PathFinder.Directions.eUp == m_Dir )
						return true;
				}
				break;
				
				case PathFinder.Directions.eLeft:
				{
					if( PathFinder.Directions.eRight == m_Dir )
						return true;
				}
				break;
				
				case PathFinder.Directions.eUpRight:
				{
					if( PathFinder.Directions.eDownLeft == m_Dir )
						return true;
				}
				break;
				
				case PathFinder.Directions.eDownRight:
				{
					if( PathFinder.Directions.eUpLeft == m_Dir )
						return true;
				}
				break;
				
				case PathFinder.Directions.eDownLeft:
				{
					if( PathFinder.Directions.eUpRight == m_Dir )
						return true;
				}
				break;
				
				case PathFinder.Directions.eUpLeft:
				{
					if( PathFinder.Directions.eDownRight == m_Dir )
						return true;
				}
				break;
			}

			return false;
		}
		
		private int getXForDir( PathFinder.Directions direction )
		{
			int X = 0;
			switch( direction )
			{
				case PathFinder.Directions.eLeft:
				case PathFinder.Directions.eUpLeft:
				case PathFinder.Directions.eDownLeft:
				{
					X = -1;
				}
				break;
				
				case PathFinder.Directions.eRight:
				case PathFinder.Directions.eUpRight:
				case PathFinder.Directions.eDownRight:
				{
					X = 1;
				}
				break;
				
				default:
				{
					X = 0;
				}
				break;
			}
			
			return X;
		}
		
		/// <summary>
		/// Y grows downward: eUpRight from (5, 5) leads to (6, 4).
		/// </summary>
		private int getYForDir( PathFinder.Directions direction )
		{
			int Y = 0;
			switch( direction )
			{
				case PathFinder.Directions.eUp:
				case PathFinder.Directions.eUpRight:
				case PathFinder.Directions.eUpLeft:
				{
					Y = -1;
				}
				break;
				
				case PathFinder.Directions.eDown:
				case PathFinder.Directions.eDownRight:
				case PathFinder.Directions.eDownLeft:
				{
					Y = 1;
				}
				break;
				
				default:
				{
					Y = 0;
				}
				break;
			}
			
			return Y;
		}
	}
}
