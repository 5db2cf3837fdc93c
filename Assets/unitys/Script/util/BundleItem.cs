/*
 * Holds one asset bundle's type, URL prefix, bundle name and contained asset names, plus a
 * reference count whose setter calls action with the old and new value before storing it.
 */
using UnityEngine;

public delegate void ListenSemaphore(int lastValue, int newValue);
public class BundleItem
{
	public CBundleType type;
	public string path;
	public string name;
	public WWW bundle;
	public string[] allContains;
	public BundleItem(CBundleType type,string path,string name,string[] allContain)
	{
		this.type = type;
		this.path = path;
		this.name = name;
		allContains = allContain;
	}

	private int _semaphore;
	public int semaphore{
		get{
			return _semaphore;
		}
		set{
			if(action != null){
				action(_semaphore,value);
			}
			_semaphore = value;		
		}
	}

	public ListenSemaphore action;
}
