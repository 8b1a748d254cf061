/*
 * xUnit tests drive the plugin through the stub hosts: a static constructor loads it once, and
 * each test starts a menu, then reads the notification, its buttons and Application's recorded
 * quit and URL. Chainloader's table and Application's flags are static, so tests reset what they
 * set.
 */
using ACModChecker;
using BepInEx.Bootstrap;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, as the patch and the stand-ins' records are process-wide; the plugin loads once.
public class PluginTests
{
    /// <summary>
    /// xUnit makes a new instance per test, so each test gets its own menu.
    /// </summary>
    readonly MenuManager menu = new GameObject().AddComponent<MenuManager>();

    static PluginTests()
    {
        new GameObject().AddComponent<Plugin>();
    }

    Button[] StartMenu()
    {
        menu.Start();
        return menu.menuNotification.GetComponentsInChildren<Button>();
    }

    [Fact]
    public void MenuShowsTheWarning()
    {
        var buttons = StartMenu();
        Assert.True(menu.menuNotification.activeSelf);
        Assert.StartsWith("<size=34>WARNING", menu.menuNotificationText.text);
        Assert.Equal(4f, menu.menuNotificationText.transform.position.y);
        Assert.Equal("[ Quit ]", menu.menuNotificationButtonText.text);
        // buttons[0] is the child built in Awake, and buttons[1] is the Guide copy, listed later
        // because the stubs search in creation order.
        Assert.Equal(new Vector3(11f, -2.5f, 0f), buttons[0].transform.position);
        Assert.Equal("[ Guide ]", buttons[1].gameObject.GetComponent<TextMeshProUGUI>().text);
        Assert.Equal(new Vector3(-11.5f, -2.5f, 0f), buttons[1].transform.position);
    }

    [Fact]
    public void MenuIsLeftAloneWithAdvancedCompany()
    {
        Chainloader.PluginInfos["com.potatoepet.AdvancedCompany"] = null;
        var buttons = StartMenu();
        // Cleared before the asserts, so a failing assert cannot leave the GUID for later tests.
        Chainloader.PluginInfos.Clear();
        Assert.Single(buttons);
        Assert.False(menu.menuNotification.activeSelf);
    }

    [Fact]
    public void QuitQuits()
    {
        StartMenu()[0].onClick.Invoke();
        Assert.True(Application.quitAsked);
    }

    [Fact]
    public void GuideOpensThePageAndShowsTheButtons()
    {
        // Reset, as QuitQuits may already have set this static flag.
        Application.quitAsked = false;
        var buttons = StartMenu();
        // Hiding the menu and disabling both buttons first shows that the Guide press turns them
        // back on.
        menu.menuNotification.SetActive(false);
        buttons[0].interactable = buttons[1].interactable = false;
        buttons[1].onClick.Invoke();
        Assert.EndsWith("/AdvanceModChecker/", Application.openedURL);
        Assert.False(Application.quitAsked);
        Assert.True(menu.menuNotification.activeSelf);
        Assert.True(buttons[0].interactable && buttons[1].interactable);
    }
}
