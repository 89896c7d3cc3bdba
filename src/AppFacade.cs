/*
 * Lazily created singleton facade. Framework setup maps the START_UP notification to
 * StartUpCommand, and StartUp sends that notification and then unregisters it through
 * RemoveMultiCommand.
 */
using UnityEngine;

public class AppFacade : Facade
{
    private static AppFacade _instance;

    public AppFacade()
        : base()
    {

    }
    public static AppFacade Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AppFacade();
            }
            return _instance;
        }
    }

    protected override void InitFramework()
    {
        base.InitFramework();
        RegisterCommand(NotiConst.START_UP, typeof(StartUpCommand));
    }

    public void StartUp()
    {
        SendMessageCommand(NotiConst.START_UP);
        RemoveMultiCommand(NotiConst.START_UP);
    }
}
