// The host's part: loads the plugin beside the GUIDs given, starts the menu, presses the buttons named.
using System;
using ACModChecker;
using BepInEx.Bootstrap;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// Each GUID argument is marked as loaded before the plugin is added and the menu starts, so the
// plugin's check finds them, as in the tests.
Array.ForEach(args, guid => Chainloader.PluginInfos[guid] = new BepInEx.PluginInfo());
new GameObject().AddComponent<Plugin>();
var menu = new GameObject().AddComponent<MenuManager>();
menu.Start();
// The first pass uses the empty label, which matches no button with text set, so it only prints
// the menu. Each later line presses the button with that text, and end of input (null) stops the
// loop.
for (var label = ""; label != null; label = Console.ReadLine())
{
    var buttons = menu.menuNotification.GetComponentsInChildren<Button>();
    // A label matching no button gives null, so ?. skips the press.
    Array.Find(buttons, button => Label(button) == label)?.onClick.Invoke();
    Console.WriteLine($"Shown: {menu.menuNotification.activeSelf}, quit: {Application.quitAsked}, page: {Application.openedURL}\ny {menu.menuNotificationText.transform.position.y}: {menu.menuNotificationText.text}");
    foreach (var button in buttons)
    {
        Console.WriteLine($"{Label(button)} x {button.transform.position.x}, interactable: {button.interactable}");
    }
}

string Label(Button button) => button.gameObject.GetComponent<TextMeshProUGUI>().text;
