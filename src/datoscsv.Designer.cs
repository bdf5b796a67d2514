namespace OliviaAddIn
{
    partial class DatosCsv
    {
        /// <summary>
        /// Contenedor de componentes del formulario
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Libera los recursos utilizados
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatosCsv));
            this.button_abrir = new System.Windows.Forms.Button();
            this.dateTimePicker_fin = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBox_media = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox_id = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.dateTimePicker_ini = new System.Windows.Forms.DateTimePicker();
            this.btn_acept = new System.Windows.Forms.Button();
            this.button_reset = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox_llen = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox_fecha = new System.Windows.Forms.TextBox();
            this.lbl_csv = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button_abrir
            // 
            this.button_abrir.Location = new System.Drawing.Point(29, 22);
            this.button_abrir.Name = "button_abrir";
            this.button_abrir.Size = new System.Drawing.Size(75, 23);
            this.button_abrir.TabIndex = 1;
            this.button_abrir.Text = "Abrir";
            this.button_abrir.UseVisualStyleBackColor = true;
            this.button_abrir.Click += new System.EventHandler(this.button_abrir_Click);
            // 
            // dateTimePicker_fin
            // 
            this.dateTimePicker_fin.CustomFormat = "dd/MM/yyyy - H:mm";
            this.dateTimePicker_fin.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_fin.Location = new System.Drawing.Point(66, 245);
            this.dateTimePicker_fin.Name = "dateTimePicker_fin";
            this.dateTimePicker_fin.Size = new System.Drawing.Size(156, 20);
            this.dateTimePicker_fin.TabIndex = 20;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(29, 228);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 13);
            this.label4.TabIndex = 19;
            this.label4.Text = "Fecha Final:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(29, 183);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(68, 13);
            this.label3.TabIndex = 18;
            this.label3.Text = "Fecha Inicio:";
            // 
            // comboBox_media
            // 
            this.comboBox_media.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_media.Location = new System.Drawing.Point(122, 155);
            this.comboBox_media.Name = "comboBox_media";
            this.comboBox_media.Size = new System.Drawing.Size(100, 21);
            this.comboBox_media.TabIndex = 17;
            this.comboBox_media.SelectedIndexChanged += new System.EventHandler(this.comboBox_media_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(29, 158);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(36, 13);
            this.label2.TabIndex = 16;
            this.label2.Text = "Media";
            // 
            // textBox_id
            // 
            this.textBox_id.Location = new System.Drawing.Point(122, 64);
            this.textBox_id.Name = "textBox_id";
            this.textBox_id.Size = new System.Drawing.Size(100, 20);
            this.textBox_id.TabIndex = 15;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(26, 66);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(54, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "Campo ID";
            // 
            // dateTimePicker_ini
            // 
            this.dateTimePicker_ini.CustomFormat = "dd/MM/yyyy - H:mm";
            this.dateTimePicker_ini.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_ini.Location = new System.Drawing.Point(66, 201);
            this.dateTimePicker_ini.Name = "dateTimePicker_ini";
            this.dateTimePicker_ini.Size = new System.Drawing.Size(156, 20);
            this.dateTimePicker_ini.TabIndex = 13;
            // 
            // btn_acept
            // 
            this.btn_acept.Location = new System.Drawing.Point(115, 271);
            this.btn_acept.Name = "btn_acept";
            this.btn_acept.Size = new System.Drawing.Size(75, 23);
            this.btn_acept.TabIndex = 12;
            this.btn_acept.Text = "Aceptar";
            this.btn_acept.UseVisualStyleBackColor = true;
            this.btn_acept.Click += new System.EventHandler(this.btn_acept_Click);
            // 
            // button_reset
            // 
            this.button_reset.Location = new System.Drawing.Point(34, 271);
            this.button_reset.Name = "button_reset";
            this.button_reset.Size = new System.Drawing.Size(75, 23);
            this.button_reset.TabIndex = 11;
            this.button_reset.Text = "Reset";
            this.button_reset.UseVisualStyleBackColor = true;
            this.button_reset.Click += new System.EventHandler(this.button_reset_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(26, 93);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(81, 13);
            this.label5.TabIndex = 21;
            this.label5.Text = "Campo Llenado";
            // 
            // textBox_llen
            // 
            this.textBox_llen.Location = new System.Drawing.Point(122, 90);
            this.textBox_llen.Name = "textBox_llen";
            this.textBox_llen.Size = new System.Drawing.Size(100, 20);
            this.textBox_llen.TabIndex = 22;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(29, 126);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(73, 13);
            this.label6.TabIndex = 23;
            this.label6.Text = "Campo Fecha";
            // 
            // textBox_fecha
            // 
            this.textBox_fecha.Location = new System.Drawing.Point(122, 123);
            this.textBox_fecha.Name = "textBox_fecha";
            this.textBox_fecha.Size = new System.Drawing.Size(100, 20);
            this.textBox_fecha.TabIndex = 24;
            // 
            // lbl_csv
            // 
            this.lbl_csv.AutoSize = true;
            this.lbl_csv.Location = new System.Drawing.Point(119, 27);
            this.lbl_csv.Name = "lbl_csv";
            this.lbl_csv.Size = new System.Drawing.Size(87, 13);
            this.lbl_csv.TabIndex = 25;
            this.lbl_csv.Text = "Seleccionar CSV";
            // 
            // DatosCsv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 313);
            this.Controls.Add(this.lbl_csv);
            this.Controls.Add(this.textBox_fecha);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textBox_llen);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.dateTimePicker_fin);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboBox_media);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox_id);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dateTimePicker_ini);
            this.Controls.Add(this.btn_acept);
            this.Controls.Add(this.button_reset);
            this.Controls.Add(this.button_abrir);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DatosCsv";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DatosCsv";
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DatosCsv_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button button_abrir;
        private System.Windows.Forms.DateTimePicker dateTimePicker_fin;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBox_media;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox_id;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dateTimePicker_ini;
        private System.Windows.Forms.Button btn_acept;
        private System.Windows.Forms.Button button_reset;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBox_llen;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBox_fecha;
        private System.Windows.Forms.Label lbl_csv;
    }
}
