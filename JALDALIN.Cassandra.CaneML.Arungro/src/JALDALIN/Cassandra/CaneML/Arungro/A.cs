using System;
using System.Windows.Forms;
using App.Attributes;

namespace JALDALIN.Cassandra.CaneML.Arungro
{
    public class ArungroAPI : JALDALIN.Cassandra.CaneML.Interfaces.ICane
    {
        /// <summary>
        /// Hold the check messages from the latest checked Update; each call overwrites both.
        /// </summary>
        private string preConditionsResult;
        private string postConditionsResult;

        public ArungroAPI()
        {
        }

        public void Info()
        {
        }

        public void Update(JALDALIN.Cassandra.CaneML.Interfaces.IStrategyCane st,
            JALDALIN.Cassandra.CaneML.Interfaces.Rates r, JALDALIN.Cassandra.CaneML.Interfaces.States s,
            JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary a, JALDALIN.Cassandra.CaneML.Interfaces.States s1,
            JALDALIN.Cassandra.CaneML.Interfaces.Exogenous ex, JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal se,
            JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal re, CRA.AgroManagement.ActEvents ae, bool saveLog, string callID)
        {
            var preconditions = new EC.DORDALIA.MARS.ModelLayer.Core.Preconditions();
            // Preconditions are tested before st.Update so they see the inputs unchanged, and
            // postconditions after it so they see the updated state.
            this.preConditionsResult = st.TestPreConditions(r, s, a, s1, ex, re, se, callID);            
            st.Update(r, s, a, s1, ex, re, se, ae);
            this.postConditionsResult = st.TestPostConditions(r, s, a, s1, ex, re, se, callID);
            // An empty string from a check counts as passed, so the reporter is skipped when both
            // checks return "".
            if (this.preConditionsResult != "" || this.postConditionsResult != "")
            {
                // Precondition text comes first, then postcondition text; the label joins a pooled
                // prefix with the strategy's ToString.
                preconditions.TestsOut(this.preConditionsResult + this.postConditionsResult, 
                    saveLog, 
                    StringPool.GetString(26734) + st.ToString());
            }

            preconditions = null;
        }

        /// <summary>
        /// Same update with no condition testing and no reporting.
        /// </summary>
        public void Update(JALDALIN.Cassandra.CaneML.Interfaces.IStrategyCane st,
            JALDALIN.Cassandra.CaneML.Interfaces.Rates r, JALDALIN.Cassandra.CaneML.Interfaces.States s,
            JALDALIN.Cassandra.CaneML.Interfaces.Auxiliary a, JALDALIN.Cassandra.CaneML.Interfaces.States s1,
            JALDALIN.Cassandra.CaneML.Interfaces.Exogenous ex, JALDALIN.Cassandra.CaneML.Interfaces.StatesExternal se,
            JALDALIN.Cassandra.CaneML.Interfaces.RatesExternal re, CRA.AgroManagement.ActEvents ae)
        {
            //execute Update strategy method
            st.Update(r, s, a, s1, ex, re, se, ae);
        }
        
    }
}

namespace JALDALIN.Cassandra.CaneML.Arungro
{
    public class frmAbout : Form
    {
        private Button btnClose;
        private Label lblTitle;
        private Label lblLicense;
        private Label lblCopyright;
        private LinkLabel lnkWebsite;
        private Button btnHelp;
        private Label lblDescription;
        private Label lblDetails;
        private Label lblVersion;
        private Button btnManual;
        /// <summary>
        /// GetFullPath runs when the form is constructed, so a relative path resolves against the
        /// current directory at that moment.
        /// </summary>
        private string helpFilePath = System.IO.Path.GetFullPath(StringPool.GetString(27921));
        private string manualFilePath = System.IO.Path.GetFullPath(StringPool.GetString(28010));
        private PictureBox picBox;

        private PictureBox picLogo;

        private System.ComponentModel.Container components = null;

