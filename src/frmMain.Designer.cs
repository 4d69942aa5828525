namespace BubbleBreaker
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.barStatus = new System.Windows.Forms.StatusStrip();
            this.tsMenu = new System.Windows.Forms.ToolStripDropDownButton();
            this.mnuNew = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.gameTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuStandard = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuContinuous = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShifter = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMegaShifter = new System.Windows.Forms.ToolStripMenuItem();
            this.bubbleSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSmall = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMedium = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLarge = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGiant = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuChange = new System.Windows.Forms.ToolStripMenuItem();
            this.statScore = new System.Windows.Forms.ToolStripStatusLabel();
            this.statLink = new System.Windows.Forms.ToolStripStatusLabel();
            this.tmr = new System.Windows.Forms.Timer(this.components);
            this.mnuUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.barStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // barStatus
            // 
            this.barStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsMenu,
            this.statScore,
            this.statLink});
            this.barStatus.Location = new System.Drawing.Point(0, 341);
            this.barStatus.Name = "barStatus";
            this.barStatus.Size = new System.Drawing.Size(546, 22);
            this.barStatus.TabIndex = 0;
            this.barStatus.Text = "statusStrip1";
            // 
            // tsMenu
            // 
            this.tsMenu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuNew,
            this.toolStripSeparator1,
            this.gameTypeToolStripMenuItem,
            this.bubbleSizeToolStripMenuItem,
            this.mnuChange,
            this.mnuUndo});
            this.tsMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsMenu.Name = "tsMenu";
            this.tsMenu.ShowDropDownArrow = false;
            this.tsMenu.Size = new System.Drawing.Size(37, 20);
            this.tsMenu.Text = "Menu";
            this.tsMenu.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsMenu.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            // 
            // mnuNew
            // 
            this.mnuNew.Name = "mnuNew";
            this.mnuNew.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.mnuNew.Size = new System.Drawing.Size(190, 22);
            this.mnuNew.Text = "New Game";
            this.mnuNew.Click += new System.EventHandler(this.mnuNew_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(187, 6);
            // 
            // gameTypeToolStripMenuItem
            // 
            this.gameTypeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuStandard,
            this.mnuContinuous,
            this.mnuShifter,
            this.mnuMegaShifter});
            this.gameTypeToolStripMenuItem.Name = "gameTypeToolStripMenuItem";
            this.gameTypeToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.gameTypeToolStripMenuItem.Text = "Game Type";
            // 
            // mnuStandard
            // 
            this.mnuStandard.Checked = true;
            this.mnuStandard.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuStandard.Name = "mnuStandard";
            this.mnuStandard.Size = new System.Drawing.Size(146, 22);
            this.mnuStandard.Text = "Standard";
            this.mnuStandard.Click += new System.EventHandler(this.mnuStandard_Click);
            // 
            // mnuContinuous
            // 
            this.mnuContinuous.Name = "mnuContinuous";
            this.mnuContinuous.Size = new System.Drawing.Size(146, 22);
            this.mnuContinuous.Text = "Continuous";
            this.mnuContinuous.Click += new System.EventHandler(this.mnuContinuous_Click);
            // 
            // mnuShifter
            // 
            this.mnuShifter.Name = "mnuShifter";
            this.mnuShifter.Size = new System.Drawing.Size(146, 22);
            this.mnuShifter.Text = "Shifter";
            this.mnuShifter.Click += new System.EventHandler(this.mnuShifter_Click);
            // 
            // mnuMegaShifter
            // 
            this.mnuMegaShifter.Name = "mnuMegaShifter";
            this.mnuMegaShifter.Size = new System.Drawing.Size(146, 22);
            this.mnuMegaShifter.Text = "Mega Shifter";
            this.mnuMegaShifter.Click += new System.EventHandler(this.mnuMegaShifter_Click);
            // 
            // bubbleSizeToolStripMenuItem
            // 
            this.bubbleSizeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSmall,
            this.mnuMedium,
            this.mnuLarge,
            this.mnuGiant});
            this.bubbleSizeToolStripMenuItem.Name = "bubbleSizeToolStripMenuItem";
            this.bubbleSizeToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.bubbleSizeToolStripMenuItem.Text = "Bubble Size";
            // 
            // mnuSmall
            // 
            this.mnuSmall.Name = "mnuSmall";
            this.mnuSmall.Size = new System.Drawing.Size(121, 22);
            this.mnuSmall.Text = "Small";
            this.mnuSmall.Click += new System.EventHandler(this.mnuSmall_Click);
            // 
            // mnuMedium
            // 
            this.mnuMedium.Name = "mnuMedium";
            this.mnuMedium.Size = new System.Drawing.Size(121, 22);
            this.mnuMedium.Text = "Medium";
            this.mnuMedium.Click += new System.EventHandler(this.mnuMedium_Click);
            // 
            // mnuLarge
            // 
            this.mnuLarge.Name = "mnuLarge";
            this.mnuLarge.Size = new System.Drawing.Size(121, 22);
            this.mnuLarge.Text = "Large";
            this.mnuLarge.Click += new System.EventHandler(this.mnuLarge_Click);
            // 
            // mnuGiant
            // 
            this.mnuGiant.Name = "mnuGiant";
            this.mnuGiant.Size = new System.Drawing.Size(121, 22);
            this.mnuGiant.Text = "Giant";
            this.mnuGiant.Click += new System.EventHandler(this.mnuGiant_Click);
            // 
            // mnuChange
            // 
            this.mnuChange.Name = "mnuChange";
            this.mnuChange.Size = new System.Drawing.Size(190, 22);
            this.mnuChange.Text = "Change Bubble Colors";
            this.mnuChange.Click += new System.EventHandler(this.mnuChange_Click);
            // 
            // statScore
            // 
            this.statScore.Name = "statScore";
            this.statScore.Size = new System.Drawing.Size(47, 17);
            this.statScore.Text = "Score: 0";
            // 
            // statLink
            // 
            this.statLink.BackColor = System.Drawing.SystemColors.Control;
            this.statLink.Name = "statLink";
            this.statLink.Size = new System.Drawing.Size(61, 17);
            this.statLink.Text = "Selected: 0";
            // 
            // tmr
            // 
            this.tmr.Tick += new System.EventHandler(this.tmr_Tick);
            // 
            // mnuUndo
            // 
            this.mnuUndo.Enabled = false;
            this.mnuUndo.Name = "mnuUndo";
            this.mnuUndo.Size = new System.Drawing.Size(190, 22);
            this.mnuUndo.Text = "Undo";
            this.mnuUndo.Click += new System.EventHandler(this.mnuUndo_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(546, 363);
            this.Controls.Add(this.barStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.Text = "Bubble Breaker";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmMain_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmMain_MouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.barStatus.ResumeLayout(false);
            this.barStatus.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.StatusStrip barStatus;
        private System.Windows.Forms.ToolStripStatusLabel statScore;
        private System.Windows.Forms.ToolStripStatusLabel statLink;
        private System.Windows.Forms.ToolStripDropDownButton tsMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuNew;
        private System.Windows.Forms.ToolStripMenuItem gameTypeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuStandard;
        private System.Windows.Forms.ToolStripMenuItem mnuContinuous;
        private System.Windows.Forms.ToolStripMenuItem mnuShifter;
        private System.Windows.Forms.ToolStripMenuItem mnuMegaShifter;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem bubbleSizeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuSmall;
        private System.Windows.Forms.ToolStripMenuItem mnuMedium;
        private System.Windows.Forms.ToolStripMenuItem mnuLarge;
        private System.Windows.Forms.ToolStripMenuItem mnuGiant;
        private System.Windows.Forms.ToolStripMenuItem mnuChange;
        private System.Windows.Forms.Timer tmr;
        private System.Windows.Forms.ToolStripMenuItem mnuUndo;
    }
}
