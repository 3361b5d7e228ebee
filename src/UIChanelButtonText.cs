/*
 * On each enable, shows the special text if the channel ID from GameDataManager is in the
 * configured list, else the normal text.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ChannelText{

	public List<string> chanelIds;

	public string specialText;

	public string normalText;
}


public class UIChanelButtonText : MonoBehaviour {

	public ChannelText mChannelText;

	private UILabel _mLabel;

	UILabel mLabel
	{
		get{
			if (_mLabel == null) {
				_mLabel = GetComponent<UILabel> ();
			}
			return _mLabel;
		}
	}

	void OnEnable()
	{
		string chanelId = GameDataManager.getValstr (G_DataType.G_CHANNEL_ID, false) ;
		// chanelIds must be assigned, since Contains is called on it directly.
		if ( mChannelText.chanelIds.Contains( chanelId)) {
			mLabel.text = mChannelText.specialText;
		} else {
			mLabel.text = mChannelText.normalText;
		}
	}

}
