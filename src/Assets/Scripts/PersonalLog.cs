/*
 * Static wrappers over Unity's Debug log calls that print only while BuildCfg.IsDebugOn is true
 * and otherwise do nothing. The overloads that take a context object pass it on when it is
 * non-null and fall back to the plain call when it is null.
 */
using UnityEngine;
using System;

using Object =UnityEngine.Object;

public class   PersonalLog
{
	private static PersonalLog _Instance = null;
	
	public static void Log(object Msg,Object text){
		if(BuildCfg.IsDebugOn){
			if(text!=null){
				Debug.Log(Msg,text);
			}else{
				Debug.Log(Msg);
			}
		}
	}
	
	public static void Log(object Msg)
	{
		if(BuildCfg.IsDebugOn){
			Debug.Log(Msg);
		}
	} 
	
	public static void LogError(object Msg,Object text){
		if(BuildCfg.IsDebugOn){
			if(text != null){
				Debug.LogError(Msg,text);
			}else{
				Debug.LogError(Msg);
			}
		}
	}
	
	public static void LogError(object Msg){
		if(BuildCfg.IsDebugOn){
				Debug.LogError(Msg);
		}
	}
	
	public static void LogWarning(object Msg,Object text){
		if(BuildCfg.IsDebugOn){
			if(text != null)
			{
				Debug.LogWarning(Msg,text);
			}else{
				Debug.LogWarning(Msg);
			}
		}
	}
	
	public static void LogWarning(object Msg){
		if(BuildCfg.IsDebugOn){
			Debug.LogWarning(Msg);
		}
	}
	

}
