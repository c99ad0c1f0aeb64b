using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using Newtonsoft.Json;

namespace DevicesConfig
{
    /// <summary>
    /// The update check: the server's update.json names the date and the zip of the newest package;
    /// a package newer than updateDate is unpacked into the Update folder beside the program.
    /// </summary>
    public partial class MainForm
    {
        /// <summary>What the update server offers (update.json).</summary>
        private class UpdateInfo
        {
            public DateTime date;
            public string file;
        }

        /// <summary>The update server's address, HKCU value "UpdateServer"; null when not set.</summary>
        internal static string UpdateServer
        {
            get
            {
                using (RegistryKey Settings = Registry.CurrentUser.OpenSubKey(@"Software\НТЦ Арго\Конфигуратор устройств"))
                    return Settings == null ? null : Settings.GetValue("UpdateServer") as String;
            }
        }

        private async void mUpdate_Click(object sender, EventArgs e)
        {
            mUpdate.Enabled = false;
            try
            {
                await CheckUpdate();
            }
            finally
            {
                mUpdate.Enabled = true;
            }
        }

        /// <summary>Asks the update server; true when a newer package was unpacked and its date stored.</summary>
        internal async Task<bool> CheckUpdate()
        {
            String server = UpdateServer;
            if (String.IsNullOrEmpty(server))
            {
                WriteStatus("Сервер обновлений не задан (параметр UpdateServer)", StatusType.Warning);
                return false;
            }
            server = server.TrimEnd('/');
            try
            {
                using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                {
                    UpdateInfo info = JsonConvert.DeserializeObject<UpdateInfo>(await client.GetStringAsync(server + "/update.json"));
                    if (info == null || String.IsNullOrEmpty(info.file))
                        throw new InvalidDataException("в update.json нет имени файла обновления");
                    if (info.date <= updateDate)
                    {
                        WriteStatus("Обновлений нет", StatusType.Ok);
                        return false;
                    }

                    byte[] package = await client.GetByteArrayAsync(server + "/" + info.file);
                    new FastZip().ExtractZip(new MemoryStream(package), EXEPath + "\\Update", FastZip.Overwrite.Always, null, null, null, true, true);
                    // Stored as the QWORD LoadProgramSettings reads back; a user who may not write the
                    // machine-wide key keeps the date for this session only.
                    try {
                        using (RegistryKey Settings = Registry.LocalMachine.CreateSubKey(@"Software\НТЦ Арго\Конфигуратор устройств"))
                            Settings.SetValue("Update", info.date.ToBinary(), RegistryValueKind.QWord);
                    } catch { }
                    updateDate = info.date;
                    WriteStatus("Обновление от " + info.date.ToString("dd.MM.yyyy HH:mm") + " распаковано в папку Update", StatusType.Ok);
                    return true;
                }
            }
            catch (Exception e)
            {
                WriteStatus("Ошибка проверки обновлений: " + e.GetBaseException().Message, StatusType.Error);
                return false;
            }
        }
    }
}
