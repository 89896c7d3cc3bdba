/*
 * Base command whose constructor and Execute do nothing; subclasses override Execute.
 */
using UnityEngine;

public class ControllerCommand : ICommand
{
    public ControllerCommand() { }
    public virtual void Execute(IMessage message) { }
}
