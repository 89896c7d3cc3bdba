using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the command registered for a message: a new command object each time it is sent.
/// </summary>
public class Controller
{
    readonly Dictionary<string, Type> m_commandMap = new Dictionary<string, Type>();

    public void RegisterCommand(string messageName, Type commandType)
    {
        m_commandMap[messageName] = commandType;
    }

    public void RemoveCommand(string messageName)
    {
        m_commandMap.Remove(messageName);
    }

    public void ExecuteCommand(IMessage message)
    {
        Type commandType;
        if (!m_commandMap.TryGetValue(message.Name, out commandType))
        {
            return;
        }
        ICommand command = (ICommand)Activator.CreateInstance(commandType);
        command.Execute(message);
    }
}

/// <summary>
/// Entry point of the framework: commands by message name, and the managers, which live as
/// components on the object named "GameManager" (made when absent).
/// </summary>
public class Facade
{
    protected Controller m_controller;
    static GameObject m_GameManager;
    static readonly Dictionary<string, object> m_Managers = new Dictionary<string, object>();

    GameObject AppGameManager
    {
        get
        {
            if (m_GameManager == null)
            {
                m_GameManager = GameObject.Find("GameManager");
                if (m_GameManager == null)
                {
                    m_GameManager = new GameObject("GameManager");
                }
            }
            return m_GameManager;
        }
    }

    protected Facade()
    {
        InitFramework();
    }

    protected virtual void InitFramework()
    {
        if (m_controller == null)
        {
            m_controller = new Controller();
        }
    }

    public virtual void RegisterCommand(string commandName, Type commandType)
    {
        m_controller.RegisterCommand(commandName, commandType);
    }

    public void RemoveMultiCommand(params string[] commandNames)
    {
        foreach (string name in commandNames)
        {
            m_controller.RemoveCommand(name);
        }
    }

    public void SendMessageCommand(string message, object body = null)
    {
        m_controller.ExecuteCommand(new Message(message, body));
    }

    /// <summary>
    /// Adds the manager component once; a second call for the same name returns the first.
    /// </summary>
    public T AddManager<T>(string typeName) where T : Component
    {
        object result;
        if (m_Managers.TryGetValue(typeName, out result) && (result as T) != null)
        {
            return (T)result;
        }
        T c = AppGameManager.AddComponent<T>();
        m_Managers[typeName] = c;
        return c;
    }

    /// <summary>
    /// The manager added under that name, or null.
    /// </summary>
    public T GetManager<T>(string typeName) where T : class
    {
        object result;
        if (!m_Managers.TryGetValue(typeName, out result))
        {
            return null;
        }
        T manager = result as T;
        if (manager is UnityEngine.Object && (manager as UnityEngine.Object) == null)
        {
            return null;
        }
        return manager;
    }
}
