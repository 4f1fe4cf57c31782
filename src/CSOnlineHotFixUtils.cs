/*
 * Provides one shared object, reachable only through Instance because the constructor is private.
 */
using System;
using UnityEngine;
using Object = System.Object;

public class CSOnlineHotFixUtils {
	public void DoHotFix(){
	}
	
	CSOnlineHotFixUtils(){ }

	public static CSOnlineHotFixUtils Instance = new CSOnlineHotFixUtils();
}
