using System;
using System.Globalization;
using System.Windows;

namespace InstallerUI.Interfaces
{
    /// <summary>
    /// What the view model asks of the bootstrapper application that hosts it: the bundle's Burn
    /// variables, the resource strings of the chosen language, the UI thread and the main window.
    /// </summary>
    public interface IInteractionService
    {
        /// <summary>
        /// The variable's value as a string, or "" for a variable the bundle has not set.
        /// </summary>
        string GetBurnVariable(string name);

        void SetBurnVariable(string name, string value);

        /// <summary>
        /// The resource string of that name in the language last given to SetLanguage.
        /// </summary>
        string GetResourceString(string name);

        /// <summary>
        /// Runs the action on the UI thread and returns once it has run, like Dispatcher.Invoke.
        /// </summary>
        void RunOnUIThread(Action action);

        Window GetMainWindow();

        IntPtr GetMainWindowHandle();

        /// <summary>
        /// Closes the main window, which ends the UI and lets the engine quit.
        /// </summary>
        void CloseUIAndExit();

        void SetLanguage(CultureInfo culture);
    }
}
