/*
 * Warns on the main menu when a required plugin is not among the loaded plugins. Awake creates the
 * shared log source and applies this class's Harmony patches, so DisplayMenuWarning runs after
 * MenuManager.Start; when the GUID check fails it rewrites the menu notification, turns its button
 * into a quit button, clones it as a second button that opens a web page, and shows the
 * notification.
 */
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;
using UnityEngine;
using UnityEngine.UI;
using BepInEx.Bootstrap;
using System;
using TMPro;

namespace ACModChecker
{
    [BepInPlugin(modGUID, modName, modVersion)]
    public class Plugin : BaseUnityPlugin
    {
        private const string modGUID = "Talralin.ACModChecker";
        private const string modName = "Advanced Company Checker";
        private const string modVersion = "1.0.0";
        private readonly Harmony harmony = new Harmony(modGUID);
        private static Plugin Instance;

        internal static ManualLogSource mls;

        void Awake()
        {
            mls = BepInEx.Logging.Logger.CreateLogSource(modGUID);
            mls.LogInfo("AC Mod Checker is awake");
            // Passing typeof(Plugin) applies only the attributed methods in this class, here the
            // postfix on MenuManager.Start.
            harmony.PatchAll(typeof(Plugin));
        }

        [HarmonyPatch(typeof(MenuManager), "Start")]
        [HarmonyPostfix]
        static void DisplayMenuWarning(MenuManager __instance)
        {
            // Check if Advanced Company is not installed
            if (!Chainloader.PluginInfos.ContainsKey("com.potatoepet.AdvancedCompany"))
            {
                // Set the text of the menuNotificationText
                __instance.menuNotificationText.SetText("<size=34>WARNING</size>\r\nAdvanced company has not been installed. This modpack relies heavily on Advanced Company. Please install Advance Company and restart.");
                // Raises the text by 4 world units to make room for the two buttons placed below
                // it.
                __instance.menuNotificationText.transform.position = new Vector3(__instance.menuNotificationText.transform.position.x, __instance.menuNotificationText.transform.position.y + 4f, __instance.menuNotificationText.transform.position.z);

                // Change the text of the menu notification button
                __instance.menuNotificationButtonText.SetText("[ Quit ]");
                Button quitButton = __instance.menuNotification.GetComponentInChildren<Button>();
                // Shifts the original button 11 right and 2.5 down; the copy then goes 22.5 left
                // of that, so the pair lands about 11.5 left and 11 right of the original x.
                quitButton.transform.position = new Vector3(quitButton.transform.position.x + 11f, quitButton.transform.position.y - 2.5f, quitButton.transform.position.z);

                var buttonCopy = UnityEngine.Object.Instantiate(quitButton.gameObject);
                // Parenting the clone to the notification keeps it shown and hidden along with it.
                buttonCopy.transform.SetParent(__instance.menuNotification.transform);
                buttonCopy.transform.localScale = quitButton.transform.localScale;
                buttonCopy.transform.position = new Vector3(quitButton.transform.position.x - 22.5f, quitButton.transform.position.y, quitButton.transform.position.z);
                buttonCopy.GetComponentInChildren<TextMeshProUGUI>().SetText("[ Guide ]");
                var secondButton = buttonCopy.GetComponent<Button>();
                secondButton.onClick.AddListener(Redirect);

                // Add listener for quit button
                quitButton.onClick.AddListener(ExitGame);

                // Enable the menu notification
                __instance.menuNotification.SetActive(true);
            }
        }

        static void ExitGame()
        {
            Application.Quit();
        }

        static void Redirect()
        {
            Application.OpenURL("https://thunderstore.io/c/lethal-company/p/zenbevan/AdvanceModChecker/");

            // Redirect is static, so it finds the menu manager again rather than holding the
            // patched instance.
            var menuManager = UnityEngine.Object.FindObjectOfType<MenuManager>();

            if (menuManager != null)
            {
                // Keeps the notification open and makes every button in it interactable again.
                menuManager.menuNotification.SetActive(true);
                Button[] buttons = menuManager.menuNotification.GetComponentsInChildren<Button>();

                if (buttons != null && buttons.Length > 0)
                {
                    foreach (Button button in buttons)
                    {
                        button.interactable = true;
                    }
                }
            }
        }
    }
}
