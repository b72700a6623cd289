// Stand-in for Pigeon Coop Toolkit Navmesh2D's NavMesh2DBehaviour: the walkable area of a map as a graph of nodes over the
// walkable colliders under it (less the obstructing ones), with the closest-node lookup and the path search across it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PigeonCoopToolkit.Navmesh2D
{
	public class NavMesh2DBehaviour : MonoBehaviour
	{
		/// <summary>
		/// The nodes of the walkable area; made from the colliders when the quad tree is first generated, if none are given.
		/// </summary>
		public List<NavMesh2DNode> NavMesh2DNodes = new List<NavMesh2DNode>();

		public NavMesh2DGenerationInformation GenerationInformation = new NavMesh2DGenerationInformation();

		[SerializeField] NodeIndexQuadTree nodeIndexQuadTree = new NodeIndexQuadTree();

		[NonSerialized] List<PolygonCollider2D> walkable;

		public NodeIndexQuadTree NodeNodeIndexQuadTree
		{
			get
			{
				nodeIndexQuadTree.owner = this;
				return nodeIndexQuadTree;
			}
		}

		float gridSize
		{
			get { return Mathf.Max( GenerationInformation.CalculationGridSize, 0.01f ); }
		}

		/// <summary>
		/// The node nearest the point that can be reached from it in a straight line (the nearest of all if none can), or
		/// null when the point is off the walkable area.
		/// </summary>
		public NavMesh2DNode ClosestNodeTo( Vector2 point )
		{
			int index = ClosestIndex( point );
			return index < 0 ? null : NavMesh2DNodes[index];
		}

		internal int ClosestIndex( Vector2 point )
		{
			NodeIndexQuadTree tree = Ready();
			if( NavMesh2DNodes.Count == 0 || !OnMesh( point ) )
				return -1;
			List<int> near = new List<int>();
			for( float radius = gridSize; near.Count == 0; radius *= 2f )
			{
				tree.Query( point, radius, near );
				if( radius > 1e6f )
					return -1;
			}
			near.Sort( ( a, b ) => ( (Vector2)NavMesh2DNodes[a].position - point ).sqrMagnitude.CompareTo( ( (Vector2)NavMesh2DNodes[b].position - point ).sqrMagnitude ) );
			foreach( int index in near )
			{
				if( IsClear( point, NavMesh2DNodes[index].position ) )
					return index;
			}
			return near[0];
		}

		/// <summary>
		/// A walkable route from one point to another: the points to walk to in turn, the last being the destination;
		/// empty when the two are the same; null when either is off the walkable area or nothing joins them.
		/// </summary>
		internal List<Vector2> FindPath( Vector2 from, Vector2 to )
		{
			int start = ClosestIndex( from );
			int goal = ClosestIndex( to );
			if( start < 0 || goal < 0 )
				return null;
			if( ( to - from ).sqrMagnitude < 1e-6f )
				return new List<Vector2>();
			if( IsClear( from, to ) )
				return new List<Vector2> { to };
			List<int> route = AStar( start, goal );
			if( route == null )
				return null;
			List<Vector2> points = new List<Vector2> { from };
			foreach( int index in route )
				points.Add( NavMesh2DNodes[index].position );
			points.Add( to );
			return Smooth( points );
		}

		List<int> AStar( int start, int goal )
		{
			Dictionary<int, float> cost = new Dictionary<int, float> { { start, 0f } };
			Dictionary<int, int> cameFrom = new Dictionary<int, int>();
			HashSet<int> closed = new HashSet<int>();
			PriorityQueue<int, float> open = new PriorityQueue<int, float>();
			Vector2 goalPosition = NavMesh2DNodes[goal].position;
			open.Enqueue( start, Vector2.Distance( NavMesh2DNodes[start].position, goalPosition ) );
			while( open.Count > 0 )
			{
				int current = open.Dequeue();
				if( current == goal )
				{
					List<int> route = new List<int> { goal };
					while( cameFrom.TryGetValue( route[0], out current ) )
						route.Insert( 0, current );
					return route;
				}
				if( !closed.Add( current ) )
					continue;
				Vector2 here = NavMesh2DNodes[current].position;
				foreach( int next in NavMesh2DNodes[current].connectedNodes )
				{
					if( next < 0 || next >= NavMesh2DNodes.Count || closed.Contains( next ) )
						continue;
					Vector2 there = NavMesh2DNodes[next].position;
					float g = cost[current] + Vector2.Distance( here, there );
					float known;
					if( cost.TryGetValue( next, out known ) && known <= g )
						continue;
					cost[next] = g;
					cameFrom[next] = current;
					open.Enqueue( next, g + Vector2.Distance( there, goalPosition ) );
				}
			}
			return null;
		}

		/// <summary>
		/// Pulls the route tight: from each kept point, goes straight to the farthest next point in clear sight.
		/// </summary>
		List<Vector2> Smooth( List<Vector2> points )
		{
			List<Vector2> result = new List<Vector2>();
			int i = 0;
			while( i < points.Count - 1 )
			{
				int j = i + 1;
				while( j + 1 < points.Count && IsClear( points[i], points[j + 1] ) )
					j++;
				result.Add( points[j] );
				i = j;
			}
			return result;
		}

		/// <summary>
		/// Whether the straight line between the points stays on the walkable area.
		/// </summary>
		internal bool IsClear( Vector2 a, Vector2 b )
		{
			float step = gridSize / 2f;
			int count = Mathf.CeilToInt( Vector2.Distance( a, b ) / step );
			for( int i = 0; i <= count; i++ )
			{
				if( !OnMesh( Vector2.Lerp( a, b, count == 0 ? 0f : (float)i / count ) ) )
					return false;
			}
			return true;
		}

		/// <summary>
		/// On a walkable collider and off the obstructions; with nodes given but no walkable collider, near a node.
		/// </summary>
		internal bool OnMesh( Vector2 point )
		{
			NodeIndexQuadTree tree = Ready();
			if( tree.Obstructed( point ) )
				return false;
			if( walkable.Count == 0 )
			{
				List<int> near = new List<int>();
				tree.Query( point, gridSize, near );
				return near.Count > 0;
			}
			foreach( PolygonCollider2D c in walkable )
			{
				if( c != null && c.enabled && c.OverlapPoint( point ) )
					return true;
			}
			return false;
		}

		NodeIndexQuadTree Ready()
		{
			NodeIndexQuadTree tree = NodeNodeIndexQuadTree;
			// A copy (Instantiate) keeps the nodes but not the colliders it found, so it looks for its own again.
			if( !tree.generated || walkable == null )
				tree.GenerateQuadTree( GenerationInformation.ObstructionColliderLayer );
			return tree;
		}

		/// <summary>
		/// The 2D colliders under this object on those layers.
		/// </summary>
		internal List<Collider2D> CollidersOn( LayerMask layers )
		{
			List<Collider2D> found = new List<Collider2D>();
			foreach( Collider2D c in GetComponentsInChildren<Collider2D>() )
			{
				if( ( layers.value & ( 1 << c.gameObject.layer ) ) != 0 )
					found.Add( c );
			}
			return found;
		}

		/// <summary>
		/// Takes the polygon colliders under this object on the walkable layers, less the obstructions, as the walkable area.
		/// </summary>
		internal void CollectWalkable( List<Collider2D> obstructions )
		{
			walkable = new List<PolygonCollider2D>();
			foreach( Collider2D c in CollidersOn( GenerationInformation.WalkableColliderLayer ) )
			{
				PolygonCollider2D polygon = c as PolygonCollider2D;
				if( polygon != null && !obstructions.Contains( c ) )
					walkable.Add( polygon );
			}
		}

		/// <summary>
		/// Covers the walkable colliders with a grid of nodes (none inside an obstruction), each joined to the neighbours it
		/// can reach in a straight line.
		/// </summary>
		internal void Bake( NodeIndexQuadTree tree )
		{
			NavMesh2DNodes.Clear();
			if( walkable.Count == 0 )
				return;

			float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
			foreach( PolygonCollider2D polygon in walkable )
			{
				foreach( Vector2 p in polygon.GetWorldPoints() )
				{
					minX = Mathf.Min( minX, p.x );
					minY = Mathf.Min( minY, p.y );
					maxX = Mathf.Max( maxX, p.x );
					maxY = Mathf.Max( maxY, p.y );
				}
			}
			float size = gridSize;
			int columns = Mathf.FloorToInt( ( maxX - minX ) / size ) + 1;
			int rows = Mathf.FloorToInt( ( maxY - minY ) / size ) + 1;
			int[,] grid = new int[columns, rows];
			for( int x = 0; x < columns; x++ )
			{
				for( int y = 0; y < rows; y++ )
				{
					Vector2 p = new Vector2( minX + x * size, minY + y * size );
					grid[x, y] = -1;
					if( InWalkable( p ) && !tree.Obstructed( p ) )
					{
						grid[x, y] = NavMesh2DNodes.Count;
						NavMesh2DNodes.Add( new NavMesh2DNode { position = p } );
					}
				}
			}
			for( int x = 0; x < columns; x++ )
			{
				for( int y = 0; y < rows; y++ )
				{
					if( grid[x, y] < 0 )
						continue;
					NavMesh2DNode node = NavMesh2DNodes[grid[x, y]];
					for( int dx = -1; dx <= 1; dx++ )
					{
						for( int dy = -1; dy <= 1; dy++ )
						{
							int nx = x + dx, ny = y + dy;
							if( ( dx == 0 && dy == 0 ) || nx < 0 || ny < 0 || nx >= columns || ny >= rows || grid[nx, ny] < 0 )
								continue;
							if( LineWalkable( tree, node.position, NavMesh2DNodes[grid[nx, ny]].position ) )
								node.connectedNodes.Add( grid[nx, ny] );
						}
					}
				}
			}
		}

		bool InWalkable( Vector2 p )
		{
			foreach( PolygonCollider2D polygon in walkable )
			{
				if( polygon.OverlapPoint( p ) )
					return true;
			}
			return false;
		}

		bool LineWalkable( NodeIndexQuadTree tree, Vector2 a, Vector2 b )
		{
			for( int i = 1; i < 4; i++ )
			{
				Vector2 p = Vector2.Lerp( a, b, i / 4f );
				if( !InWalkable( p ) || tree.Obstructed( p ) )
					return false;
			}
			return true;
		}
	}
}
