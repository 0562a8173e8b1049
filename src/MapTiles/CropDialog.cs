/*
 * Collects a crop rectangle as four raw text values, the FROM and TO corners in X and Y, in a
 * fixed tool window. The Crop button closes the dialog with DialogResult.OK and is also the accept
 * button, so Enter does the same. The caller reads the values through the four getters once the
 * dialog has closed.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace MapTiles
{
    public class CropDialog : System.Windows.Forms.Form
    {
        private Button cropButton;
        private IContainer components;
        private TextBox fromXTextBox;
        private TextBox fromYTextBox;
        private Label warningLabel;
        private Label fromLabel;
        private Label toLabel;
        private Label xLabel;
        private Label yLabel;
        private Panel coordinatesPanel;
        private TextBox toXTextBox;
        private TextBox toYTextBox;

        public CropDialog()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            this.coordinatesPanel = new System.Windows.Forms.Panel();
            this.fromLabel = new System.Windows.Forms.Label();
            this.toLabel = new System.Windows.Forms.Label();
            this.xLabel = new System.Windows.Forms.Label();
            this.yLabel = new System.Windows.Forms.Label();
            this.warningLabel = new System.Windows.Forms.Label();
            this.fromXTextBox = new System.Windows.Forms.TextBox();
            this.fromYTextBox = new System.Windows.Forms.TextBox();
            this.toXTextBox = new System.Windows.Forms.TextBox();
            this.toYTextBox = new System.Windows.Forms.TextBox();
            this.cropButton = new System.Windows.Forms.Button();
            this.coordinatesPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.coordinatesPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.coordinatesPanel.Controls.Add(this.toYTextBox);
            this.coordinatesPanel.Controls.Add(this.toXTextBox);
            this.coordinatesPanel.Controls.Add(this.fromYTextBox);
            this.coordinatesPanel.Controls.Add(this.fromXTextBox);
            this.coordinatesPanel.Controls.Add(this.yLabel);
            this.coordinatesPanel.Controls.Add(this.xLabel);
            this.coordinatesPanel.Controls.Add(this.toLabel);
            this.coordinatesPanel.Controls.Add(this.fromLabel);
            this.coordinatesPanel.Location = new System.Drawing.Point(63, 37);
            this.coordinatesPanel.Name = "panel1";
            this.coordinatesPanel.Size = new System.Drawing.Size(285, 83);
            this.coordinatesPanel.TabIndex = 0;
            // 
            // label2
            // 
            this.fromLabel.AutoSize = true;
            this.fromLabel.Location = new System.Drawing.Point(12, 29);
            this.fromLabel.Name = "label2";
            this.fromLabel.Size = new System.Drawing.Size(38, 13);
            this.fromLabel.TabIndex = 0;
            this.fromLabel.Text = "FROM";
            // 
            // label3
            // 
            this.toLabel.AutoSize = true;
            this.toLabel.Location = new System.Drawing.Point(12, 55);
            this.toLabel.Name = "label3";
            this.toLabel.Size = new System.Drawing.Size(22, 13);
            this.toLabel.TabIndex = 1;
            this.toLabel.Text = "TO";
            // 
            // label4
            // 
            this.xLabel.AutoSize = true;
            this.xLabel.Location = new System.Drawing.Point(97, 7);
            this.xLabel.Name = "label4";
            this.xLabel.Size = new System.Drawing.Size(14, 13);
            this.xLabel.TabIndex = 2;
            this.xLabel.Text = "X";
            // 
            // label5
            // 
            this.yLabel.AutoSize = true;
            this.yLabel.Location = new System.Drawing.Point(205, 7);
            this.yLabel.Name = "label5";
            this.yLabel.Size = new System.Drawing.Size(14, 13);
            this.yLabel.TabIndex = 3;
            this.yLabel.Text = "Y";
            // 
            // label1
            // 
            this.warningLabel.AutoSize = true;
            this.warningLabel.Location = new System.Drawing.Point(15, 9);
            this.warningLabel.Name = "label1";
            this.warningLabel.Size = new System.Drawing.Size(379, 13);
            this.warningLabel.TabIndex = 1;
            this.warningLabel.Text = "WARNING: Coordinates will be automatically adjusted to fit an appropriate size.";
            // 
            // fromX
            // 
            this.fromXTextBox.Location = new System.Drawing.Point(56, 26);
            this.fromXTextBox.Name = "fromX";
            this.fromXTextBox.Size = new System.Drawing.Size(100, 20);
            this.fromXTextBox.TabIndex = 4;
            // 
            // fromY
            // 
            this.fromYTextBox.Location = new System.Drawing.Point(162, 26);
            this.fromYTextBox.Name = "fromY";
            this.fromYTextBox.Size = new System.Drawing.Size(100, 20);
            this.fromYTextBox.TabIndex = 5;
            // 
            // toX
            // 
            this.toXTextBox.Location = new System.Drawing.Point(56, 52);
            this.toXTextBox.Name = "toX";
            this.toXTextBox.Size = new System.Drawing.Size(100, 20);
            this.toXTextBox.TabIndex = 6;
            // 
            // toY
            // 
            this.toYTextBox.Location = new System.Drawing.Point(162, 52);
            this.toYTextBox.Name = "toY";
            this.toYTextBox.Size = new System.Drawing.Size(100, 20);
            this.toYTextBox.TabIndex = 7;
            // 
            // button1
            // 
            this.cropButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cropButton.Location = new System.Drawing.Point(18, 136);
            this.cropButton.Name = "button1";
            this.cropButton.Size = new System.Drawing.Size(385, 23);
            this.cropButton.TabIndex = 2;
            this.cropButton.Text = "Crop";
            this.cropButton.UseVisualStyleBackColor = true;
            this.AcceptButton = this.cropButton;
            // 
            // CoordsPicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(415, 174);
            this.ControlBox = true;
            this.Controls.Add(this.cropButton);
            this.Controls.Add(this.warningLabel);
            this.Controls.Add(this.coordinatesPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "CoordsPiker";
            this.Text = "Enter the coordinates of the cropped rectangle";
            this.coordinatesPanel.ResumeLayout(false);
            this.coordinatesPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        /// <summary>
        /// Returns the text without parsing or checking it, so an empty or non-numeric entry
        /// reaches the caller as it is.
        /// </summary>
        public string GetFromX()
        {
            return this.fromXTextBox.Text;
        }

        public string GetFromY()
        {
            return this.fromYTextBox.Text;
        }

        public string GetToX()
        {
            return this.toXTextBox.Text;
        }

        public string GetToY()
        {
            return this.toYTextBox.Text;
        }
    }
}
