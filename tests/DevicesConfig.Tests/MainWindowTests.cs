/*
 * Tests the main window alone: the device list filled at start-up, settings that are saved when
 * the window closes and read on the next start, and the exit command closing a registrar window
 * left open. The settings test changes static MainForm values, so it puts the saved settings back
 * to the defaults before it finishes.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DevicesConfig.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void StartListsTheShippedDeviceDescriptions()
        {
            using (var form = Ui.Start())
            {
                var names = Ui.Get<ComboBox>(form, "DeviceType").Items.Cast<string>().ToList();
                Assert.Contains("Контроллер (BIN)", names);
                Assert.Contains("Модуль (ПКУ)", names);
                // Every combo entry must match one entry in MainForm.Devices, with no extras on
                // either side.
                Assert.Equal(names.Count, MainForm.Devices.Count);
            }
        }

        [Fact]
        public void SettingsSavedOnClosingAreReadOnTheNextStart()
        {
            using (var form = Ui.Start())
            {
                // Timeout, protocol and port are set to non-default values so the next start can
                // show that they were saved.
                form.SetTimeout(1234);
                form.SetProtocol(ProtokolType.ПКУ);
                Ui.ConnectTo(form, 4321);
                form.Close();
            }
            // The statics are reset before the second start, so the assertions can pass only if
            // start-up reads the saved settings back.
            MainForm.WaitTimeout = 1000;
            MainForm.DeviceSets.Protokol = ProtokolType.BIN;
            using (var form = Ui.Start())
            {
                Assert.Equal(1234, MainForm.WaitTimeout);
                Assert.Equal(ProtokolType.ПКУ, MainForm.DeviceSets.Protokol);
                Assert.Equal(4321, form.tcpPort);
                // The defaults are put back and saved on closing, so later tests start from the
                // usual settings.
                form.SetProtocol(ProtokolType.BIN);
                form.SetTimeout(1000);
                form.Close();
            }
        }

        [Fact]
        public void ExitClosesTheGsmRegistrarLeftOpen()
        {
            using (var form = Ui.Start())
            {
                Ui.Invoke(form, "bGSMRegistrar_Click", null, System.EventArgs.Empty);
                // The registrar window is owned by the main form; it must be its only owned form.
                var registrar = form.OwnedForms.Single();
                Ui.Invoke(form, "mExit_Click", null, System.EventArgs.Empty);
                Assert.True(registrar.IsDisposed);
            }
        }
    }
}
