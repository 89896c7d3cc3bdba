using System;

public class Manager : Base, IManager 
{
    public Manager()
    {

	}


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}


/// <summary>
/// A default, concrete implementation of the <code>IMessage</code> interface.
/// </summary>
public class Message : IMessage {
	private string m_name;
    private string m_type;
	private object m_body;


	/// <summary>
    /// Construct a new Message
	/// </summary>
	/// <param name="name">The name of the Message</param>
	public Message(string name)  : this (name, null, null) { }

	/// <summary>
    /// Construct a new Message
	/// </summary>
	/// <param name="name">The name of the notification</param>
	/// <param name="body">The body of the notification</param>
	public Message(string name, object body) : this (name, body, null) { }

	/// <summary>
    /// Construct a new Message
	/// </summary>
    /// <param name="name">The name of the Message</param>
    /// <param name="body">The body of the Message</param>
    /// <param name="type">The type of the Message</param>
	public Message(string name, object body, string type)
	{
		m_name = name;
		m_body = body;
		m_type = type;
	}

	/// <summary>
	/// Get the string representation of the <code>IMessage</code> instance
	/// </summary>
	/// <returns></returns>
	public override string ToString()
    {
        string msg = "Notification Name: " + Name;
        msg += "\nBody:" + ((Body == null) ? "null" : Body.ToString());
        msg += "\nType:" + ((Type == null) ? "null" : Type);
		return msg;		
	}
	
	/// <summary>
	/// The Message name
	/// </summary>
	public virtual string Name
	{
		get {return m_name;}
	}

	/// <summary>
	/// The Message body
	/// </summary>
	public virtual object Body
	{
		get {return m_body;}
		set {m_body = value;}
	}

    /// <summary>
    /// The Message type
    /// </summary>
    /// <remarks>
    /// <para>
    /// Message types are useful when one Message handler will be handling the Message for
    /// multiple types of view components.  The Message type can be
    /// used to switch/case or if/then on the type and make different actions based on 
    /// the type of component the Message was meant for.  This approach is not very
    /// object oriented, and therefore it is best to attempt to employ different Message 
    /// names when possible, however there are some cases where different component 
    /// types require the same functional response from the application, and in these cases
    /// it is easier to use one Message name with a type than to register for the same
    /// Message multiple times.
    /// </para>
    /// </remarks>
    public virtual string Type
    {
        get { return m_type; }
        set { m_type = value; }
    }
}


public class View : Base,IView {
    public View()
    {
	
	}
    public virtual void OnMessage(IMessage message)
    {

    }
}
