// Stand-in for Pigeon Coop Toolkit Navmesh2D's generation settings: which of the nav mesh object's colliders are walkable
// and which obstruct, and how finely the walkable area is covered with nodes.
using System;
using UnityEngine;

namespace PigeonCoopToolkit.Navmesh2D
{
	[Serializable]
	public class NavMesh2DGenerationInformation
	{
		/// <summary>
		/// The layers of the 2D colliders (under the nav mesh object) that can be walked on.
		/// </summary>
		public LayerMask WalkableColliderLayer = -1;

		/// <summary>
		/// The layers of the 2D colliders (under the nav mesh object) that can't be walked through; they win over walkable ones.
		/// </summary>
		public LayerMask ObstructionColliderLayer = 0;

		/// <summary>
		/// The distance between neighbouring nodes, in world units.
		/// </summary>
		public float CalculationGridSize = 10f;
	}
}
