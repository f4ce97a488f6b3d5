/*
 * A plain mutable record for one gift message; the constructor blanks most fields, and the reward
 * type is kept as an int behind an enum property.
 */
using UnityEngine;

public class GiftMessageData
{
	private int m_MsgID;
	private string m_SenderID;
    /// <summary>
    /// The constructor does not set this, so it stays null until assigned.
    /// </summary>
    private string m_ReceiverID;
	private string m_message;
	private int m_itemID;
    private int m_reward_type;
    private int m_reward_amount;
    private float m_ExpireTime;

	public GiftMessageData()
	{
		m_message = string.Empty;
		MessageID = 0;
        SenderID = string.Empty;
	    m_itemID = 0;
        GiftType = GiftMessageType.None;
	    GiftCount = 0;
        ExpireTime = 0.0f;
	}

	public string Message
	{
		get { return m_message; }
		set { m_message = value; }
	}

	public int MessageID
	{
		get { return m_MsgID; }
		set { m_MsgID = value; }
	}

    public string ReceiverID
    {
        get { return m_ReceiverID; }
        set { m_ReceiverID = value; }
    }

    public string SenderID
    {
        get { return m_SenderID; }
        set { m_SenderID = value; }
    }

    public GiftMessageType GiftType
    {
        // The int is cast straight to GiftMessageType, so a stored number with no matching enum
        // member passes through unchanged.
        get { return (GiftMessageType)m_reward_type; }
        set { m_reward_type = (int)value; }
    }

    public int GiftCount
    {
        get { return m_reward_amount; }
        set { m_reward_amount = value; }
    }

    public int itemID
    {
        get { return m_itemID; }
        set { m_itemID = value; }
    }

    public float ExpireTime
    {
        get { return m_ExpireTime; }
        set { m_ExpireTime = value; }
    }
}
