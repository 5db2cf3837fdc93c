/*
 * Defers work until a condition holds. After SetUp, Update polls loadFinishCheck each frame; once
 * it returns true, a coroutine waits one frame, runs action and then endLis, and destroys the
 * hosting GameObject. The State field keeps the check from starting the coroutine twice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CObjectLoader : MonoBehaviour {


	//等待捆绑包加载
	private const int State_WaitBundleLoad = 0;
	//捆绑包加载中
	private const int State_BundleLoading = 1;
	
	
	//表示捆绑包已经加载完毕
	private const int State_BundleLoaded = 2;
	
	
	
	private int State;
	
	public LoadFinishCheck loadFinishCheck;
	
	public Action action;
	
	public Action endLis;
	void Start () {
	}
	
	public void SetUp(LoadFinishCheck finishCheck,Action  action,Action endLis){
		State = State_WaitBundleLoad;
		this.loadFinishCheck = finishCheck;
		this.action = action;
		this.endLis = endLis;
	}
	
	
	IEnumerator load(){

			yield return null;
			action ();
			endLis();
			State = State_BundleLoaded;
		Destroy(this.gameObject);
	}
	
	bool isLoading;
	
	// Update is called once per frame
	void Update () {
		switch (State) {
		case State_WaitBundleLoad:
			if(loadFinishCheck()){
				StartCoroutine(load());
				State = State_BundleLoading;
			}
			break;
		case State_BundleLoading:  
			break;
		case State_BundleLoaded:  
			break;
		}
	}


}
