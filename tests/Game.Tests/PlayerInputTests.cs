/*
 * Runs the game in audit mode and feeds PlayerInput a text script of typed and tapped commands on
 * the create-role screen. The test then checks three things: the role is made, the screen text is
 * echoed to the output, and each line that cannot run is reported rather than stopping the script.
 */
using System.IO;
using AuditGame;
using Xunit;

/// <summary>The player's input: commands stand for the device's touch screen and keyboard.</summary>
public class PlayerInputTests
{
    [Fact]
    public void Typed_commands_make_a_role_and_a_line_that_cannot_run_says_so()
    {
        // Set before the run starts so the game does not log in and the create-role panel with its
        // name field appears.
        LuaFramework.SDKManager.LoginSuccess = false;
        using (var run = new GameRun(audit: true))
        {
            const string login = "AuditGameManager/UI/Panel/CreateRolePanel/PanelInputName/AtlasLogin/";
            Assert.True(run.Until(() => UnityEngine.GameObject.Find(login + "QueDingBtnItem") != null, 150));
            var output = new StringWriter();
            // The unknown command jump and the second tap on a button that has gone after the
            // first tap are both reported. This shows the script keeps running past a failed line.
            PlayerInput.Run(run.Player, new StringReader("type " + login + "MingZiInput Alice Smith\ntap " + login + "QueDingBtnItem\n"
                + "show AuditGameManager/UI/Panel/AuditMainSecPanel/AtlasText\njump\ntap " + login + "QueDingBtnItem\n"), output);
            Assert.True(AuditPanelManager.Instance.mainPanel.gameObject.activeInHierarchy);
            Assert.Contains("[screen] Name: Alice Smith\n", output.ToString());
            Assert.Contains("[input] can't run: no command jump", output.ToString());
            Assert.Contains("[input] can't run: no active object at " + login + "QueDingBtnItem", output.ToString());
        }
    }
}
