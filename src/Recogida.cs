using System.Collections.Generic;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;
using SisNetBase;




namespace OliviaAddIn
{
  /// <summary>
  /// Collection settings for one run, from the selected vehicle, fraction and loading type through
  /// to the limits and container data fields.
  /// </summary>
  public class Recogida : Comun
  {
    public string text_selec_descarg = "Instalación de descarga";
    /// <summary>
    /// Two coordinates of the unloading facility, as X then Y.
    /// </summary>
    public double[] coords_descarg = new double[2];
    public string text_selec_turno = "Capa de zonificación por turnos";
    public IGeometry geom_turnos = null;
    public string text_turnos = "";

    /// <summary>
    /// One flag for each choice offered in the interface: 5 fractions, 6 loading types and 3
    /// vehicle types.
    /// </summary>
    public bool[] tipos_fracc_bool = new bool[5];
    public bool[] tipos_carg_bool = new bool[6];
    public bool[] tipos_vehic_bool = new bool[(int)RecogidaDef.TiposVehic.N];
    /// <summary>
    /// A value of -1 means nothing has been selected yet.
    /// </summary>
    public int tipo_frac = -1;
    public int tipo_carg = -1;
    public int lateralidad = -1;
    public int tipo_vehic = -1;
    public int tipo_capa = -1;
    /// <summary>
    /// The default starting values are 1000 for the maximum load and 30 for the emptying time,
    /// until a vehicle and loading type are chosen.
    /// </summary>
    public double carg_max_vehic = 1000;
    public double t_vaci = 30;
    /// <summary>
    /// ancho del vehículo en metros
    /// </summary>
    public double anch_vehic = 2.5;
    /// <summary>
    /// radio de giro del vehículo en metros
    /// </summary>
    public double giro_vehic = 100;
    /// <summary>
    /// carga máxima por viaje en kilogramos
    /// </summary>
    public int carga_max = -1;
    /// <summary>
    /// densidad del contenedor
    /// </summary>
    public double dens_cont = -1;
    public string dir_recogida = null;

    //YA NO SE USA!
    public string id_sens = null; // Campo IDENTIFICADOR de la trama
    public string url_sens = null; // Campo que indica la URL del JSON de la trama
    public string fecha_sens = null; // Campo de fecha de la trama en formato aa/mm/dd hh:mm:ss
    public string fechaf_sens = null; // Campo de fecha de la trama en formato aa/mm/dd hh:mm:ss para Formulario

    // Información de campos de capa CSV externa
    public string id_csv = null; // Campo ID (código de ubicación)
    public string llen_csv = null; // Campo de porcentaje de llenado de contenedor
    public string fecha_csv = null; // Campo de fecha de la instrucción en formato aa-mm-dd hh:mm:ss
    public string fechai_csv = null; // Campo de inicio de franja de recogida
    public string fechaf_csv = null; // Campo de fin de franja de recogida
    // Media de llenado de los contenedores para estimarlo a los contenedores del recorrido no llenados
    public int media = -1;
    /// <summary>
    /// The identifiers and loads are held in parallel, so ids[i] goes with carga[i].
    /// </summary>
    public int[] ids = null;
    public int[] carga = null;
    public string rec_kg = null;
    public string rec_capac = null;
    public string rec_uds = null;
    /// <summary>
    /// Set by RecoCampos.toma_campos: -1 means full containers or sensor data, 0 means the kg are
    /// read from a field, and a positive value is a fixed kg per collection.
    /// </summary>
    public int rec_kgrec_cont = - 1;
    public List<int> id = null;
    public List<double> cargas = null; // Idem valor estimado para el laboratorio, en ReaderCapa

    #region Carga máxima posible
    // Cargas por vehículo y fracción
    public struct CargaMax
    {
      /// <summary>
      /// Gives how many entries of vol and offset are valid. When it is 0, vol and offset stay null
      /// and the combination has no load options.
      /// </summary>
      public int n; // Número de valores de carga posibles
      /// <summary>
      /// Index into vol of the capacity selected by default, so it must be less than n whenever n
      /// is greater than 0.
      /// </summary>
      public int i_def; // Índice carga por defecto
      public int[] vol; // Volumen de carga del vehículo
      /// <summary>
      /// Indexed as [capacity index, fraction index] with 6 fraction columns. A null value means no
      /// kg offset has been defined for any fraction.
      /// </summary>
      public int[,] offset; // carga en kg por viaje
    }

