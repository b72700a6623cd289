// Stand-in for Pigeon Coop Toolkit Navmesh2D's NavMesh2D (global namespace): the nav mesh in use and the path search on it.
using System.Collections.Generic;
using PigeonCoopToolkit.Navmesh2D;
using UnityEngine;

public static class NavMesh2D
{
	static NavMesh2DBehaviour instance;

	/// <summary>
	/// Readies the nav mesh of the loaded map (once the map is in place): the one set with SetNewNavMeshInstance if it is
	/// still there, or else the active one in the scene that has walkable nodes.
	/// </summary>
	public static void Awake()
	{
		if( instance != null && instance.isActiveAndEnabled )
		{
			instance.NodeNodeIndexQuadTree.GenerateQuadTree( instance.GenerationInformation.ObstructionColliderLayer );
			return;
		}
		instance = null;
		foreach( NavMesh2DBehaviour candidate in Object.FindObjectsOfType<NavMesh2DBehaviour>() )
		{
			candidate.NodeNodeIndexQuadTree.GenerateQuadTree( candidate.GenerationInformation.ObstructionColliderLayer );
			if( instance == null || ( instance.NavMesh2DNodes.Count == 0 && candidate.NavMesh2DNodes.Count > 0 ) )
				instance = candidate;
		}
	}

	public static void SetNewNavMeshInstance( NavMesh2DBehaviour navMesh )
	{
		instance = navMesh;
	}

	/// <summary>
	/// The nav mesh in use, or null when there is none (or it was destroyed).
	/// </summary>
	public static NavMesh2DBehaviour GetNavMeshObject()
	{
		return instance == null ? null : instance;
	}

	/// <summary>
	/// The points to walk to in turn, straight lines on the walkable area, from one point to the other (the last point is
	/// the destination); empty when they are the same point; null when there is no nav mesh, either point is off it, or
	/// nothing joins them.
	/// </summary>
	public static List<Vector2> GetSmoothedPath( Vector2 from, Vector2 to )
	{
		NavMesh2DBehaviour navMesh = GetNavMeshObject();
		return navMesh == null ? null : navMesh.FindPath( from, to );
	}
}
