/*
 * Runs MainForm.CheckUpdate against a FolderServer on the loopback address, which serves a sample
 * package built in a temp folder. xUnit creates a new instance for each test, so the constructor
 * and Dispose wrap every test. The constructor saves the two registry values that the check reads
 * and writes, clears the unpack folder and builds the site. Dispose puts all of this back. Each
 * test starts the server on a free port, points the UpdateServer value at it, sets the form's
 * current date and then runs the check through the message-pumping helper.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using UpdateServer;
using Xunit;

namespace DevicesConfig.Tests
{
    /// <summary>The update check against the update server stand-in on 127.0.0.1.</summary>
    public class UpdateTests : IDisposable
    {
        const string Key = @"Software\НТЦ Арго\Конфигуратор устройств";
        static readonly DateTime Offered = new DateTime(2026, 12, 1);
        /// <summary>
        /// Each instance gets its own folder from a new GUID, and Dispose deletes it.
        /// </summary>
        readonly string site = Path.Combine(Path.GetTempPath(), "UpdateTests." + Guid.NewGuid().ToString("N"));
        readonly string unpacked = Path.Combine(MainForm.EXEPath, "Update");
        readonly object storedDate, storedServer;

        public UpdateTests()
        {
            using (var key = Registry.LocalMachine.CreateSubKey(Key)) storedDate = key.GetValue("Update");
            using (var key = Registry.CurrentUser.CreateSubKey(Key)) storedServer = key.GetValue("UpdateServer");
            // The folder is cleared first, so the unpacked-file check and the no-folder check see
            // only this test's work.
            if (Directory.Exists(unpacked)) Directory.Delete(unpacked, true);
            Sample.Make(site, Offered);
        }

        public void Dispose()
        {
            // The saved value is written back as QWord because SetValue on a boxed long would
            // otherwise store a string, and the first test reads it back with an Int64 cast. A
            // value that was absent before the test is deleted again.
            using (var key = Registry.LocalMachine.CreateSubKey(Key))
                if (storedDate == null) key.DeleteValue("Update", false); else key.SetValue("Update", storedDate, RegistryValueKind.QWord);
            using (var key = Registry.CurrentUser.CreateSubKey(Key))
                if (storedServer == null) key.DeleteValue("UpdateServer", false); else key.SetValue("UpdateServer", storedServer);
            if (Directory.Exists(unpacked)) Directory.Delete(unpacked, true);
            Directory.Delete(site, true);
        }

        static int FreePort()
        {
            // Port 0 lets the system pick an unused loopback port, and the listener is stopped at
            // once so the server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static void SetServer(string url)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(Key)) key.SetValue("UpdateServer", url);
        }

        /// <summary>Pumps the window's messages while the check awaits the server.</summary>
        static bool Check(MainForm form)
        {
            Task<bool> task = form.CheckUpdate();
            // Pumping lets the continuations that the check posts to the window's message loop
            // run. Result is read only after the task completes, so it never blocks, and a faulted
            // task rethrows there.
            while (!task.IsCompleted)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return task.Result;
        }

        [Fact]
        public void NewerPackageIsUnpackedAndItsDateStored()
        {
            using (var server = new FolderServer(site))
            using (var form = Ui.Start())
            {
                server.Start(FreePort());
                SetServer(server.Url);
                // One day older than the offered date, so the package counts as newer.
                form.updateDate = Offered.AddDays(-1);

                Assert.True(Check(form));
                Assert.True(File.Exists(Path.Combine(unpacked, Sample.Entry)));
                // The manifest must be fetched first, then the package, and nothing else.
                Assert.Equal(new[] { "/update.json", "/package.zip" }, server.Requests);
                using (var key = Registry.LocalMachine.OpenSubKey(Key))
                    Assert.Equal(Offered, DateTime.FromBinary((Int64)key.GetValue("Update", DateTime.MinValue.ToBinary())));
                Assert.Equal(Offered, form.updateDate);
            }
        }

        [Fact]
        public void EqualDateFetchesNothing()
        {
            using (var server = new FolderServer(site))
            using (var form = Ui.Start())
            {
                server.Start(FreePort());
                SetServer(server.Url);
                // The same date as offered, so only the manifest is fetched and nothing is
                // unpacked.
                form.updateDate = Offered;

                Assert.False(Check(form));
                Assert.Equal(new[] { "/update.json" }, server.Requests);
                Assert.False(Directory.Exists(unpacked));
                Assert.Equal("Обновлений нет", Ui.Get<ToolStripStatusLabel>(form, "Status").Text);
            }
        }

        [Fact]
        public void UnreachableServerShowsAnError()
        {
            using (var form = Ui.Start())
            {
                // No server is started on this port, so the connection is refused and the check
                // must report failure through its result and the status text rather than throw.
                SetServer("http://127.0.0.1:" + FreePort() + "/");

                Assert.False(Check(form));
                Assert.StartsWith("Ошибка проверки обновлений", Ui.Get<ToolStripStatusLabel>(form, "Status").Text);
            }
        }
    }
}
