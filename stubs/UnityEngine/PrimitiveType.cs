// Stand-in for UnityEngine.PrimitiveType (Unity engine API).
namespace UnityEngine
{
	public enum PrimitiveType
	{
		Sphere,
		Capsule,
		Cylinder,
		Cube,
		Plane,
		Quad
	}
}
