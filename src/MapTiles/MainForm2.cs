/*
 * Declares a plain form titled Form1 whose only component is an empty container. Dispose releases
 * that container when disposing is true.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MapTiles
{
    public class MainForm2 : System.Windows.Forms.Form
    {
        private IContainer components;

        public MainForm2()
        {
            this.InitializeComponent();
        }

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
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "Form1";
        }
    }
}
