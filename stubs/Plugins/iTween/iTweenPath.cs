// Stand-in for iTweenPath (iTween's visual path editor add-on): a named list of nodes that
// registers itself by name when enabled, so iTweenPath.GetPath(name) can find it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	private static Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>(StringComparer.OrdinalIgnoreCase);

	void OnEnable()
	{
		if (pathName != null)
			paths[pathName] = this;
	}

	// A copy of the nodes of the path of that name, or null when none is registered.
	public static Vector3[] GetPath(string requestedName)
	{
		iTweenPath path;
		if (requestedName != null && paths.TryGetValue(requestedName, out path) && path != null)
			return path.nodes.ToArray();
		return null;
	}
}
