// Stand-in for Apache Thrift's synchronous C# runtime (Thrift.Collections.THashSet): the set type of generated code, written for this project.
using System.Collections.Generic;

namespace Thrift.Collections
{
	/// <summary>
	/// The collection generated code uses for Thrift sets: a hash set of distinct items. No data class of the game has a set;
	/// the game's files name its namespace.
	/// </summary>
	public class THashSet<T> : HashSet<T>
	{
	}
}
