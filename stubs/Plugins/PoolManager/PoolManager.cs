// Stand-in for PoolManager (Path-o-logical Games): the table of spawn pools by name.
public static class PoolManager
{
	public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
}
