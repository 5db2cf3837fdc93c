/*
 * Component carrying a single public string key, with no behaviour.
 */
using UnityEngine;

public class UniqueKey : MonoBehaviour {
	public string key;
}
