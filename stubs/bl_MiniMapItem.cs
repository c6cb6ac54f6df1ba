// Stand-in for the minimap package's item: it only keeps whether its icon is on the minimap.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
	public bool iconShown = true;

	public void DestroyItem(bool immediate)
	{
		iconShown = false;
	}
}
