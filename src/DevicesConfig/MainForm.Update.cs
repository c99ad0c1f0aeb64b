using System;

namespace DevicesConfig
{
    public partial class MainForm
    {
        private void mUpdate_Click(object sender, EventArgs e)
        {
        }
    }
}
