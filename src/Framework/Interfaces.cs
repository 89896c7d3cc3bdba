/// <summary>
/// A command runs when the message it is registered for is sent through the facade.
/// </summary>
public interface ICommand
{
    void Execute(IMessage message);
}

/// <summary>
/// A message: its name, what it carries and an optional type.
/// </summary>
public interface IMessage
{
    string Name { get; }
    object Body { get; set; }
    string Type { get; set; }
    string ToString();
}

public interface IView
{
    void OnMessage(IMessage message);
}

public interface IManager
{
}
