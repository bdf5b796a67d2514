/*
 * Dialog that lists the section and route-output layers found in the geodatabase's dataset groups
 * and returns the ones picked, together with their group names. Call inicia before showing it. The
 * Shown handler copies capas_l into the list box, and Aceptar turns the selection into
 * capas_maquetar and grupo_maquetar. Cancelling, or closing without Aceptar, leaves capas_maquetar
 * null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using System.Collections.Generic;

namespace OliviaAddIn
{
	public class ListCapasMaqueta : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox listBox_maqueta;
		private System.Windows.Forms.Button bt_cancel;
		private System.Windows.Forms.Button bt_acept;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Results for the caller: capas_maquetar is null unless Aceptar ran with a selection.
		/// capas_l and grupo_l are parallel, so entry i of each belongs to the same layer.
		/// </summary>
		public string[] capas_maquetar = null;
		public string[] capas = null;
		public List<string> capas_l = null;
		public List<string> grupo_l = null;
		public string[] grupo_maquetar = null;
		public bool aceptar = false;

		public ListCapasMaqueta()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListCapasMaqueta));
			this.listBox_maqueta = new System.Windows.Forms.ListBox();
			this.bt_cancel = new System.Windows.Forms.Button();
			this.bt_acept = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listBox_maqueta
			// 
			this.listBox_maqueta.FormattingEnabled = true;
			this.listBox_maqueta.Location = new System.Drawing.Point(2, 5);
			this.listBox_maqueta.Name = "listBox_maqueta";
			this.listBox_maqueta.Size = new System.Drawing.Size(417, 160);
			this.listBox_maqueta.TabIndex = 0;
			// 
			// bt_cancel
			// 
			this.bt_cancel.Location = new System.Drawing.Point(213, 171);
			this.bt_cancel.Name = "bt_cancel";
			this.bt_cancel.Size = new System.Drawing.Size(75, 23);
			this.bt_cancel.TabIndex = 1;
			this.bt_cancel.Text = "Cancelar";
			this.bt_cancel.UseVisualStyleBackColor = true;
			this.bt_cancel.Click += new System.EventHandler(this.bt_cancel_Click);
			// 
			// bt_acept
			// 
			this.bt_acept.Location = new System.Drawing.Point(132, 171);
			this.bt_acept.Name = "bt_acept";
			this.bt_acept.Size = new System.Drawing.Size(75, 23);
			this.bt_acept.TabIndex = 2;
			this.bt_acept.Text = "Aceptar";
			this.bt_acept.UseVisualStyleBackColor = true;
			this.bt_acept.Click += new System.EventHandler(this.bt_acept_Click);
			// 
			// ListCapasMaqueta
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(421, 200);
			this.Controls.Add(this.bt_acept);
			this.Controls.Add(this.bt_cancel);
			this.Controls.Add(this.listBox_maqueta);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ListCapasMaqueta";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Capas para maquetar";
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ListCapasMaqueta_FormClosing);
			this.Shown += new System.EventHandler(this.ListCapasMaqueta_Shown);
			this.ResumeLayout(false);
		}

		public void inicia(IEnumDatasetName grupos)
		{
			try
			{
				IDatasetName grupo;
				IDatasetName capa;

				grupo = grupos.Next();
				capas_l = new List<string>();
				grupo_l = new List<string>();
				while (grupo!=null)
				{
					IEnumDatasetName capas = grupo.SubsetNames;
					capa = capas.Next();
					while (capa!=null)
					{
						// Keeps only layers whose names end with the section or route-output
						// suffix from OliviaGlob.gdb, and records the group name beside each one.
						if ((capa.Name.EndsWith(OliviaGlob.gdb.name_sect))
							|| (capa.Name.EndsWith(OliviaGlob.gdb.name_ruta_out)))
						{
							capas_l.Add(capa.Name);
							grupo_l.Add(grupo.Name);
						}
						capa = capas.Next();
					}
					grupo = grupos.Next();
				};
			}
			catch (Exception)
			{
				MessageBox.Show("Error al mostrar las capas que contiene la GDB para maquetar",
				"Olivia",MessageBoxButtons.OK,
				MessageBoxIcon.Stop);
				return;
			}
		}

		private void bt_cancel_Click(object sender, System.EventArgs e)
		{
			capas_maquetar = null;
			Close();
		}


		private void ListCapasMaqueta_Shown(object sender, EventArgs e)
		{
			listBox_maqueta.Items.Clear();

			// The list box receives items in capas_l order, so a list index also indexes grupo_l.
			if ((capas_l != null) && (capas_l.Count > 0) && (capas_l[0]!=null))
			{
				capas = new string[capas_l.Count];
				capas_l.CopyTo(capas);
				listBox_maqueta.Items.AddRange(capas);
			}
		}

		private void bt_acept_Click(object sender, EventArgs e)
		{
			try
			{
				aceptar = true;
				ListBox.SelectedObjectCollection elems;
				ListBox.SelectedIndexCollection indices;

				indices = listBox_maqueta.SelectedIndices;
				elems = listBox_maqueta.SelectedItems;

				int n = elems.Count;
				if (n == 0)
				{
					MessageBox.Show("No se ha seleccionado ninguna capa para maquetar",
						"Olivia",MessageBoxButtons.OK,
						MessageBoxIcon.Information);
					return;
				}
				capas_maquetar = new string[n];
				for (int i = 0; i < n; i++)
				{
					capas_maquetar[i] =elems[i].ToString();
				}

				// Group names are looked up by selected index, which relies on the list box order
				// matching grupo_l.
				n = indices.Count;
				grupo_maquetar = new string[n];
				for (int i = 0; i < n; i++)
				{
					grupo_maquetar[i] = grupo_l[indices[i]];
				}

				Close();
			}
			catch (Exception)
			{
				MessageBox.Show("Error al aceptar las capas a maquetar.",
					"Olivia",MessageBoxButtons.OK,
					MessageBoxIcon.Stop);
			}
		}

		private void ListCapasMaqueta_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Any close not preceded by Aceptar discards the result.
			if (!aceptar) capas_maquetar = null;
		}
	}
}
