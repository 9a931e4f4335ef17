/*
 * Calls DontDestroyOnLoad on its own game object in Start, so that object survives later scene
 * loads.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class dontDestroy : MonoBehaviour
{
	public virtual void  Start()
	{
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
	}
	
	public virtual void  Main()
	{
	}
	
	public dontDestroy()
	{
	}
}
