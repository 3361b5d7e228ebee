/*
 * Holds one user's nickname, id, score text, rank and self flag, and prints them all to the Unity
 * log.
 */
using System;
using UnityEngine;


[Serializable]
public class AldeniaUserInfo
{
	public string nickName="--";
	public string userId="";

	public string score = "0";
	public int rank =0;
	public bool mySelf = false;



    public void LogShow()
    {
        Debug.Log("nickName:" + nickName +" userId:"+ userId +" rank:"+ rank +" score:"+ score);
    }
}
