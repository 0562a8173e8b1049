/*
 * Shows a borderless-looking welcome window with a stretched background image, centred and on top
 * of other windows. It has no control box and no taskbar entry. On load a timer starts that closes
 * the window, and clicking anywhere opens a web page through the shell.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;

namespace MapTiles
{
    public class SplashForm : System.Windows.Forms.Form
    {

        private IContainer components;

        private Timer closeTimer;

        public SplashForm()
        {
            this.InitializeComponent();
        }
        
        private void SplashForm_Load(object sender, EventArgs e)
        {
            closeTimer.Tick += new EventHandler(this.CloseTimer_Tick);
            // Interval is in milliseconds, so the window closes after 15 seconds.
            closeTimer.Interval = 15000;
            closeTimer.Start();
        }

        private void SplashForm_Click(object sender, EventArgs e)
        {
            String url = "http://velvavex.net";
            // Process.Start hands the address to the shell, which opens it in the default browser.
            Process.Start(url);
        }

        private void CloseTimer_Tick(object sender, EventArgs e)
        {
            Close();
        }
        
        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashForm));
            this.closeTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // closeTimer
            // 
            this.closeTimer.Tick += new System.EventHandler(this.SplashForm_Load);
            // 
            // splash
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(308, 154);
            this.ControlBox = false;

            this.ForeColor = System.Drawing.SystemColors.ControlLightLight;

            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "splash";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Welcome";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.SplashForm_Load);
            this.Click += new System.EventHandler(this.SplashForm_Click);
            this.ResumeLayout(false);

        }
    }
}
