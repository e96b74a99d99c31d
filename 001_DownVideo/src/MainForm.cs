using System;
using System.Windows.Forms;

/// <summary>
/// The program's main window, with the banner along its top.
/// </summary>
sealed partial class MainForm : Form
{
    public MainForm()
    {
        InitializeComponent();
    }

    private void MainForm_Load(object sender, EventArgs e)
    {
        bannerHost.AddBanner();
        bannerHost.ShowBanner();
    }
}
