/*
 * Extras > Gerätefunktionen: reset, factory settings, extended information and disconnect for the
 * connected device. Reset and factory settings ask first; the results are listed as messages.
 */
using MiveTra.Controls;
using MiveTra.Utils;
using TordeTix.IO;
using TordeTix.Utils;
using System;

namespace TordeTix.Forms
{
    public class DeviceFunctionForm : ButtonTextForm
    {
        /// <summary>
        /// The form is created on the first read of Instance and is reused after that.
        /// </summary>
        private static DeviceFunctionForm instance;

        private readonly GroupButton buttonReset, buttonFactorySettings, buttonExtendedInfos, buttonDisconnect;

        private DeviceFunctionForm()
        {
            TitleVisible = true;
            Title = AppStrings.DeviceSettings;
            buttonReset = AddButton(AppStrings.Reset, AppStrings.TooltipReset);
            buttonFactorySettings = AddButton(AppStrings.FactorySettings, AppStrings.TooltipFactorySettings);
            buttonExtendedInfos = AddButton(AppStrings.ExtendedInfos, AppStrings.TooltipExtendedInfos);
            buttonDisconnect = AddButton(AppStrings.Disconnect, AppStrings.TooltipDisconnect);

            // The done message is appended only if ResetDevice returns. If it throws, Run shows
            // the unpacked exception instead.
            buttonReset.Click += (s, e) => Run(AppStrings.DeviceResetQuestion, () =>
            {
                DeviceDriver.ResetDevice();
                AppendMessage(AppStrings.DeviceResetDone + "\n");
            });
            buttonFactorySettings.Click += (s, e) => Run(AppStrings.DeviceFactorySettingsQuestion, () =>
            {
                DeviceDriver.SetFactorySettings();
                AppendMessage(AppStrings.DeviceSetToFactorySettingsDone + "\n");
            });
            // Extended information and disconnect pass no question, so Run executes them at once.
            // The "\n" is turned into a proper line end by AppendMessage.
            buttonExtendedInfos.Click += (s, e) => Run(null, () => AppendMessage(DeviceDriver.GetVerbose() + "\n"));
            buttonDisconnect.Click += (s, e) => Run(null, () => DeviceManager.Disconnect());

            // Every state change sets all four buttons. They are enabled only when the new state
            // is connected, and any other target state disables them.
            DeviceManager.StateChanged += (s, e) =>
            {
                bool connected = e.Transition.To is DeviceManagerStateConnected;
                buttonReset.Enabled = buttonFactorySettings.Enabled = buttonExtendedInfos.Enabled = buttonDisconnect.Enabled = connected;
            };
        }

        public static DeviceFunctionForm Instance => instance ?? (instance = new DeviceFunctionForm());

        /// <summary>
        /// Runs the action when there is no question or the user agrees; a failure is shown as a
        /// message.
        /// </summary>
        private void Run(string question, Action action)
        {
            // When a question is given and MessageUtils.Warning returns false, nothing runs and
            // nothing is appended.
            if (question != null && !MessageUtils.Warning(question, true))
            {
                return;
            }
            try
            {
                action();
            }
            catch (Exception ex)
            {
                // A failing device call ends here as text in the form instead of leaving the click
                // handler.
                AppendMessage(ex);
            }
        }
    }
}
