/*
 * Checks the entered device name and file name one by one, warning and refocusing the first field
 * that fails. Only then does it create or update the description file through DataFile. Device and
 * DialogResult are set after every check and the file write succeed, so a failed OK leaves the
 * dialog open with nothing returned.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace DevicesConfig
{
    /// <summary>
    /// Adds a device type or renames one: its name and its description file in the data folder.
    /// On OK a new device gets a minimal description file; an edited device has the name
    /// attribute of its file's root changed and the file renamed when its name changed. Device
    /// holds the result; the caller adds it to the lists.
    /// </summary>
    public partial class NewDeviceEdit : Form
    {
        /// <summary>
        /// In add mode this holds default(RefDevice) until OK succeeds. In edit mode it holds the
        /// original name and bare file name until then, and the checks compare against it.
        /// </summary>
        public RefDevice Device { get; private set; }
        private readonly bool isNew;

        public NewDeviceEdit()
        {
            InitializeComponent();
            isNew = true;
            Text = "Новое устройство";
        }

        public NewDeviceEdit(RefDevice? device) : this()
        {
            // A null device keeps the add mode set by the chained constructor.
            if (device == null) return;
            isNew = false;
            // Under Mono the main window's list keeps a separator before the file name.
            Device = new RefDevice(device.Value.Name, Path.GetFileName(device.Value.file));
            tbName.Text = Device.Name;
            tbFile.Text = Device.file;
            Text = "Редактирование устройства";
        }

        /// <summary>
        /// Full name of a description file in the data folder. The folder setting is written with
        /// backslashes; they are turned into this system's separator, so under Mono the file lands
        /// where XDocument.Load of the backslash path (read as a URI) finds it.
        /// </summary>
        private static string DataFile(string file)
        {
            return Path.Combine((MainForm.EXEPath + MainForm.sDataPath).Replace('\\', Path.DirectorySeparatorChar), file);
        }

        private void Warn(string text, Control focus)
        {
            MessageBox.Show(text, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // Focus goes back to the field that failed, so the user can correct it in place.
            focus.Focus();
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            string name = tbName.Text.Trim();
            string file = tbFile.Text.Trim();
            if (name == "")
            {
                Warn("Введите наименование устройства.", tbName);
                return;
            }
            if (file == "")
            {
                Warn("Введите имя файла описания.", tbFile);
                return;
            }
            // Only *.xml files of the data folder are read as device descriptions.
            if (!file.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
                file += ".xml";
            // Separators and the colon are refused as well, so the file can only be a plain name
            // inside the data folder.
            if (file.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || file.IndexOfAny(new[] { '\\', '/', ':' }) >= 0)
            {
                Warn("Имя файла содержит недопустимые символы.", tbFile);
                return;
            }
            string lower = file.ToLower();
            // The test uses Contains, not equality, so any name holding these, such as
            // "oldmaindata.xml", is refused too.
            if (lower.Contains("routetypes.xml") || lower.Contains("maindata.xml"))
            {
                Warn("Это имя файла занято программой, выберите другое.", tbFile);
                return;
            }
            // Names compare case-sensitively. In edit mode the device's own entry, found by its
            // file name, is skipped so the name can be kept. In add mode the || stops before
            // Device is read.
            if (MainForm.Devices.Any(d => d.Name == name && (isNew || Path.GetFileName(d.file) != Device.file)))
            {
                Warn("Устройство с таким наименованием уже есть.", tbName);
                return;
            }

            // The comparison is case-sensitive, so a case-only rename still counts as a change and
            // the file is moved below.
            bool fileChanged = isNew || file != Device.file;
            // A change of letter case only renames the same file.
            if (fileChanged && (isNew || !string.Equals(file, Device.file, StringComparison.OrdinalIgnoreCase)) && File.Exists(DataFile(file)))
            {
                Warn("Файл " + file + " уже существует.", tbFile);
                return;
            }

            try
            {
                if (isNew)
                {
                    // A new file gets the root name attribute, default settings and one empty
                    // Version section with its lists.
                    XDocument doc = new XDocument(
                        new XElement("root", new XAttribute("name", name),
                            new XElement("Settings",
                                new XAttribute("address", 2),
                                new XAttribute("protocol", ProtokolType.BIN.ToString()),
                                new XAttribute("SoftVerCode", "0A")),
                            new XElement("Version",
                                new XElement("ver", "1.0.0.0"),
                                new XElement("DataList"),
                                new XElement("Commands"),
                                new XElement("CommandQueues"))));
                    doc.Save(DataFile(file));
                }
                else if (fileChanged || name != Device.Name)
                {
                    // The file is read before it is moved, so a broken file stays where it was.
                    XDocument doc = XDocument.Load(DataFile(Device.file));
                    // A file whose root is not "root" is left untouched, and the dialog stays
                    // open.
                    if (doc.Root == null || doc.Root.Name != "root")
                    {
                        Warn("Файл " + Device.file + " не является описанием устройства.", tbFile);
                        return;
                    }
                    doc.Root.SetAttributeValue("name", name);
                    // With only the name changed, the file is saved in place. With a new file name
                    // it is moved first and then saved at the new path.
                    if (fileChanged)
                        File.Move(DataFile(Device.file), DataFile(file));
                    doc.Save(DataFile(file));
                }
            }
            catch (Exception ex)
            {
                // Any load, move or save error leaves the dialog open and Device unchanged. A save
                // that fails after the move leaves the file under its new name.
                MessageBox.Show("Не удалось записать файл описания устройства:\n" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Device takes the trimmed name and the file name with ".xml", and OK closes the modal
            // dialog.
            Device = new RefDevice(name, file);
            DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton is bOK, so Enter runs the checks in bOK_Click. bCancel closes with Cancel
        /// and writes nothing.
        /// </summary>
        private void InitializeComponent()
        {
            this.lName = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.lFile = new System.Windows.Forms.Label();
            this.tbFile = new System.Windows.Forms.TextBox();
            this.bOK = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lName
            // 
            this.lName.AutoSize = true;
            this.lName.Location = new System.Drawing.Point(12, 15);
            this.lName.Name = "lName";
            this.lName.Size = new System.Drawing.Size(86, 13);
            this.lName.TabIndex = 0;
            this.lName.Text = "Наименование:";
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(120, 12);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(250, 20);
            this.tbName.TabIndex = 1;
            // 
            // lFile
            // 
            this.lFile.AutoSize = true;
            this.lFile.Location = new System.Drawing.Point(12, 41);
            this.lFile.Name = "lFile";
            this.lFile.Size = new System.Drawing.Size(89, 13);
            this.lFile.TabIndex = 2;
            this.lFile.Text = "Файл описания:";
            // 
            // tbFile
            // 
            this.tbFile.Location = new System.Drawing.Point(120, 38);
            this.tbFile.Name = "tbFile";
            this.tbFile.Size = new System.Drawing.Size(250, 20);
            this.tbFile.TabIndex = 3;
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(214, 72);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 4;
            this.bOK.Text = "ОК";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(295, 72);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 5;
            this.bCancel.Text = "Отмена";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // NewDeviceEdit
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(384, 107);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.tbFile);
            this.Controls.Add(this.lFile);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.lName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewDeviceEdit";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Устройство";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lName;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label lFile;
        private System.Windows.Forms.TextBox tbFile;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.Button bCancel;
    }
}
