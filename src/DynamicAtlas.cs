/*
 * Loads a UIAtlas from an asset bundle, or wraps one given to Add, on a GameObject kept across
 * scene loads, and registers it by atlas name. SetSprite applies a sprite once the atlas is
 * loaded. Otherwise it queues the request per UISprite and starts Download, which loads the atlas
 * using a version kept in player preferences, then replays and clears the queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class DynamicAtlas:MonoBehaviour
{
	UIAtlas atlas;
	string url;
	string atlasName;
	/// <summary>
	/// One pending request per UISprite; a newer request for the same widget replaces the older
	/// one.
	/// </summary>
	Dictionary<UISprite,DynamicAtalsCachingItem> caching = new Dictionary<UISprite, DynamicAtalsCachingItem>();
	bool isDowning = false;

	/// <summary>
	/// Create or Add with a name already present replaces the entry, and the earlier GameObject
	/// stays alive.
	/// </summary>
	static Dictionary<string,DynamicAtlas> mAtlasMap = new Dictionary<string, DynamicAtlas>();
	static Dictionary<string,string> mDynamicAtlasUrlMap = new Dictionary<string, string> ();
	
	public static DynamicAtlas Create(string url,string atlasName)
	{
		DynamicAtlas atlas = null;

		GameObject go = new GameObject ("DynamicAtlas");
		atlas = go.AddComponent<DynamicAtlas> ();
		atlas.Init (url,atlasName);
		mAtlasMap[atlasName] = atlas;
        mDynamicAtlasUrlMap[atlasName] = url;
		DontDestroyOnLoad (go);

		return atlas;
	}


	public static DynamicAtlas Get (string atlasName)
	{
		if (mAtlasMap.ContainsKey (atlasName)) {
			return mAtlasMap [atlasName];
		}
		return null;
	}

	public static DynamicAtlas Add (string atlasName, UIAtlas atlas)
	{
		DynamicAtlas dynamicAtlas = null;
 
		GameObject go = new GameObject ("DynamicAtlas");
		dynamicAtlas = go.AddComponent<DynamicAtlas> ();
		dynamicAtlas.atlasName = atlasName;
		dynamicAtlas.atlas = atlas;
		mAtlasMap[atlasName] = dynamicAtlas;
		mDynamicAtlasUrlMap [atlasName] = "";

		DontDestroyOnLoad (go);
		return dynamicAtlas;
	}



	public int GetCachingVer(string altasName)
	{
        return PlayerUtils.GetInt("Dynamic_" + atlasName + "_Ver" ,1);
	}


	public void SetCachingVer(string atlasName,int verCode)
	{
		PlayerUtils.Save("Dynamic_"+atlasName+"_Ver",verCode);
	}




	void Init(string url,string atlasName)
	{
		this.url = url;
		this.atlasName = atlasName;
		StartCoroutine (Download ());
	}

  

    IEnumerator Download ()
	{


		isDowning = true;
		int verCode = GetCachingVer (atlasName);



		// An unchanged version reuses the cached bundle, while a new version downloads it again.
		WWW www = WWW.LoadFromCacheOrDownload (url, verCode); 

		yield return www;
		try{
			if (string.IsNullOrEmpty (www.error)) {
				AssetBundle ab =  www.assetBundle;
				
				www.Dispose ();
				
				// Set to null so the finally block does not dispose it a second time.
				www = null;

				atlas = ab.Load (atlasName, typeof(UIAtlas)) as UIAtlas;
				ab.Unload (false);
                
					IEnumerator<UISprite> iter = caching.Keys.GetEnumerator ();

					// If the bundle held no UIAtlas under atlasName, the queue is kept for a later
					// attempt.
					if (iter != null && atlas != null) {
						while (iter.MoveNext()) {
							DynamicAtalsCachingItem item = caching [iter.Current];
							SetSprite (item.spLogo, item.spriteName, item.isPerfect);
						}
						caching.Clear ();
					}
			}
		}catch
		{
			// An exception while offline keeps the version; online it is raised, e.g. version 1
			// fails and the next Download requests 2.
			if (Application.internetReachability != NetworkReachability.NotReachable) {
				SetCachingVer (atlasName, verCode + 1);
			}
		}
		finally
		{
			if (www != null)
				www.Dispose ();
			// Reset on every outcome so a later SetSprite can start another Download.
			isDowning = false;
		}
	}

	public void SetSprite (UISprite spLogo,string spriteName,bool perfect)
	{
		try
		{
			if (spLogo != null && atlas != null && IsReady) {
				// Unknown sprite names leave the widget unchanged.
				if(atlas.GetSprite(spriteName) == null)return;
				spLogo.atlas = atlas;
				
				spLogo.spriteName = spriteName;
				if(perfect)
				{
					spLogo.MakePixelPerfect();
				}

			} else if (atlas == null) {
				// With no atlas yet, the request is queued so Download applies it later.
				DynamicAtalsCachingItem item = new DynamicAtalsCachingItem ();
				item.spLogo = spLogo;
				item.spriteName = spriteName;
				item.isPerfect = perfect;
				caching [spLogo] = item;
				
				if (!isDowning) {
					StartCoroutine (Download ());
				}
			}
		}catch(Exception e)
		{
			Debug.LogWarning("加载动态图集报错 ： " + e.Message);
		}
	}

	public bool IsReady
	{
		get
		{
			return atlas!= null;
		}
	}
}

class DynamicAtalsCachingItem
{
	public UISprite spLogo;
	public string spriteName;
	public bool isPerfect;
}
