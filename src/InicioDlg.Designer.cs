namespace OliviaAddIn
{
    partial class InicioDlg
    {
        /// <summary>
        /// Variable del diseñador requerida.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InicioDlg));
            this.button_maqueta = new System.Windows.Forms.Button();
            this.button_resi = new System.Windows.Forms.Button();
            this.button_limp = new System.Windows.Forms.Button();
            this.button_gdb = new System.Windows.Forms.Button();
            this.button_nw = new System.Windows.Forms.Button();
            this.btn_help = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button_maqueta
            // 
            this.button_maqueta.Font = new System.Drawing.Font("Calibri", 10F);
            this.button_maqueta.Image = global::OliviaAddIn.Properties.Resources.Wooden_Map;
            this.button_maqueta.Location = new System.Drawing.Point(445, 33);
            this.button_maqueta.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.button_maqueta.Name = "button_maqueta";
            this.button_maqueta.Size = new System.Drawing.Size(165, 85);
            this.button_maqueta.TabIndex = 6;
            this.button_maqueta.Text = "Maquetación de Datos";
            this.button_maqueta.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_maqueta.UseVisualStyleBackColor = true;
            this.button_maqueta.Click += new System.EventHandler(this.button_maqueta_Click);
            // 
            // button_resi
            // 
            this.button_resi.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_resi.Image = global::OliviaAddIn.Properties.Resources.contenedor;
            this.button_resi.Location = new System.Drawing.Point(229, 33);
            this.button_resi.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.button_resi.Name = "button_resi";
            this.button_resi.Size = new System.Drawing.Size(165, 85);
            this.button_resi.TabIndex = 1;
            this.button_resi.Text = "Recogida de Residuos ";
            this.button_resi.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_resi.UseVisualStyleBackColor = true;
            this.button_resi.Click += new System.EventHandler(this.button_resi_Click);
            // 
            // button_limp
            // 
            this.button_limp.BackColor = System.Drawing.SystemColors.Control;
            this.button_limp.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_limp.Image = global::OliviaAddIn.Properties.Resources.carrito;
            this.button_limp.Location = new System.Drawing.Point(14, 33);
            this.button_limp.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.button_limp.Name = "button_limp";
            this.button_limp.Size = new System.Drawing.Size(165, 85);
            this.button_limp.TabIndex = 0;
            this.button_limp.Text = "Limpieza Viaria";
            this.button_limp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_limp.UseVisualStyleBackColor = true;
            this.button_limp.Click += new System.EventHandler(this.button_limp_Click);
            // 
            // button_gdb
            // 
            this.button_gdb.AutoSize = true;
            this.button_gdb.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.button_gdb.Image = global::OliviaAddIn.Properties.Resources.folder_gdb;
            this.button_gdb.Location = new System.Drawing.Point(14, 133);
            this.button_gdb.Name = "button_gdb";
            this.button_gdb.Size = new System.Drawing.Size(115, 23);
            this.button_gdb.TabIndex = 7;
            this.button_gdb.Text = "Seleccionar GDB";
            this.button_gdb.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_gdb.UseVisualStyleBackColor = true;
            this.button_gdb.Click += new System.EventHandler(this.button_gdb_Click);
            // 
            // button_nw
            // 
            this.button_nw.AutoSize = true;
            this.button_nw.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.button_nw.Image = global::OliviaAddIn.Properties.Resources.folder_nw;
            this.button_nw.Location = new System.Drawing.Point(14, 165);
            this.button_nw.Name = "button_nw";
            this.button_nw.Size = new System.Drawing.Size(114, 23);
            this.button_nw.TabIndex = 8;
            this.button_nw.Text = "Seleccionar NW ";
            this.button_nw.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_nw.UseVisualStyleBackColor = true;
            this.button_nw.Click += new System.EventHandler(this.button_nw_Click);
            // 
            // btn_help
            // 
            this.btn_help.Image = global::OliviaAddIn.Properties.Resources.system_help;
            this.btn_help.Location = new System.Drawing.Point(581, 165);
            this.btn_help.Name = "btn_help";
            this.btn_help.Size = new System.Drawing.Size(29, 23);
            this.btn_help.TabIndex = 9;
            this.btn_help.UseVisualStyleBackColor = true;
            this.btn_help.Click += new System.EventHandler(this.btn_help_Click);
            // 
            // InicioDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(627, 200);
            this.Controls.Add(this.btn_help);
            this.Controls.Add(this.button_nw);
            this.Controls.Add(this.button_gdb);
            this.Controls.Add(this.button_maqueta);
            this.Controls.Add(this.button_resi);
            this.Controls.Add(this.button_limp);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.Name = "InicioDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "OLIVIA | Inicio";
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.InicioDlg_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button button_limp;
        private System.Windows.Forms.Button button_resi;
        private System.Windows.Forms.Button button_maqueta;
        private System.Windows.Forms.Button button_gdb;
        private System.Windows.Forms.Button button_nw;
        private System.Windows.Forms.Button btn_help;
    }
}
