namespace OliviaAddIn
{
    partial class LimpiezaDlg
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
            this.label_tto = new System.Windows.Forms.Label();
            this.comboBox_tto = new System.Windows.Forms.ComboBox();
            this.label_amb = new System.Windows.Forms.Label();
            this.checkedListBox_amb = new System.Windows.Forms.CheckedListBox();
            this.button_campos = new System.Windows.Forms.Button();
            this.button_capa = new System.Windows.Forms.Button();
            this.button_zonas = new System.Windows.Forms.Button();
            this.button_niveles = new System.Windows.Forms.Button();
            this.button_restr = new System.Windows.Forms.Button();
            this.button_instal = new System.Windows.Forms.Button();
            this.label_nsec = new System.Windows.Forms.Label();
            this.numericUpDown_nsec = new System.Windows.Forms.NumericUpDown();
            this.label_hini = new System.Windows.Forms.Label();
            this.numericUpDown_hini = new System.Windows.Forms.NumericUpDown();
            this.label_tconv = new System.Windows.Forms.Label();
            this.numericUpDown_tconv = new System.Windows.Forms.NumericUpDown();
            this.label_tdesc = new System.Windows.Forms.Label();
            this.numericUpDown_tdesc = new System.Windows.Forms.NumericUpDown();
            this.button_secto = new System.Windows.Forms.Button();
            this.button_planif = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_nsec)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_hini)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_tconv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_tdesc)).BeginInit();
            this.SuspendLayout();
            // 
            // label_tto
            // 
            this.label_tto.AutoSize = true;
            this.label_tto.Location = new System.Drawing.Point(12, 15);
            this.label_tto.Name = "label_tto";
            this.label_tto.Text = "Tratamiento";
            // 
            // comboBox_tto
            // 
            this.comboBox_tto.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_tto.Location = new System.Drawing.Point(100, 12);
            this.comboBox_tto.Name = "comboBox_tto";
            this.comboBox_tto.Size = new System.Drawing.Size(348, 21);
            this.comboBox_tto.TabIndex = 1;
            this.comboBox_tto.SelectedIndexChanged += new System.EventHandler(this.comboBox_tto_SelectedIndexChanged);
            // 
            // label_amb
            // 
            this.label_amb.AutoSize = true;
            this.label_amb.Location = new System.Drawing.Point(12, 45);
            this.label_amb.Name = "label_amb";
            this.label_amb.Text = "Ámbitos";
            // 
            // checkedListBox_amb
            // 
            this.checkedListBox_amb.CheckOnClick = true;
            this.checkedListBox_amb.Location = new System.Drawing.Point(100, 45);
            this.checkedListBox_amb.Name = "checkedListBox_amb";
            this.checkedListBox_amb.Size = new System.Drawing.Size(348, 124);
            this.checkedListBox_amb.TabIndex = 3;
            // 
            // button_campos
            // 
            this.button_campos.Image = global::OliviaAddIn.Properties.Resources.documentinfo;
            this.button_campos.Location = new System.Drawing.Point(12, 175);
            this.button_campos.Name = "button_campos";
            this.button_campos.Size = new System.Drawing.Size(82, 25);
            this.button_campos.TabIndex = 4;
            this.button_campos.Text = "Campos";
            this.button_campos.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_campos.Click += new System.EventHandler(this.button_campos_Click);
            // 
            // button_capa
            // 
            this.button_capa.Image = global::OliviaAddIn.Properties.Resources.folder_gdb;
            this.button_capa.Location = new System.Drawing.Point(100, 175);
            this.button_capa.Name = "button_capa";
            this.button_capa.Size = new System.Drawing.Size(348, 25);
            this.button_capa.TabIndex = 5;
            this.button_capa.Text = "Cambiar capa de limpieza...";
            this.button_capa.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_capa.Click += new System.EventHandler(this.button_capa_Click);
            // 
            // button_zonas
            // 
            this.button_zonas.Image = global::OliviaAddIn.Properties.Resources.areas;
            this.button_zonas.Location = new System.Drawing.Point(12, 210);
            this.button_zonas.Name = "button_zonas";
            this.button_zonas.Size = new System.Drawing.Size(215, 25);
            this.button_zonas.TabIndex = 6;
            this.button_zonas.Text = "Capa de zonas";
            this.button_zonas.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_zonas.Click += new System.EventHandler(this.button_zonas_Click);
            // 
            // button_niveles
            // 
            this.button_niveles.Image = global::OliviaAddIn.Properties.Resources.mapa;
            this.button_niveles.Location = new System.Drawing.Point(233, 210);
            this.button_niveles.Name = "button_niveles";
            this.button_niveles.Size = new System.Drawing.Size(215, 25);
            this.button_niveles.TabIndex = 7;
            this.button_niveles.Text = "Capa de niveles";
            this.button_niveles.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_niveles.Click += new System.EventHandler(this.button_niveles_Click);
            // 
            // button_restr
            // 
            this.button_restr.Image = global::OliviaAddIn.Properties.Resources.restricc;
            this.button_restr.Location = new System.Drawing.Point(12, 240);
            this.button_restr.Name = "button_restr";
            this.button_restr.Size = new System.Drawing.Size(215, 25);
            this.button_restr.TabIndex = 8;
            this.button_restr.Text = "Capa de restric. circ.";
            this.button_restr.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_restr.Click += new System.EventHandler(this.button_restr_Click);
            // 
            // button_instal
            // 
            this.button_instal.Image = global::OliviaAddIn.Properties.Resources.folder_important;
            this.button_instal.Location = new System.Drawing.Point(233, 240);
            this.button_instal.Name = "button_instal";
            this.button_instal.Size = new System.Drawing.Size(215, 25);
            this.button_instal.TabIndex = 9;
            this.button_instal.Text = "Instalación de salida/llegada";
            this.button_instal.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_instal.Click += new System.EventHandler(this.button_instal_Click);
            // 
            // label_nsec
            // 
            this.label_nsec.AutoSize = true;
            this.label_nsec.Location = new System.Drawing.Point(12, 283);
            this.label_nsec.Name = "label_nsec";
            this.label_nsec.Text = "Nº sectores";
            // 
            // numericUpDown_nsec
            // 
            this.numericUpDown_nsec.Location = new System.Drawing.Point(100, 280);
            this.numericUpDown_nsec.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numericUpDown_nsec.Name = "numericUpDown_nsec";
            this.numericUpDown_nsec.Size = new System.Drawing.Size(70, 20);
            this.numericUpDown_nsec.TabIndex = 11;
            // 
            // label_hini
            // 
            this.label_hini.AutoSize = true;
            this.label_hini.Location = new System.Drawing.Point(233, 283);
            this.label_hini.Name = "label_hini";
            this.label_hini.Text = "Hora inicio";
            // 
            // numericUpDown_hini
            // 
            this.numericUpDown_hini.Location = new System.Drawing.Point(321, 280);
            this.numericUpDown_hini.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numericUpDown_hini.Name = "numericUpDown_hini";
            this.numericUpDown_hini.Size = new System.Drawing.Size(70, 20);
            this.numericUpDown_hini.TabIndex = 13;
            // 
            // label_tconv
            // 
            this.label_tconv.AutoSize = true;
            this.label_tconv.Location = new System.Drawing.Point(12, 313);
            this.label_tconv.Name = "label_tconv";
            this.label_tconv.Text = "T. convenio";
            // 
            // numericUpDown_tconv
            // 
            this.numericUpDown_tconv.Location = new System.Drawing.Point(100, 310);
            this.numericUpDown_tconv.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numericUpDown_tconv.Name = "numericUpDown_tconv";
            this.numericUpDown_tconv.Size = new System.Drawing.Size(70, 20);
            this.numericUpDown_tconv.TabIndex = 15;
            // 
            // label_tdesc
            // 
            this.label_tdesc.AutoSize = true;
            this.label_tdesc.Location = new System.Drawing.Point(233, 313);
            this.label_tdesc.Name = "label_tdesc";
            this.label_tdesc.Text = "T. descanso";
            // 
            // numericUpDown_tdesc
            // 
            this.numericUpDown_tdesc.Location = new System.Drawing.Point(321, 310);
            this.numericUpDown_tdesc.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numericUpDown_tdesc.Name = "numericUpDown_tdesc";
            this.numericUpDown_tdesc.Size = new System.Drawing.Size(70, 20);
            this.numericUpDown_tdesc.TabIndex = 17;
            // 
            // button_secto
            // 
            this.button_secto.Image = global::OliviaAddIn.Properties.Resources.play;
            this.button_secto.Location = new System.Drawing.Point(12, 350);
            this.button_secto.Name = "button_secto";
            this.button_secto.Size = new System.Drawing.Size(215, 40);
            this.button_secto.TabIndex = 18;
            this.button_secto.Text = "Sectorizar";
            this.button_secto.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_secto.Click += new System.EventHandler(this.button_secto_Click);
            // 
            // button_planif
            // 
            this.button_planif.Image = global::OliviaAddIn.Properties.Resources.plan;
            this.button_planif.Enabled = false;
            this.button_planif.Location = new System.Drawing.Point(233, 350);
            this.button_planif.Name = "button_planif";
            this.button_planif.Size = new System.Drawing.Size(215, 40);
            this.button_planif.TabIndex = 19;
            this.button_planif.Text = "Planificar";
            this.button_planif.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_planif.Click += new System.EventHandler(this.button_planif_Click);
            // 
            // LimpiezaDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(460, 402);
            this.Controls.Add(this.button_planif);
            this.Controls.Add(this.button_secto);
            this.Controls.Add(this.numericUpDown_tdesc);
            this.Controls.Add(this.label_tdesc);
            this.Controls.Add(this.numericUpDown_tconv);
            this.Controls.Add(this.label_tconv);
            this.Controls.Add(this.numericUpDown_hini);
            this.Controls.Add(this.label_hini);
            this.Controls.Add(this.numericUpDown_nsec);
            this.Controls.Add(this.label_nsec);
            this.Controls.Add(this.button_instal);
            this.Controls.Add(this.button_restr);
            this.Controls.Add(this.button_niveles);
            this.Controls.Add(this.button_zonas);
            this.Controls.Add(this.button_capa);
            this.Controls.Add(this.button_campos);
            this.Controls.Add(this.checkedListBox_amb);
            this.Controls.Add(this.label_amb);
            this.Controls.Add(this.comboBox_tto);
            this.Controls.Add(this.label_tto);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "LimpiezaDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "OLIVIA | Limpieza Viaria";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LimpiezaDlg_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_nsec)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_hini)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_tconv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_tdesc)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label_tto;
        private System.Windows.Forms.ComboBox comboBox_tto;
        private System.Windows.Forms.Label label_amb;
        private System.Windows.Forms.CheckedListBox checkedListBox_amb;
        private System.Windows.Forms.Button button_campos;
        private System.Windows.Forms.Button button_capa;
        private System.Windows.Forms.Button button_zonas;
        private System.Windows.Forms.Button button_niveles;
        private System.Windows.Forms.Button button_restr;
        private System.Windows.Forms.Button button_instal;
        private System.Windows.Forms.Label label_nsec;
        private System.Windows.Forms.NumericUpDown numericUpDown_nsec;
        private System.Windows.Forms.Label label_hini;
        private System.Windows.Forms.NumericUpDown numericUpDown_hini;
        private System.Windows.Forms.Label label_tconv;
        private System.Windows.Forms.NumericUpDown numericUpDown_tconv;
        private System.Windows.Forms.Label label_tdesc;
        private System.Windows.Forms.NumericUpDown numericUpDown_tdesc;
        private System.Windows.Forms.Button button_secto;
        private System.Windows.Forms.Button button_planif;
    }
}
