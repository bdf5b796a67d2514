namespace OliviaAddIn
{
    partial class EditTxtPlant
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
            this.propertyGrid_txtplant = new TabbedPropertyGrid();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // propertyGrid_txtplant
            // 
            this.propertyGrid_txtplant.Location = new System.Drawing.Point(12, 12);
            this.propertyGrid_txtplant.Name = "propertyGrid_txtplant";
            this.propertyGrid_txtplant.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGrid_txtplant.Size = new System.Drawing.Size(404, 332);
            this.propertyGrid_txtplant.TabIndex = 0;
            this.propertyGrid_txtplant.ToolbarVisible = false;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(341, 356);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "Aceptar";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // EditTxtPlant
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(428, 391);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.propertyGrid_txtplant);
            this.Name = "EditTxtPlant";
            this.Text = "Editor de Textos para la Plantilla";
            this.Resize += new System.EventHandler(this.EditTxtPlant_Resize);
            this.ResumeLayout(false);
        }

        private TabbedPropertyGrid propertyGrid_txtplant;
        private System.Windows.Forms.Button button1;
    }
}
