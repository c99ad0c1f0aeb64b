/*
 * Test helpers that open the main window, read its fields and call its non-public methods by
 * reflection, and point it at a local socket; test parallelization is off for the assembly, so
 * these windows are used one test at a time.
 */
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DevicesConfig.Tests
{
    /// <summary>Starts the main window as Program.Main does and reaches its controls.</summary>
    static class Ui
    {
        public static MainForm Start()
        {
            var form = new MainForm();
            form.Show();
            // Processes queued window messages so the shown form has handled its startup events
            // before a test touches it.
            Application.DoEvents();
            return form;
        }

        public static T Get<T>(object owner, string name)
        {
            // Public and non-public instance fields are both found; an unknown name makes GetField
            // return null, so GetValue throws NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static void Invoke(object owner, string method, params object[] args)
        {
            // Only non-public instance methods are searched, so a public method name also ends in
            // NullReferenceException.
            owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
        }

        /// <summary>Points the window at a socket on this machine through the connection dialog.</summary>
        public static void ConnectTo(MainForm form, int port)
        {
            var dialog = new ConnectParams(form);
            dialog.rbSocket.Checked = true;
            dialog.tbIPaddress.Text = "127.0.0.1";
            dialog.tbPort.Value = port;
            // The dialog is never shown; its controls are set directly and passed to the form as
            // if the user had confirmed them.
            form.SetSettings(dialog);
        }
    }
}
