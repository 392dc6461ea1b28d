/*
 * Pairs an integer index with a GameObject as a plain data holder.
 */
using UnityEngine;

public class ListGO {
	
	public int index;
	public GameObject GO;

	public ListGO(int _index, GameObject _GO)
	{
		index = _index;
		GO = _GO;
	}
}
