/*
 * Plain holder for an id and an effect name.
 */
using UnityEngine;

public class AutoSortData  {
	public int mID;
	public string mEffectName;
}