        public frmAbout()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The designer container is released only when disposing is true, meaning a call from
        /// Dispose rather than from the finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// BeginInit and SuspendLayout here pair with EndInit and ResumeLayout at the end, so
        /// layout runs once after every property is set.
        /// </summary>
        private void InitializeComponent()
        {
            var resources =
                new System.ComponentModel.ComponentResourceManager(typeof (frmAbout));
            btnClose = new Button();
            lblTitle = new Label();
            lblLicense = new Label();
            lblCopyright = new Label();
            lnkWebsite = new LinkLabel();
            btnHelp = new Button();
            lblDescription = new Label();
            lblDetails = new Label();
            lblVersion = new Label();
            btnManual = new Button();
            picBox = new PictureBox();
            picLogo = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(picBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(picLogo)).BeginInit();
            SuspendLayout();
            btnClose.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnClose.FlatStyle = FlatStyle.System;
            btnClose.Location = new System.Drawing.Point(274, 325);
            btnClose.Name = StringPool.GetString(26785);
            btnClose.Size = new System.Drawing.Size(77, 25);
            btnClose.TabIndex = 0;
            btnClose.Text = StringPool.GetString(26806);
            btnClose.UseVisualStyleBackColor = false;
            lblTitle.Font = new System.Drawing.Font(StringPool.GetString(26813), 13.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblTitle.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            lblTitle.Location = new System.Drawing.Point(75, 21);
            lblTitle.Name = StringPool.GetString(26824);
            lblTitle.Size = new System.Drawing.Size(228, 23);
            lblTitle.TabIndex = 2;
            lblTitle.Text = StringPool.GetString(26837);
            lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            lblLicense.Location = new System.Drawing.Point(12, 307);
            lblLicense.Name = StringPool.GetString(26852);
            lblLicense.Size = new System.Drawing.Size(256, 59);
            lblLicense.TabIndex = 3;
            lblLicense.Text = StringPool.GetString(26865);
            lblLicense.Click += new EventHandler(lblLicense_Click);
            lblCopyright.Location = new System.Drawing.Point(12, 259);
            lblCopyright.Name = StringPool.GetString(27141);
            lblCopyright.Size = new System.Drawing.Size(173, 16);
            lblCopyright.TabIndex = 5;
            lblCopyright.Text = StringPool.GetString(27166);
            lnkWebsite.Font = new System.Drawing.Font(StringPool.GetString(27189), 11.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lnkWebsite.Location = new System.Drawing.Point(60, 141);
            lnkWebsite.Name = StringPool.GetString(27230);
            lnkWebsite.Size = new System.Drawing.Size(267, 23);
            lnkWebsite.TabIndex = 7;
            lnkWebsite.TabStop = true;
            lnkWebsite.Text = StringPool.GetString(27253);
            lnkWebsite.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            lnkWebsite.LinkClicked += new LinkLabelLinkClickedEventHandler(lnkWebsite_LinkClicked);
            btnHelp.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            btnHelp.FlatStyle = FlatStyle.System;
            btnHelp.Location = new System.Drawing.Point(274, 259);
            btnHelp.Name = StringPool.GetString(27312);
            btnHelp.Size = new System.Drawing.Size(77, 26);
            btnHelp.TabIndex = 8;
            btnHelp.Text = StringPool.GetString(27327);
            btnHelp.UseVisualStyleBackColor = false;
            btnHelp.Click += new EventHandler(btnHelp_Click);
            lblDescription.Location = new System.Drawing.Point(12, 180);
            lblDescription.Name = StringPool.GetString(27338);
            lblDescription.Size = new System.Drawing.Size(302, 40);
            lblDescription.TabIndex = 9;
            lblDescription.Text = StringPool.GetString(27351);
            lblDetails.Location = new System.Drawing.Point(12, 220);
            lblDetails.Name = StringPool.GetString(27462);
            lblDetails.Size = new System.Drawing.Size(315, 21);
            lblDetails.TabIndex = 10;
            lblDetails.Text = StringPool.GetString(27475);
            lblVersion.BackColor = System.Drawing.Color.White;
            lblVersion.Font = new System.Drawing.Font(StringPool.GetString(27189), 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblVersion.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
            lblVersion.Location = new System.Drawing.Point(85, 285);
            lblVersion.Name = StringPool.GetString(27594);
            lblVersion.Size = new System.Drawing.Size(160, 16);
            lblVersion.TabIndex = 6;
            lblVersion.Text = StringPool.GetString(27615);
            lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            btnManual.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            btnManual.FlatStyle = FlatStyle.System;
            btnManual.Location = new System.Drawing.Point(274, 291);
            btnManual.Name = StringPool.GetString(27638);
            btnManual.Size = new System.Drawing.Size(77, 28);
            btnManual.TabIndex = 15;
            btnManual.Text = StringPool.GetString(27653);
            btnManual.UseVisualStyleBackColor = false;
            btnManual.Click += new EventHandler(btnManual_Click);
            picBox.Location = new System.Drawing.Point(0, 0);
            picBox.Name = StringPool.GetString(27672);
            picBox.Size = new System.Drawing.Size(100, 50);
            picBox.TabIndex = 19;
            picBox.TabStop = false;
            picLogo.Image = CaneResources.Cassandra_logo_147x44;
            picLogo.Location = new System.Drawing.Point(108, 66);
            picLogo.Name = StringPool.GetString(27695);
            picLogo.Size = new System.Drawing.Size(137, 50);
            picLogo.TabIndex = 18;
            picLogo.TabStop = false;
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(363, 368);
            ControlBox = false;
            Controls.Add(picLogo);
            Controls.Add(picBox);
            Controls.Add(btnManual);
            Controls.Add(lblDetails);
            Controls.Add(lblDescription);
            Controls.Add(btnHelp);
            Controls.Add(lnkWebsite);
            Controls.Add(lblVersion);
            Controls.Add(lblCopyright);
            Controls.Add(lblLicense);
            Controls.Add(lblTitle);
            Controls.Add(btnClose);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = ((System.Drawing.Icon)(resources.GetObject(StringPool.GetString(27718))));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = StringPool.GetString(27739);
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = StringPool.GetString(27756);
            Load += new EventHandler(frmAbout_Load);
            ((System.ComponentModel.ISupportInitialize)(picBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(picLogo)).EndInit();
            ResumeLayout(false);
        }

        private void frmAbout_Load(object sender, EventArgs e)
        {
            var assemblyInfo = new AssemblyInfo();
            lblVersion.Text =
                string.Format(StringPool.GetString(27829),
                              assemblyInfo.Version);
            lblCopyright.Text = assemblyInfo.Copyright;
        }

        private void lnkWebsite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(StringPool.GetString(27852));
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, helpFilePath, HelpNavigator.TableOfContents);
        }

        private void btnManual_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, manualFilePath, HelpNavigator.TableOfContents);
        }

        private void lblLicense_Click(object sender, EventArgs e)
        {
        }
    }
}