    /// <summary>
    /// Indexed as [loading type 0..6, vehicle 0..2]. The vehicle order follows tipos_vehic_str: 0
    /// is 3 axles, 1 is 2 axles and 2 is satellite.
    /// </summary>
    public CargaMax[,] cargas_max_vehic = new CargaMax[(int)RecogidaDef.TiposCarga.N, (int)RecogidaDef.TiposVehic.N];
    #endregion

    #region Funciones de Recogida
    // Constructor de la clase
    public Recogida()
    {
      // rellena_matrs must run first, because the loading tables fill cargas_max_vehic, which this
      // instance needs ready before any selection.
      rellena_matrs();
      // The "Otr_" prefixes read OliviaGlob.gdb_reco, so that must already exist when a Recogida
      // is built.
      rellena_preffracc_gdb();
      rellena_prefcarg_gdb();
      // Copies strings from tipos_carg_str and tipos_fracc_str as they stand at this moment. Later
      // changes made in RecoCampos do not reach these copies.
      rellena_simbol_rec();
      rellena_simb_tipbasura();
    }

    // Rellena densidades y demás info de vehículos y fracciones de residuos
    private void rellena_matrs()
    {
      RecogidaDef.tipos_vehic_str[0] = "3 Ejes";
      RecogidaDef.tipos_vehic_str[1] = "2 Ejes";
      RecogidaDef.tipos_vehic_str[2] = "Satélite";

      // Both density tables share one order for fractions: organic, rest, packaging, paper, glass,
      // other.
      RecogidaDef.dens_frac_cami[0] = RecogidaDef.Parametros.dens_vehi_org;
      RecogidaDef.dens_frac_cami[1] = RecogidaDef.Parametros.dens_vehi_res;
      RecogidaDef.dens_frac_cami[2] = RecogidaDef.Parametros.dens_vehi_env;
      RecogidaDef.dens_frac_cami[3] = RecogidaDef.Parametros.dens_vehi_pap;
      RecogidaDef.dens_frac_cami[4] = RecogidaDef.Parametros.dens_vehi_vid;
      RecogidaDef.dens_frac_cami[5] = RecogidaDef.Parametros.dens_vehi_otr;
      RecogidaDef.dens_frac_cont[0] = RecogidaDef.Parametros.dens_cont_org;
      RecogidaDef.dens_frac_cont[1] = RecogidaDef.Parametros.dens_cont_res;
      RecogidaDef.dens_frac_cont[2] = RecogidaDef.Parametros.dens_cont_env;
      RecogidaDef.dens_frac_cont[3] = RecogidaDef.Parametros.dens_cont_pap;
      RecogidaDef.dens_frac_cont[4] = RecogidaDef.Parametros.dens_cont_vid;
      RecogidaDef.dens_frac_cont[5] = RecogidaDef.Parametros.dens_cont_otr;

      RecogidaDef.ancho_vehic[0] = RecogidaDef.Parametros.anch_vehi_3;
      RecogidaDef.ancho_vehic[1] = RecogidaDef.Parametros.anch_vehi_2;
      RecogidaDef.ancho_vehic[2] = RecogidaDef.Parametros.anch_vehi_s;

      RecogidaDef.giro_vehic[0] = RecogidaDef.Parametros.rad_giro_3;
      RecogidaDef.giro_vehic[1] = RecogidaDef.Parametros.rad_giro_2;
      RecogidaDef.giro_vehic[2] = RecogidaDef.Parametros.rad_giro_s;

      // The order of emptying times by loading type here (rear, side, top, bilateral, ...) is not
      // the same as the order of the loading index used in rellena_matrs_carg (rear, side,
      // bilateral, top).
      RecogidaDef.t_vaci[0] = RecogidaDef.Parametros.t_vaci_tra;
      RecogidaDef.t_vaci[1] = RecogidaDef.Parametros.t_vaci_lat;
      RecogidaDef.t_vaci[2] = RecogidaDef.Parametros.t_vaci_sup;
      RecogidaDef.t_vaci[3] = RecogidaDef.Parametros.t_vaci_bi;
      RecogidaDef.t_vaci[4] = RecogidaDef.Parametros.t_vaci_bol;
      RecogidaDef.t_vaci[5] = RecogidaDef.Parametros.t_vaci_lav;
      RecogidaDef.t_vaci[6] = RecogidaDef.Parametros.t_vaci_otr;

      rellena_matrs_carg();
    }

