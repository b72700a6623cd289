// Stand-in for Pigeon Coop Toolkit Navmesh2D's node index quad tree: finds the nav mesh nodes near a point quickly, and
// keeps the obstruction colliders that lines between points are checked against.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PigeonCoopToolkit.Navmesh2D
{
	[Serializable]
	public class NodeIndexQuadTree
	{
		const int CellCapacity = 8;
		const int MaxDepth = 12;

		[NonSerialized] internal NavMesh2DBehaviour owner;
		[NonSerialized] internal List<Collider2D> obstructions;
		[NonSerialized] Cell root;

		internal bool generated
		{
			get { return root != null; }
		}

		/// <summary>
		/// Takes the owner's colliders on those layers as obstructions, covers the walkable area with nodes if the owner has
		/// none yet, and indexes the nodes by position.
		/// </summary>
		public void GenerateQuadTree( LayerMask obstructionColliderLayer )
		{
			obstructions = owner.CollidersOn( obstructionColliderLayer );
			owner.CollectWalkable( obstructions );
			if( owner.NavMesh2DNodes.Count == 0 )
				owner.Bake( this );
			List<NavMesh2DNode> nodes = owner.NavMesh2DNodes;
			float minX = 0f, minY = 0f, maxX = 0f, maxY = 0f;
			for( int i = 0; i < nodes.Count; i++ )
			{
				Vector3 p = nodes[i].position;
				minX = i == 0 ? p.x : Mathf.Min( minX, p.x );
				minY = i == 0 ? p.y : Mathf.Min( minY, p.y );
				maxX = i == 0 ? p.x : Mathf.Max( maxX, p.x );
				maxY = i == 0 ? p.y : Mathf.Max( maxY, p.y );
			}
			root = new Cell( minX, minY, maxX + 1f, maxY + 1f );
			for( int i = 0; i < nodes.Count; i++ )
				Insert( root, i, nodes[i].position, 0 );
		}

		internal bool Obstructed( Vector2 point )
		{
			foreach( Collider2D c in obstructions )
			{
				if( c != null && c.enabled && c.OverlapPoint( point ) )
					return true;
			}
			return false;
		}

		/// <summary>
		/// The indexes of the nodes within radius of the point.
		/// </summary>
		internal void Query( Vector2 center, float radius, List<int> result )
		{
			Query( root, center, radius, result );
		}

		void Query( Cell cell, Vector2 center, float radius, List<int> result )
		{
			if( center.x + radius < cell.minX || center.x - radius > cell.maxX || center.y + radius < cell.minY || center.y - radius > cell.maxY )
				return;
			if( cell.children != null )
			{
				foreach( Cell child in cell.children )
					Query( child, center, radius, result );
				return;
			}
			foreach( int index in cell.items )
			{
				if( ( (Vector2)owner.NavMesh2DNodes[index].position - center ).sqrMagnitude <= radius * radius )
					result.Add( index );
			}
		}

		void Insert( Cell cell, int index, Vector2 position, int depth )
		{
			if( cell.children != null )
			{
				Insert( cell.ChildAt( position ), index, position, depth + 1 );
				return;
			}
			cell.items.Add( index );
			if( cell.items.Count <= CellCapacity || depth >= MaxDepth )
				return;
			float midX = ( cell.minX + cell.maxX ) / 2f, midY = ( cell.minY + cell.maxY ) / 2f;
			cell.children = new[]
			{
				new Cell( cell.minX, cell.minY, midX, midY ), new Cell( midX, cell.minY, cell.maxX, midY ),
				new Cell( cell.minX, midY, midX, cell.maxY ), new Cell( midX, midY, cell.maxX, cell.maxY )
			};
			foreach( int item in cell.items )
				Insert( cell.ChildAt( owner.NavMesh2DNodes[item].position ), item, owner.NavMesh2DNodes[item].position, depth + 1 );
			cell.items.Clear();
		}

		sealed class Cell
		{
			internal readonly float minX, minY, maxX, maxY;
			internal readonly List<int> items = new List<int>();
			internal Cell[] children;

			internal Cell( float minX, float minY, float maxX, float maxY )
			{
				this.minX = minX;
				this.minY = minY;
				this.maxX = maxX;
				this.maxY = maxY;
			}

			internal Cell ChildAt( Vector2 p )
			{
				float midX = ( minX + maxX ) / 2f, midY = ( minY + maxY ) / 2f;
				return children[( p.x < midX ? 0 : 1 ) + ( p.y < midY ? 0 : 2 )];
			}
		}
	}
}
