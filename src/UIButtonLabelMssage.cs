/*
 * Serializable record of an id with legal and obvious message texts.
 */
using System;

[Serializable]
public class UIButtonLabelMssage
{
	public int id;
    public string messageLegal;
    public string messageObvious;
}
