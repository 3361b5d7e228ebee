/*
 * SDK instance that wraps an Android Java class for ranking and score submission. initSDK marks
 * itself initialized and, on Android only, loads the class and calls its init with the current
 * activity. ShowRank and SubmitScore run initSDK on first use, then call the class on Android.
 */
using UnityEngine;

public class WandoujiaSDKInstance:SDKInstance
{
       private bool isInit = false;
       public  void  initSDK()
       { 

			   isInit = true;
			    mJavaClass = null;
			   
			if( Application.platform == RuntimePlatform.Android)
			{
				mJavaClass = new AndroidJavaClass("com.wdj.sdk.API");
				Debug.Log ("mJavaClass:" + mJavaClass);
				using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					mJavaClass.CallStatic ("init",jo);
				}
			}

       }


	   public override bool ShowRank (string defaultPanelName = "")
	   {
		

				  if( !isInit)   initSDK ();
					  if( Application.platform == RuntimePlatform.Android)
					  {

		

							   Debug.Log ("ShowRankBySDK.");
							    
					  		   mJavaClass.CallStatic ("ShowRank");
					
							   return true;
					   
					   }
				  return false;
	   }

	   public override void SubmitScore (int score )
	   {


		  if( !isInit)   initSDK ();
				if( Application.platform == RuntimePlatform.Android)
				{
					// The score is sent as a float, e.g. 120 becomes 120.0.
					mJavaClass.CallStatic ("Submit",score * 1.0f);
				}
	  }


}
