/*
 * Builds the program's MDI main window: a menu bar whose model and option-file entries come from
 * the group and model table in CMiscellaneous.getGroups, plus a status strip. Each model entry
 * packs the action, group, model and chosen files into a CRunParams. That CRunParams goes to
 * optionsFrm through openModel, or to optionFrm through openOptionFrm and showOptionFrm. The
 * dataset is always asked for last, through askDataFile, and an empty answer stops the action.
 * Settings are saved when the window closes, and an update check starts when it loads.
 */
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

        /// <summary>
        /// The menus are filled once, at construction, so the Model and Option File menus show the
        /// group table as it was when the window was built.
        /// </summary>
        private void InitializeComponent()
        {
            menuStrip1 = new MenuStrip();
            fileMenu = new ToolStripMenuItem("&File");
            fileMenu.DropDownItems.Add("&View Dataset...", null, new EventHandler(viewDataMenu_Click));
            fileMenu.DropDownItems.Add("E&xit", null, new EventHandler(exitMenu_Click));

            optionFileMenu = new ToolStripMenuItem("&Option File");
            optionFileMenu.DropDownItems.Add(groupModelMenu("&New...", eToDo.create));
            optionFileMenu.DropDownItems.Add(groupModelMenu("&Edit...", eToDo.edit));
            optionFileMenu.DropDownItems.Add(groupModelMenu("&View...", eToDo.view));

            modelMenu = new ToolStripMenuItem("&Model");
            // One entry per group and model; Exponential and ToxicoDiffusion run only in optionFrm.
            CGroups<string, CModels<string, CModelAttr<string>>> oGroups = CMiscellaneous.getGroups();
            foreach (string sGroup in oGroups.getGroupNames())
            {
                ToolStripMenuItem groupMenu = new ToolStripMenuItem(sGroup);
                foreach (string sModel in oGroups.getGroup(sGroup).getNames())
                    if (sModel == "Exponential" || sModel == "ToxicoDiffusion")
                        groupMenu.DropDownItems.Add(sModel, null, delegate { openOptionFrm(eToDo.run, sGroup, sModel); });
                    else
                        groupMenu.DropDownItems.Add(sModel, null, new EventHandler(modelMenu_Click));
                modelMenu.DropDownItems.Add(groupMenu);
            }

            toolsMenu = new ToolStripMenuItem("&Tools");
            toolsMenu.DropDownItems.Add("ten &Berge...", null, new EventHandler(tenBergeMenu_Click));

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

        /// <summary>
        /// Asks for a dataset; empty when the user cancels. The path is written with backslashes,
        /// as the program's paths are.
        /// </summary>
        public string askDataFile()
        {
            OpenFileDialog ofdDax = new OpenFileDialog();
            ofdDax.Filter = "Dataset (*.dax)|*.dax";
            ofdDax.InitialDirectory = CMiscellaneous.getPath4Type(eFileTypes.daxFile);
            // For example, a chosen file "C:/data/a.dax" comes back as "C:\data\a.dax", and a
            // cancelled dialog gives "".
            return ofdDax.ShowDialog(this) == DialogResult.OK ? ofdDax.FileName.Replace('/', '\\') : "";
        }

        private void viewDataMenu_Click(object sender, EventArgs e)
        {
            string sDax = askDataFile();
            if (string.IsNullOrEmpty(sDax))
                return;
            DataForm dataForm = new DataForm(sDax, this);
            // The data screen is shown only when its InitVariables(false) returns true; otherwise
            // it is simply not shown.
            if (dataForm.InitVariables(false))
                dataForm.Show();
        }

        private void modelMenu_Click(object sender, EventArgs e)
        {
            string sDax = askDataFile();
            // The sender is the model's menu item, and its OwnerItem is the group item built in
            // InitializeComponent, so that item's text is the group name.
            if (!string.IsNullOrEmpty(sDax))
                openModel(((ToolStripItem)sender).OwnerItem.Text, ((ToolStripItem)sender).Text, sDax);
        }

        /// <summary>
        /// Opens the options screen to run a model on a dataset.
        /// </summary>
        public optionsFrm openModel(string sGroup, string sModel, string sDax)
        {
            CRunParams runParms = new CRunParams();
            runParms.doWhat = eToDo.run;
            runParms.ModelGroup = sGroup;
            runParms.ModelName = sModel;
            runParms.DaxFile = sDax;
            optionsFrm optsFrm = new optionsFrm(this, ref runParms, null);
            // The screen is returned even when InitVariables fails, so a caller may get a form
            // that was never shown.
            if (optsFrm.InitVariables(false))
                optsFrm.Show();
            return optsFrm;
        }

        /// <summary>
        /// A menu item holding the model table's groups, each with its models; a model opens the
        /// older options screen for what eWhat says.
        /// </summary>
        private ToolStripMenuItem groupModelMenu(string sText, eToDo eWhat)
        {
            ToolStripMenuItem tsmiWhat = new ToolStripMenuItem(sText);
            CGroups<string, CModels<string, CModelAttr<string>>> oGroups = CMiscellaneous.getGroups();
            foreach (string sGroup in oGroups.getGroupNames())
            {
                ToolStripMenuItem tsmiGroup = new ToolStripMenuItem(sGroup);
                foreach (string sModel in oGroups.getGroup(sGroup).getNames())
                    tsmiGroup.DropDownItems.Add(sModel, null, delegate { openOptionFrm(eWhat, sGroup, sModel); });
                tsmiWhat.DropDownItems.Add(tsmiGroup);
            }
            return tsmiWhat;
        }

        /// <summary>
        /// Asks for the option file to edit or view, then for the dataset, and opens the older
        /// options screen.
        /// </summary>
        private void openOptionFrm(eToDo eWhat, string sGroup, string sModel)
        {
            CRunParams runParms = new CRunParams();
            runParms.doWhat = eWhat;
            runParms.ModelGroup = sGroup;
            runParms.ModelName = sModel;
            // Only edit and view need an existing option file; create and run skip this dialog,
            // and cancelling it ends the action before the dataset is asked for.
            if (eWhat == eToDo.edit || eWhat == eToDo.view)
            {
                OpenFileDialog ofdOpt = new OpenFileDialog();
                ofdOpt.Filter = "Option files (*.opt)|*.opt";
                ofdOpt.InitialDirectory = CMiscellaneous.getPath4Type(eFileTypes.optFile);
                if (ofdOpt.ShowDialog(this) != DialogResult.OK)
                    return;
                runParms.OptionFile = ofdOpt.FileName;
            }
            runParms.DaxFile = askDataFile();
            if (!string.IsNullOrEmpty(runParms.DaxFile))
                showOptionFrm(runParms);
        }

        /// <summary>
        /// Shows the older options screen as a child window; null when it cannot start.
        /// </summary>
        public optionFrm showOptionFrm(CRunParams runParms)
        {
            optionFrm optFrm = new optionFrm(this, ref runParms);
            // A screen that cannot start is disposed at once and never gets an MdiParent, so no
            // half-built child window is left in the MDI parent.
            if (!optFrm.InitVariables(false))
            {
                optFrm.Dispose();
                return null;
            }
            optFrm.MdiParent = this;
            optFrm.Show();
            return optFrm;
        }

        private void exitMenu_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Opens the ten Berge screen on a settings file, SysData\tenBerge.xml unless the user picks
        /// another.
        /// </summary>
        private void tenBergeMenu_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "ten Berge settings (*.xml)|*.xml";
            openFileDialog.InitialDirectory = CMiscellaneous.convBS2Slash(CMiscellaneous.getBMDS_HOME() + "SysData", new char[] { '\\' });
            openFileDialog.FileName = "tenBerge.xml";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                TenBergeFrm oForm = new TenBergeFrm(openFileDialog.FileName);
                oForm.MdiParent = this;
                oForm.Show();
            }
        }

        private void mainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Properties.Settings changed during the session are written only here, when the main
            // window closes.
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// At start, checks for updates as the updateCheck setting asks.
        /// </summary>
        private void mainForm_Load(object sender, EventArgs e)
        {
            // The constructor does the work; the created object is not kept.
            new NotifyUpdate(false);
        }

        private void checkUpdatesMenu_Click(object sender, EventArgs e)
        {
            NotifyUpdate.ForceDownload = true;
            new NotifyUpdate(true);
        }
    }
}
