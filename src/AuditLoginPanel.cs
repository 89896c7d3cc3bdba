/*
 * Login screen: Show displays the panel, and on the next frame logs straight into the game if the
 * SDK already reports a successful login, or otherwise asks the SDK to start one. The enter
 * button, hidden in Awake, also logs in when pressed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using AuditGame;
using System.Collections.Generic;
using LuaFramework;

public class AuditLoginPanel : MonoBehaviour 
{
    private Button loginButton;
    private Text loginText;

    private void Awake()
    {
        loginButton = gameObject.transform.Find("AtlasLogin/buttonEnter").GetComponent<Button>();
        loginButton.onClick.AddListener(OnClickLogin);

        loginText = gameObject.transform.Find("AtlasText/enterText").GetComponent<Text>();

        loginButton.gameObject.SetActive(false);
        loginText.gameObject.SetActive(false);
    }

    public void Show()
    {
        AuditGame.AuditPanelManager.Instance.Show(AuditGame.PanelEnum.LoginPanel);

        StartCoroutine(StartLogin());
    }

    private IEnumerator StartLogin()
    {
        // Resumes on the next frame, so the login branch runs after Show has returned.
        yield return null;

        if (SDKManager.LoginSuccess)
        {
            AuditGameManager.Instance.Login();
        }
        else
        {
            SDKManager.SendLogin();
        }
    }

    void OnClickLogin()
    {
        AuditGameManager.Instance.Login();
    }
}
