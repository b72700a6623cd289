// Stand-in for Pigeon Coop Toolkit Navmesh2D's NavMesh2DNode: a point of the walkable area and the nodes it leads to in a
// straight, unobstructed line.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PigeonCoopToolkit.Navmesh2D
{
	[Serializable]
	public class NavMesh2DNode
	{
		/// <summary>
		/// Where the node is, in world space (z is 0).
		/// </summary>
		public Vector3 position;

		/// <summary>
		/// The indexes, in NavMesh2DBehaviour.NavMesh2DNodes, of the nodes reachable from this one.
		/// </summary>
		public List<int> connectedNodes = new List<int>();
	}
}
