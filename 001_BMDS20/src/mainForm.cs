using System;
using System.Windows.Forms;

namespace BMDS20
{
    /// <summary>
    /// The main window: an MDI parent whose menus open the program's screens, with a status strip
    /// the child screens write to.
    /// </summary>
    public class mainForm : Form
    {
        public static int miMdiKidCount = 0;
        public StatusStrip statusStrip1;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileMenu;
        private ToolStripMenuItem optionFileMenu;
        private ToolStripMenuItem modelMenu;
        private ToolStripMenuItem toolsMenu;
        private ToolStripMenuItem helpMenu;

        public mainForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            menuStrip1 = new MenuStrip();
            fileMenu = new ToolStripMenuItem("&File");
            fileMenu.DropDownItems.Add("E&xit", null, new EventHandler(exitMenu_Click));

            optionFileMenu = new ToolStripMenuItem("&Option File");

            modelMenu = new ToolStripMenuItem("&Model");

            toolsMenu = new ToolStripMenuItem("&Tools");

            helpMenu = new ToolStripMenuItem("&Help");
            helpMenu.DropDownItems.Add("Check for &Updates", null, new EventHandler(checkUpdatesMenu_Click));

            menuStrip1.Items.AddRange(new ToolStripItem[] { fileMenu, optionFileMenu, modelMenu, toolsMenu, helpMenu });

            statusStrip1 = new StatusStrip();
            ToolStripStatusLabel leftToolStripStatusLabel = new ToolStripStatusLabel();
            leftToolStripStatusLabel.Name = "leftToolStripStatusLabel";
            leftToolStripStatusLabel.Spring = true;
            leftToolStripStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            leftToolStripStatusLabel.Text = "Ready";
            ToolStripProgressBar toolStripProgressBar = new ToolStripProgressBar();
            toolStripProgressBar.Name = "toolStripProgressBar";
            toolStripProgressBar.Visible = false;
            statusStrip1.Items.AddRange(new ToolStripItem[] { leftToolStripStatusLabel, toolStripProgressBar });

            IsMdiContainer = true;
            MainMenuStrip = menuStrip1;
            Controls.Add(statusStrip1);
            Controls.Add(menuStrip1);
            Text = "BMDS 2.0";
            Size = new System.Drawing.Size(900, 650);
            FormClosed += new FormClosedEventHandler(mainForm_FormClosed);
            Load += new EventHandler(mainForm_Load);
        }

        private void exitMenu_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void mainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// At start, checks for updates as the updateCheck setting asks.
        /// </summary>
        private void mainForm_Load(object sender, EventArgs e)
        {
            new NotifyUpdate(false);
        }

        private void checkUpdatesMenu_Click(object sender, EventArgs e)
        {
            NotifyUpdate.ForceDownload = true;
            new NotifyUpdate(true);
        }
    }
}
