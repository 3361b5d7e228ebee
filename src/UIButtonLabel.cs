/*
 * Sets a UILabel's text to the legal or obvious string, chosen by SDKUIController.isLegalButton(),
 * on Awake and whenever BindData supplies new strings.
 */
using UnityEngine;

public class UIButtonLabel : MonoBehaviour
{
	UILabel label;
	UIButtonLabelMssage message;
	public int widgetId;
    public string strLegal;
    public string strObvious;
	void Awake ()
	{label = GetComponent<UILabel> ();
	// Validate writes to label, so GetComponent must run first.
	Validate ();
	}

	UIButtonLabelMssage getMessage ()
	{
		return null;
	}




    public void BindData(string strLegal,string strObvious){
        this.strLegal = strLegal;
        this.strObvious = strObvious;
        Validate();
    }

    /// <summary>
    /// 验证文本
    /// </summary>
   public void Validate()
    {
        if (SDKUIController.isLegalButton())
        {
			label.text = strLegal;
        }
        else
        {
			label.text = strObvious;
        }
    }

}
