namespace TestView3._0
{
    partial class Macro
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.macroLabel = new System.Windows.Forms.Label[12];
            this.macroTBox = new System.Windows.Forms.TextBox[12];
            this.macroOkButton = new System.Windows.Forms.Button();
            this.macroCancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // macroLabel, macroTBox: F1 to F12
            // 
            for (int i = 0; i < 12; i++)
            {
                this.macroLabel[i] = new System.Windows.Forms.Label();
                this.macroLabel[i].AutoSize = true;
                this.macroLabel[i].Location = new System.Drawing.Point(18, 20 + i * 27);
                this.macroLabel[i].Name = "macroLabel" + (i + 1);
                this.macroLabel[i].Size = new System.Drawing.Size(23, 12);
                this.macroLabel[i].Text = "F" + (i + 1);
                this.macroTBox[i] = new System.Windows.Forms.TextBox();
                this.macroTBox[i].Location = new System.Drawing.Point(55, 16 + i * 27);
                this.macroTBox[i].Name = "macroTBox" + (i + 1);
                this.macroTBox[i].Size = new System.Drawing.Size(310, 21);
                this.macroTBox[i].TabIndex = i;
                this.Controls.Add(this.macroLabel[i]);
                this.Controls.Add(this.macroTBox[i]);
            }
            // 
            // macroOkButton
            // 
            this.macroOkButton.Location = new System.Drawing.Point(109, 345);
            this.macroOkButton.Name = "macroOkButton";
            this.macroOkButton.Size = new System.Drawing.Size(75, 23);
            this.macroOkButton.TabIndex = 12;
            this.macroOkButton.Text = "OK";
            this.macroOkButton.UseVisualStyleBackColor = true;
            this.macroOkButton.Click += new System.EventHandler(this.macroOkButton_Click);
            // 
            // macroCancelButton
            // 
            this.macroCancelButton.Location = new System.Drawing.Point(219, 345);
            this.macroCancelButton.Name = "macroCancelButton";
            this.macroCancelButton.Size = new System.Drawing.Size(75, 23);
            this.macroCancelButton.TabIndex = 13;
            this.macroCancelButton.Text = "Cancel";
            this.macroCancelButton.UseVisualStyleBackColor = true;
            this.macroCancelButton.Click += new System.EventHandler(this.macroCancelButton_Click);
            // 
            // Macro
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(390, 385);
            this.Controls.Add(this.macroOkButton);
            this.Controls.Add(this.macroCancelButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Macro";
            this.Text = "Macro";
            this.Load += new System.EventHandler(this.Macro_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label[] macroLabel;
        private System.Windows.Forms.TextBox[] macroTBox;
        private System.Windows.Forms.Button macroOkButton;
        private System.Windows.Forms.Button macroCancelButton;
    }
}
