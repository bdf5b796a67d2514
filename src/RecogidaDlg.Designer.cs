namespace OliviaAddIn
{
    partial class RecogidaDlg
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
            this.label_frac = new System.Windows.Forms.Label();
            this.comboBox_frac = new System.Windows.Forms.ComboBox();
            this.label_carg = new System.Windows.Forms.Label();
            this.comboBox_carg = new System.Windows.Forms.ComboBox();
            this.label_vehic = new System.Windows.Forms.Label();
            this.comboBox_vehic = new System.Windows.Forms.ComboBox();
            this.label_capac = new System.Windows.Forms.Label();
            this.comboBox_capac = new System.Windows.Forms.ComboBox();
            this.label_kg = new System.Windows.Forms.Label();
            this.label_lat = new System.Windows.Forms.Label();
            this.comboBox_lat = new System.Windows.Forms.ComboBox();
            this.button_campos = new System.Windows.Forms.Button();
            this.button_csv = new System.Windows.Forms.Button();
            this.button_zonas = new System.Windows.Forms.Button();
            this.button_turnos = new System.Windows.Forms.Button();
            this.button_instal = new System.Windows.Forms.Button();
            this.button_descarg = new System.Windows.Forms.Button();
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
            this.button_todo = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_nsec)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_hini)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_tconv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_tdesc)).BeginInit();
            this.SuspendLayout();
            // 
            // label_frac
            // 
            this.label_frac.AutoSize = true;
            this.label_frac.Location = new System.Drawing.Point(12, 15);
            this.label_frac.Name = "label_frac";
            this.label_frac.Text = "Fracción";
            // 
            // comboBox_frac
            // 
            this.comboBox_frac.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_frac.Location = new System.Drawing.Point(100, 12);
            this.comboBox_frac.Name = "comboBox_frac";
            this.comboBox_frac.Size = new System.Drawing.Size(348, 21);
            this.comboBox_frac.TabIndex = 1;
            this.comboBox_frac.SelectedIndexChanged += new System.EventHandler(this.comboBox_frac_SelectedIndexChanged);
            // 
            // label_carg
            // 
            this.label_carg.AutoSize = true;
            this.label_carg.Location = new System.Drawing.Point(12, 42);
            this.label_carg.Name = "label_carg";
            this.label_carg.Text = "Tipo de carga";
            // 
            // comboBox_carg
            // 
            this.comboBox_carg.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_carg.Location = new System.Drawing.Point(100, 39);
            this.comboBox_carg.Name = "comboBox_carg";
            this.comboBox_carg.Size = new System.Drawing.Size(348, 21);
            this.comboBox_carg.TabIndex = 3;
            this.comboBox_carg.SelectedIndexChanged += new System.EventHandler(this.comboBox_carg_SelectedIndexChanged);
            // 
            // label_vehic
            // 
            this.label_vehic.AutoSize = true;
            this.label_vehic.Location = new System.Drawing.Point(12, 69);
            this.label_vehic.Name = "label_vehic";
            this.label_vehic.Text = "Vehículo";
            // 
            // comboBox_vehic
            // 
            this.comboBox_vehic.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_vehic.Location = new System.Drawing.Point(100, 66);
            this.comboBox_vehic.Name = "comboBox_vehic";
            this.comboBox_vehic.Size = new System.Drawing.Size(348, 21);
            this.comboBox_vehic.TabIndex = 5;
            this.comboBox_vehic.SelectedIndexChanged += new System.EventHandler(this.comboBox_vehic_SelectedIndexChanged);
            // 
            // label_capac
            // 
            this.label_capac.AutoSize = true;
            this.label_capac.Location = new System.Drawing.Point(12, 96);
            this.label_capac.Name = "label_capac";
            this.label_capac.Text = "Capacidad (m3)";
            // 
            // comboBox_capac
            // 
            this.comboBox_capac.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_capac.Location = new System.Drawing.Point(100, 93);
            this.comboBox_capac.Name = "comboBox_capac";
            this.comboBox_capac.Size = new System.Drawing.Size(127, 21);
            this.comboBox_capac.TabIndex = 7;
            this.comboBox_capac.SelectedIndexChanged += new System.EventHandler(this.comboBox_capac_SelectedIndexChanged);
            // 
            // label_kg
            // 
            this.label_kg.AutoSize = true;
            this.label_kg.Location = new System.Drawing.Point(233, 96);
            this.label_kg.Name = "label_kg";
            this.label_kg.Text = "";
            // 
            // label_lat
            // 
            this.label_lat.AutoSize = true;
            this.label_lat.Location = new System.Drawing.Point(12, 123);
            this.label_lat.Name = "label_lat";
            this.label_lat.Text = "Lateralidad";
            // 
            // comboBox_lat
            // 
            this.comboBox_lat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_lat.Location = new System.Drawing.Point(100, 120);
            this.comboBox_lat.Name = "comboBox_lat";
            this.comboBox_lat.Size = new System.Drawing.Size(127, 21);
            this.comboBox_lat.TabIndex = 10;
            this.comboBox_lat.SelectedIndexChanged += new System.EventHandler(this.comboBox_lat_SelectedIndexChanged);
            // 
            // button_campos
            // 
            this.button_campos.Image = global::OliviaAddIn.Properties.Resources.documentinfo;
            this.button_campos.Location = new System.Drawing.Point(12, 155);
            this.button_campos.Name = "button_campos";
            this.button_campos.Size = new System.Drawing.Size(215, 25);
            this.button_campos.TabIndex = 11;
            this.button_campos.Text = "Campos";
            this.button_campos.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_campos.Click += new System.EventHandler(this.button_campos_Click);
            // 
            // button_csv
            // 
            this.button_csv.Image = global::OliviaAddIn.Properties.Resources.document_open_data;
            this.button_csv.Location = new System.Drawing.Point(233, 155);
            this.button_csv.Name = "button_csv";
            this.button_csv.Size = new System.Drawing.Size(215, 25);
            this.button_csv.TabIndex = 12;
            this.button_csv.Text = "Datos de llenado";
            this.button_csv.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_csv.Click += new System.EventHandler(this.button_csv_Click);
            // 
            // button_zonas
            // 
            this.button_zonas.Image = global::OliviaAddIn.Properties.Resources.areas;
            this.button_zonas.Location = new System.Drawing.Point(12, 185);
            this.button_zonas.Name = "button_zonas";
            this.button_zonas.Size = new System.Drawing.Size(215, 25);
            this.button_zonas.TabIndex = 13;
            this.button_zonas.Text = "Capa de zonas";
            this.button_zonas.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_zonas.Click += new System.EventHandler(this.button_zonas_Click);
            // 
            // button_turnos
            // 
            this.button_turnos.Image = global::OliviaAddIn.Properties.Resources.clock1;
            this.button_turnos.Location = new System.Drawing.Point(233, 185);
            this.button_turnos.Name = "button_turnos";
            this.button_turnos.Size = new System.Drawing.Size(215, 25);
            this.button_turnos.TabIndex = 14;
            this.button_turnos.Text = "Capa de zonificación por turnos";
            this.button_turnos.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_turnos.Click += new System.EventHandler(this.button_turnos_Click);
            // 
            // button_instal
            // 
            this.button_instal.Image = global::OliviaAddIn.Properties.Resources.folder_important;
            this.button_instal.Location = new System.Drawing.Point(12, 215);
            this.button_instal.Name = "button_instal";
            this.button_instal.Size = new System.Drawing.Size(215, 25);
            this.button_instal.TabIndex = 15;
            this.button_instal.Text = "Instalación de salida/llegada";
            this.button_instal.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_instal.Click += new System.EventHandler(this.button_instal_Click);
            // 
            // button_descarg
            // 
            this.button_descarg.Image = global::OliviaAddIn.Properties.Resources.camion_de_basura_tsr_6000;
            this.button_descarg.Location = new System.Drawing.Point(233, 215);
            this.button_descarg.Name = "button_descarg";
            this.button_descarg.Size = new System.Drawing.Size(215, 25);
            this.button_descarg.TabIndex = 16;
            this.button_descarg.Text = "Instalación de descarga";
            this.button_descarg.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_descarg.Click += new System.EventHandler(this.button_descarg_Click);
            // 
            // label_nsec
            // 
            this.label_nsec.AutoSize = true;
            this.label_nsec.Location = new System.Drawing.Point(12, 258);
            this.label_nsec.Name = "label_nsec";
            this.label_nsec.Text = "Nº sectores";
            // 
            // numericUpDown_nsec
            // 
            this.numericUpDown_nsec.Location = new System.Drawing.Point(100, 255);
            this.numericUpDown_nsec.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numericUpDown_nsec.Name = "numericUpDown_nsec";
            this.numericUpDown_nsec.Size = new System.Drawing.Size(70, 20);
            this.numericUpDown_nsec.TabIndex = 18;
            // 
            // label_hini
            // 
            this.label_hini.AutoSize = true;
            this.label_hini.Location = new System.Drawing.Point(233, 258);
            this.label_hini.Name = "label_hini";
            this.label_hini.Text = "Hora inicio";
            // 
            // numericUpDown_hini
            // 
            this.numericUpDown_hini.Location = new System.Drawing.Point(321, 255);
            this.numericUpDown_hini.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numericUpDown_hini.Name = "numericUpDown_hini";
            this.numericUpDown_hini.Size = new System.Drawing.Size(70, 20);
            this.numericUpDown_hini.TabIndex = 20;
            // 
            // label_tconv
            // 
            this.label_tconv.AutoSize = true;
            this.label_tconv.Location = new System.Drawing.Point(12, 288);
            this.label_tconv.Name = "label_tconv";
            this.label_tconv.Text = "T. convenio";
            // 
            // numericUpDown_tconv
            // 
            this.numericUpDown_tconv.Location = new System.Drawing.Point(100, 285);
            this.numericUpDown_tconv.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numericUpDown_tconv.Name = "numericUpDown_tconv";
            this.numericUpDown_tconv.Size = new System.Drawing.Size(70, 20);
            this.numericUpDown_tconv.TabIndex = 22;
            // 
            // label_tdesc
            // 
            this.label_tdesc.AutoSize = true;
            this.label_tdesc.Location = new System.Drawing.Point(233, 288);
            this.label_tdesc.Name = "label_tdesc";
            this.label_tdesc.Text = "T. descanso";
            // 
            // numericUpDown_tdesc
            // 
            this.numericUpDown_tdesc.Location = new System.Drawing.Point(321, 285);
            this.numericUpDown_tdesc.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numericUpDown_tdesc.Name = "numericUpDown_tdesc";
            this.numericUpDown_tdesc.Size = new System.Drawing.Size(70, 20);
            this.numericUpDown_tdesc.TabIndex = 24;
            // 
            // button_secto
            // 
            this.button_secto.Image = global::OliviaAddIn.Properties.Resources.play;
            this.button_secto.Location = new System.Drawing.Point(12, 325);
            this.button_secto.Name = "button_secto";
            this.button_secto.Size = new System.Drawing.Size(142, 40);
            this.button_secto.TabIndex = 25;
            this.button_secto.Text = "Sectorizar";
            this.button_secto.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_secto.Click += new System.EventHandler(this.button_secto_Click);
            // 
            // button_planif
            // 
            this.button_planif.Image = global::OliviaAddIn.Properties.Resources.plan;
            this.button_planif.Enabled = false;
            this.button_planif.Location = new System.Drawing.Point(159, 325);
            this.button_planif.Name = "button_planif";
            this.button_planif.Size = new System.Drawing.Size(142, 40);
            this.button_planif.TabIndex = 26;
            this.button_planif.Text = "Planificar";
            this.button_planif.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_planif.Click += new System.EventHandler(this.button_planif_Click);
            // 
            // button_todo
            // 
            this.button_todo.Image = global::OliviaAddIn.Properties.Resources.clock2;
            this.button_todo.Location = new System.Drawing.Point(306, 325);
            this.button_todo.Name = "button_todo";
            this.button_todo.Size = new System.Drawing.Size(142, 40);
            this.button_todo.TabIndex = 27;
            this.button_todo.Text = "Todo";
            this.button_todo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_todo.Click += new System.EventHandler(this.button_todo_Click);
            // 
            // RecogidaDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(460, 377);
            this.Controls.Add(this.button_todo);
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
            this.Controls.Add(this.button_descarg);
            this.Controls.Add(this.button_instal);
            this.Controls.Add(this.button_turnos);
            this.Controls.Add(this.button_zonas);
            this.Controls.Add(this.button_csv);
            this.Controls.Add(this.button_campos);
            this.Controls.Add(this.comboBox_lat);
            this.Controls.Add(this.label_lat);
            this.Controls.Add(this.label_kg);
            this.Controls.Add(this.comboBox_capac);
            this.Controls.Add(this.label_capac);
            this.Controls.Add(this.comboBox_vehic);
            this.Controls.Add(this.label_vehic);
            this.Controls.Add(this.comboBox_carg);
            this.Controls.Add(this.label_carg);
            this.Controls.Add(this.comboBox_frac);
            this.Controls.Add(this.label_frac);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "RecogidaDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "OLIVIA | Recogida de Residuos";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RecogidaDlg_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_nsec)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_hini)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_tconv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_tdesc)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label_frac;
        private System.Windows.Forms.ComboBox comboBox_frac;
        private System.Windows.Forms.Label label_carg;
        private System.Windows.Forms.ComboBox comboBox_carg;
        private System.Windows.Forms.Label label_vehic;
        private System.Windows.Forms.ComboBox comboBox_vehic;
        private System.Windows.Forms.Label label_capac;
        private System.Windows.Forms.ComboBox comboBox_capac;
        private System.Windows.Forms.Label label_kg;
        private System.Windows.Forms.Label label_lat;
        private System.Windows.Forms.ComboBox comboBox_lat;
        private System.Windows.Forms.Button button_campos;
        private System.Windows.Forms.Button button_csv;
        private System.Windows.Forms.Button button_zonas;
        private System.Windows.Forms.Button button_turnos;
        private System.Windows.Forms.Button button_instal;
        private System.Windows.Forms.Button button_descarg;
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
        private System.Windows.Forms.Button button_todo;
    }
}
