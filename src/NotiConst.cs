/*
 * String names of notifications. START_UP is the one AppFacade registers for startup; the others
 * name dispatch and update messages.
 */
using UnityEngine;

public class NotiConst
{
    public const string START_UP = "StartUp";					//启动游戏
    public const string DISPATCH_MESSAGE = "DispatchMessage";

    public const string UPDATE_MESSAGE = "UpdateMessage";
    public const string UPDATE_EXTRACT = "UpdateExtract";
    public const string UPDATE_DOWNLOAD = "UpdateDownload";
    public const string UPDATE_PROGRESS = "UpdateProgress";
}
