/*
 * Holds the user's choices for setting up a cleaning route and runs two interactive pickers built
 * on ListCamposVal. One returns the coordinates of a single point feature. The other merges the
 * shapes of every polygon feature that matches the chosen field values. Both go through the same
 * chain of layer, then field, then value(s), and stop quietly when a step returns null or a
 * negative count. They then open the feature class through FunGDB, reproject the result into
 * OliviaGlob.coorsys and release the objects they used. On failure a picker shows a stop message
 * with its err_st and returns false.
 */
namespace OliviaAddIn
{
	using System;
	using System.Windows.Forms;
	using SisNetBase;
	using OliviaDef; 
	using ESRI.ArcGIS.Geodatabase;
	using ESRI.ArcGIS.Geometry;
    using ESRI.ArcGIS.Display;
    using ESRI.ArcGIS.Framework;

	public class Comun
	{
		public string text_selec_instal = "Instalación de salida/llegada";
		public double[] coords_instala = new double[2];
		
		public string text_selec_rest = "Capa de restric. circ."; 
		public IGeometry geom_rest_acces = null;
		
		public string text_selec_zonas = "Capa de zonas";
		public IGeometry geom_zonas = null;
		
		public string text_capa_limp = "Cambiar capa de limpieza...";
		
		public string err_st = null;
		/// <summary>
		/// The time defaults are copied from the static int fields of LimpiezaDef.Parametros when
		/// this object is constructed, so later changes to Parametros do not reach an existing
		/// instance.
		/// </summary>
		public double t_conv = LimpiezaDef.Parametros.t_conv;
		public double t_descan = LimpiezaDef.Parametros.t_descanso;
		public double t_descarg = LimpiezaDef.Parametros.t_cardesc;
		public double t_despl_insta = LimpiezaDef.Parametros.t_desp;
		public double h_ini = LimpiezaDef.Parametros.h_inicio;
		public double trafico = 80;
		public int n_ptsctrl = 3;
		public int n_secdef = 3;
		public int aislados = -1;
		public string text_zon = "";
		public string text_restr = "";
	
		/// <summary>
		/// Success depends only on x being nonzero: x stays 0 when any selection step is cancelled,
		/// and the catch block resets it to 0.
		/// </summary>
		public bool selec_instal(string title,int wnd_handle, out string text_sal,
			out double x,out double y)
		{
			IFeature feat = null;
			IFeatureClass ftclass_instala = null;
			IGeometry geom = null;
			ListCamposVal list_instala;

			list_instala = new ListCamposVal(title, wnd_handle,
				esriGeometryType.esriGeometryPoint);

			text_sal = "";
			x = y = 0;

			try
			{
				string capa = null;
				string campo;
				string valor;
				int[] fids = null;
				int n_val = -1;

				capa = list_instala.selec_capa();

				if (capa != null)
				{
					n_val = list_instala.selec_campo(out campo);
					if ((n_val > -1) && (campo != null))
					{
						n_val = list_instala.selec_valor_campo(campo, out valor);
						if (n_val > -1)
						{
							// The index returned by selec_valor_campo is used directly as a
							// position in this unfiltered id list.
							fids = FunGDB.dame_ids_consulta(capa, "", null);
							if (fids != null)
							{
								ftclass_instala = FunGDB.abre_ftclass(capa);
								if (ftclass_instala != null)
								{
									feat = ftclass_instala.GetFeature(fids[n_val]);
									geom = feat.Shape;

									geom = FunGDB.reproyecta(geom, OliviaGlob.coorsys);

									IPoint pto = (IPoint)geom;

									x = pto.X;
									y = pto.Y;

									text_sal = valor;
								}
							}
						}
					}
				}
			}
			catch (Exception)
			{
				x = 0;
			}
			FunGDB.libera(ftclass_instala);
			FunGDB.libera(geom);
			FunGDB.libera(feat);
			if (x == 0)
			{
				MessageBox.Show("Error al seleccionar capa de instalaciones. " + list_instala.err_st,
					"Olivia",MessageBoxButtons.OK,
					MessageBoxIcon.Stop);
				return false;
			}
			return true;
		}

		public bool selec_polig(string title, int wnd_handle,out string text_sal,out IGeometry geom_sal)
		{
			IFeature feat = null;
			IFeatureClass ftclass_polig = null;
			IGeometry curr_geom = null;
			ListCamposVal list_polig;

			list_polig = new ListCamposVal(title, wnd_handle,
				esriGeometryType.esriGeometryPolygon);

			text_sal = "";
			geom_sal = null;

			try
			{
				string capa = null;
				string campo;
				string campo_comp;
				string valor;
				string[] valores;
				int[] fids;
				int n_val = -1;
				bool is_str = true;

				capa = list_polig.selec_capa();
				if (capa != null)
				{
					n_val = list_polig.selec_campo(out campo);
					if ((n_val > -1) && (campo != null))
					{
						is_str = FunGDB.is_str_field(capa,campo);
						n_val = list_polig.selec_valores_campo(campo, out fids, out valores);
						if (n_val >0)
						{
							for (int i=0;i<n_val;i++)
							{
								// Text fields get a quoted literal with inner single quotes
								// doubled, so the value A'B produces campo = 'A''B'; other fields
								// take the value unquoted.
								if (is_str)
									campo_comp = campo + " = '" + (valores[i] == null ? valores[i] : valores[i].Replace("'", "''")) + "'"; 
								else
									campo_comp = campo + " = " + valores[i];
								fids = FunGDB.dame_ids_consulta(capa, campo_comp, null);
								ftclass_polig = FunGDB.abre_ftclass(capa);

								if ((fids != null)&&(ftclass_polig!=null))
								{
									for (int j=0;j<fids.Length;j++)
									{
										feat = ftclass_polig.GetFeature(fids[j]);
										curr_geom = feat.Shape;

										// Every matching feature of every selected value is merged
										// into the single geom_sal, and reprojection runs after
										// each value's features have been added.
										geom_sal = FunGDB.une_geoms(geom_sal, curr_geom);

										FunGDB.libera(feat);
									}
									geom_sal = FunGDB.reproyecta(geom_sal, OliviaGlob.coorsys);
								}
								FunGDB.libera(ftclass_polig);
								// Selected values are joined with their spaces removed, so "Zona
								// 1" and "Zona 2" give "Zona1Zona2".
								text_sal += valores[i].Replace(" ",string.Empty);
							}
						}
					}
				}
			}
			catch (Exception)
			{
				geom_sal = null;
			}
			FunGDB.libera(ftclass_polig);
			FunGDB.libera(feat);
			if (geom_sal == null)
			{
				MessageBox.Show("Error al seleccionar capa de polígonos. " + list_polig.err_st,
					"Olivia",MessageBoxButtons.OK,
					MessageBoxIcon.Stop);
				return false;
			}
			return true;
		}
	}
}