    /// <summary>
    /// Resets both vol and offset before copying the first n values of info. info may be null only
    /// when n is 0.
    /// </summary>
    private void rellena_carg(int icar, int iveh, int n, int i_def, int[] info)
    {
      cargas_max_vehic[icar,iveh].n = n;
      cargas_max_vehic[icar,iveh].i_def = i_def;
      cargas_max_vehic[icar,iveh].vol = null;
      cargas_max_vehic[icar,iveh].offset = null;
      if (n > 0)
      {
        cargas_max_vehic[icar,iveh].vol = new int[n];
        for (int i = 0; i < n; i++)
        {
          cargas_max_vehic[icar,iveh].vol[i] = info[i];
        }
      }
    }
    /// <summary>
    /// Allocates the offset matrix the first time any fraction is written. Every call for the same
    /// combination must pass the same n as the first call, or the indexing goes out of range.
    /// </summary>
    private void rellena_carg_offset(int icar, int iveh, int ifrac, int n, int[] info)
    {
      if (cargas_max_vehic[icar,iveh].offset == null)
        cargas_max_vehic[icar,iveh].offset = new int[n,(int)RecogidaDef.TiposFracción.N];
      for (int i = 0; i < n; i++)
      {
        cargas_max_vehic[icar,iveh].offset[i,ifrac] = info[i];
      }
    }
    // Rellena información de cargas máximas soportadas y offsets en Kg para cada tipo
    // de fracción y tipo de carga
    private void rellena_matrs_carg()
    {
      // Creación de objetos CargaMax para cada combinación de vehículo/carga
      int[] info = new int[10];
      // The info buffer is reused across combinations, so values left from a previous block stay
      // in slots beyond n and are never read.
      int n = 4;
      int i_def = 2;
      // Carga trasera satélite
      info[0] = 2;
      info[1] = 3;
      info[2] = 5;
      info[3] = 7;
      rellena_carg(0,2,n,i_def,info);
      // The satellite offsets for 2 and 3 m³ are each -500 kg, and for 5 and 7 m³ they are 0.
      // Fractions 1 and 0 get identical values.
      info[0] = info[1] = -500;
      info[2] = info[3] = 0;
      rellena_carg_offset(0,2,1,n,info);
      rellena_carg_offset(0,2,0,n,info);
      // Carga trasera 2 ejes
      n = 6;
      i_def = 2;
      info[0] = 8;
      info[1] = 10;
      info[2] = 12;
      info[3] = 14;
      info[4] = 16;
      info[5] = 17;
      rellena_carg(0,1,n,i_def,info);
      info[1] = -500;
      info[2] = -1000;
      info[3] = -1500;
      info[4] = -2000;
      // The offset grows by -500 kg for each 2 m³ step from 10 to 16 m³, while 8 and 17 m³ stay at
      // 0. For example, 14 m³ maps to -1500.
      info[0] = info[5] = 0;
      rellena_carg_offset(0,1,1,n,info);
      rellena_carg_offset(0,1,0,n,info);
      // Carga trasera 3 ejes
      n = 4;
      i_def = 3;
      info[0] = 18;
      info[1] = 20;
      info[2] = 22;
      info[3] = 23;
      // The 3-axle rear-loading entry has no offset call, so its offset stays null.
      rellena_carg(0,0,n,i_def,info);

      // Carga lateral satélite
      rellena_carg(1,2,0,0,null);
      // Carga lateral 2 ejes
      n = 2;
      i_def = 1;
      info[0] = 15;
      info[1] = 17;
      rellena_carg(1,1,n,i_def,info);
      info[0] = -500;
      info[1] = -1000;
      rellena_carg_offset(1,1,1,n,info);
      rellena_carg_offset(1,1,0,n,info);
      // Carga lateral 3 ejes
      n = 3;
      i_def = 2;
      info[0] = 21;
      info[1] = 23;
      info[2] = 26;
      rellena_carg(1,0,n,i_def,info);

      // Carga bilateral satélite
      rellena_carg(2,2,0,0,null);
      // Carga bilateral 2 ejes
      n = 2;
      i_def = 0;
      info[0] = 16;
      info[1] = 17;
      rellena_carg(2,1,n,i_def,info);
      // Carga bilateral 3 ejes
      n = 3;
      i_def = 2;
      info[0] = 20;
      info[1] = 23;
      info[2] = 25;
      rellena_carg(2,0,n,i_def,info);

      // Carga superior satélite
      rellena_carg(3,2,0,0,null);
      // Carga superior 2 ejes
      n = 3;
      i_def = 1;
      info[0] = 14;
      info[1] = 16;
      info[2] = 18;
      rellena_carg(3,1,n,i_def,info);
      // Carga superior 3 ejes
      n = 3;
      i_def = 1;
      info[0] = 20;
      info[1] = 23;
      info[2] = 26;
      rellena_carg(3,0,n,i_def,info);

      // Otras cargas
      for (int icar = 4; icar < (int)RecogidaDef.TiposCarga.N; icar++)
      {
        for (int iveh = 0; iveh < (int)RecogidaDef.TiposVehic.N; iveh++)
        {
          rellena_carg(icar,iveh,0,0,null);
        }
      }
    }
    public void rellena_preffracc_gdb()
    {
      RecogidaDef.preffracc_gdb[0] = "Org";
      RecogidaDef.preffracc_gdb[1] = "R";
      RecogidaDef.preffracc_gdb[2] = "E";
      RecogidaDef.preffracc_gdb[3] = "P";
      RecogidaDef.preffracc_gdb[4] = "V";
      // Only the "other" prefix takes a suffix, read from the geodatabase settings at the time of
      // the call.
      RecogidaDef.preffracc_gdb[5] = "Otr_" + OliviaGlob.gdb_reco.fra_otra;
    }
    public void rellena_prefcarg_gdb()
    {
      RecogidaDef.prefcarg_gdb[0] = "Tra";
      RecogidaDef.prefcarg_gdb[1] = "Lat";
      RecogidaDef.prefcarg_gdb[2] = "BiLat";
      RecogidaDef.prefcarg_gdb[3] = "Bols";
      RecogidaDef.prefcarg_gdb[4] = "Lav";
      RecogidaDef.prefcarg_gdb[5] = "Otr_" + OliviaGlob.gdb_reco.carg_otra;
    }
    public void rellena_simbol_rec()
    {
      RecogidaDef.simb_rec_vsm[0] = RecogidaDef.nombre_simbrec_vsm[0];
      RecogidaDef.simb_rec_vsm[1] = RecogidaDef.nombre_simbrec_vsm[1];
      RecogidaDef.simb_rec_vsm[2] = RecogidaDef.nombre_simbrec_vsm[2];
      RecogidaDef.simb_rec_vsm[3] = RecogidaDef.nombre_simbrec_vsm[3];
      RecogidaDef.simb_rec_vsm[4] = RecogidaDef.nombre_simbrec_vsm[4];
      RecogidaDef.simb_rec_vsm[5] = RecogidaDef.nombre_simbrec_vsm[5];
      // Positions 6 to 8 take loading-type names out of index order: side, then rear, then top.
      RecogidaDef.simb_rec_vsm[6] = RecogidaDef.tipos_carg_str[1];
      RecogidaDef.simb_rec_vsm[7] = RecogidaDef.tipos_carg_str[0];
      RecogidaDef.simb_rec_vsm[8] = RecogidaDef.tipos_carg_str[2];
    }
    public void rellena_simb_tipbasura()
    {
      // The fraction order here differs from tipos_fracc_str: packaging, paper, glass, organic,
      // rest.
      RecogidaDef.simb_tipbasura[0] = RecogidaDef.tipos_fracc_str[2];
      RecogidaDef.simb_tipbasura[1] = RecogidaDef.tipos_fracc_str[3];
      RecogidaDef.simb_tipbasura[2] = RecogidaDef.tipos_fracc_str[4];
      RecogidaDef.simb_tipbasura[3] = RecogidaDef.tipos_fracc_str[0];
      RecogidaDef.simb_tipbasura[4] = RecogidaDef.tipos_fracc_str[1];
    }
    #endregion
  }
}
