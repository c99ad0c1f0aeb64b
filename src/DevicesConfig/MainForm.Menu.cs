/*
 * Handles the main window's route, transit, tool and help menu items. The route and transit
 * checkboxes show or hide their dependent controls and keep TransitType in step with the transit
 * combo box. The LoRa start bytes are set either from the device-address box and port or through a
 * hex prompt. Tools not shipped with the program only report a warning, and the command editor
 * rebuilds the device types after each save.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace DevicesConfig
{
    /// <summary>The service and help menus, routes and transit.</summary>
    public partial class MainForm
    {
        #region Routes and transit

        private void mRouteEdit_Click(object sender, EventArgs e)
        {
            // The route is passed by reference, so the dialog's constructor can replace
            // CurrentRoute itself and not only edit its fields.
            using (var form = new RouteSet(ref CurrentRoute)) form.ShowDialog(this);
        }

        private void mRoutesConfig_Click(object sender, EventArgs e)
        {
            using (var form = new RoutesConfig()) form.ShowDialog(this);
        }

        private void UseRoute_CheckedChanged(object sender, EventArgs e)
        {
            // Unticking closes a route that is still open. The label is set after that call, so it
            // shows RouteWasOpen as the call leaves it.
            if (!UseRoute.Checked && RouteWasOpen) ClosingRoute();
            lRouteStatus.Text = RouteWasOpen ? "Маршрут открыт" : "Маршрут закрыт";
            lRouteStatus.Visible = UseRoute.Checked;
        }

        private void UseTransit_CheckedChanged(object sender, EventArgs e)
        {
            cbTransitType.Enabled = cbTransitType.Visible = UseTransit.Checked;
            panelDevaddr.Visible = UseTransit.Checked && TransitType == ETransitType.LoRaServer;
        }

        private void cbTransitType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is chosen, and then TransitType keeps its value.
            // Otherwise the item position is cast to ETransitType, so the combo items must follow
            // the enum's order.
            if (cbTransitType.SelectedIndex >= 0) TransitType = (ETransitType)cbTransitType.SelectedIndex;
            panelDevaddr.Visible = UseTransit.Checked && TransitType == ETransitType.LoRaServer;
        }

        /// <summary>Enter takes the LoRa device address and port as the server's start bytes.</summary>
        private void tbDevAddr_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;
            // The address is left-padded to eight hex digits, e.g. "1A2B" becomes "00001A2B", and
            // the port value is appended as one more byte. Longer text is not cut.
            LoraTransSet.StartBytes = DeviceWork.HexStringToBytes(tbDevAddr.Text.PadLeft(8, '0'))
                .Concat(new[] { (byte)numPort.Value }).ToArray();
            WriteStatus("LoRa: " + DeviceWork.BytesToHexString(LoraTransSet.StartBytes, ' '), StatusType.Ok);
        }

        private void tbDevAddr_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only hex digits and control keys such as Backspace get through. Pasted text is not
            // filtered here.
            e.Handled = !char.IsControl(e.KeyChar) && !Uri.IsHexDigit(e.KeyChar);
        }

        private void mTransitParams_Click(object sender, EventArgs e)
        {
            using (var form = new TransitParams(TransSet)) form.ShowDialog(this);
        }

        private void mTransSmartOn_Click(object sender, EventArgs e)
        {
            WriteStatus("Транзит через SmartOn передаёт команды без изменений: параметров нет", StatusType.Warning);
        }

        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            // PasswordForm is reused as a plain hex prompt by changing its caption and label. On
            // Cancel the start bytes stay as they were.
            using (var form = new PasswordForm(DeviceWork.BytesToHexString(LoraTransSet.StartBytes)) { Text = "Параметры транзита через LoRa" })
            {
                form.lPassword.Text = "Начальные байты (Hex):";
                if (form.ShowDialog(this) == DialogResult.OK)
                    LoraTransSet.StartBytes = DeviceWork.HexStringToBytes(form.Password);
            }
        }

        #endregion

        #region Other configurators

        private void mCommandsConfig_Click(object sender, EventArgs e)
        {
            if (Devices.Count == 0)
            {
                WriteStatus("Нет описаний устройств", StatusType.Warning);
                return;
            }
            // With no device chosen yet (as at start) the editor opens at the first one.
            var config = new ComConfig(Math.Max(0, DeviceType.SelectedIndex), Math.Max(0, cbVersion.SelectedIndex));
            // The handler is subscribed before ShowDialog, so every save made inside the modal
            // editor rebuilds the device lists. The version index is read first because
            // CreateDevicesTypes refills cbVersion, and it is put back only while it is still in
            // range.
            config.SaveConfig += (s, a) =>
            {
                int variant = cbVersion.SelectedIndex;
                CreateDevicesTypes();
                if (variant < cbVersion.Items.Count) cbVersion.SelectedIndex = variant;
            };
            using (config) config.ShowDialog(this);
        }

        private void bGSMRegistrar_Click(object sender, EventArgs e)
        {
            // The window is opened modeless with this form as owner, so it stays above the main
            // window and closes with it.
            new GSMRegistrar.GSMRegisrarConfig().Show(this);
        }

        private void mGsmAsuno_Click(object sender, EventArgs e)
        {
            new GSM_ASUNO.GsmAsunoForm().Show(this);
        }

        private void gprs_config_Click(object sender, EventArgs e)
        {
            NotInProgram(gprs_config);
        }

        private void rash_config_Click(object sender, EventArgs e)
        {
            NotInProgram(rash_config);
        }

        private void mLEDController_Click(object sender, EventArgs e)
        {
            NotInProgram(toolStripMenuItem3);
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            NotInProgram(toolStripMenuItem2);
        }

        private void NotInProgram(ToolStripItem item)
        {
            // Ampersands are the menu's access-key markers, so "&Tools" is shown as "Tools".
            WriteStatus("\"" + item.Text.Replace("&", "") + "\": этот инструмент не входит в программу", StatusType.Warning);
        }

        #endregion

        #region Help

        private void mHelpFile_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, EXEPath + @"\Help\index.html");
        }

        private void mAbout_Click(object sender, EventArgs e)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            // The executing assembly must carry an AssemblyTitle attribute for this to succeed.
            string title = assembly.GetCustomAttribute<AssemblyTitleAttribute>().Title;
            MessageBox.Show(this, title + "\nВерсия " + assembly.GetName().Version, "О программе");
        }

        /// <summary>The hidden expert item shows itself while the mode is on.</summary>
        private void mExpert_Click(object sender, EventArgs e)
        {
            mExpert.Visible = !mExpert.Visible;
        }

        #endregion
    }
}
