/*
 * Edits, in a property grid, which layer fields hold container data, the labels for waste
 * fractions and load types, and how kg per collection is found. RecoCamposProps reads and writes
 * shared RecogidaDef state directly: field names go to the working copy RecogidaDef.campos, and
 * labels and the fixed kg go to RecogidaDef arrays and kgrec_cont. Accept commits the names and
 * the two kg switches into campos_def, lleno and kgrec_camp, then passes them to the Recogida
 * through toma_campos. Reset reloads campos_def and the values saved when the form was built, and
 * the switches flip ReadOnlyAttribute flags by reflection so only the relevant kg input is
 * editable.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using SisNetBase;

namespace OliviaAddIn
{
  public class RecoCampos : FormCampos
  {
    /// <summary>
    /// Object the property grid edits; reinicia fills it and accept reads it back, so it must exist
    /// before either runs.
    /// </summary>
    public RecoCamposProps props;
    /// <summary>
    /// Collection setup that accept fills through toma_campos; it must not be null by then, as
    /// toma_campos reads and writes its members without a check.
    /// </summary>
    private Recogida reco = null;
    // The grid writes the fixed kg and the names into RecogidaDef at once, so reset gives back
    // the values they had at opening.
    private readonly int kgrec_ini = RecogidaDef.kgrec_cont;
    /// <summary>
    /// Clone gives a separate array; keeping only the reference would share the array the grid
    /// edits, and reset would then restore nothing.
    /// </summary>
    private readonly string[] fracc_ini = (string[])RecogidaDef.tipos_fracc_str.Clone();
    private readonly string[] carg_ini = (string[])RecogidaDef.tipos_carg_str.Clone();

    public RecoCampos(Recogida reco)
    {
      props = new RecoCamposProps();
      this.Text = "Campos de la capa de Recogida";
      // Loads the committed values before the grid is bound, so the first view shows them.
      reinicia();
      propertyGrid.SelectedObject = props;
      this.reco = reco;
    }
    /// <summary>
    /// Copies committed settings into props; since props writes through to RecogidaDef.campos, this
    /// also replaces any unsaved field-name edits there with the campos_def values.
    /// </summary>
    private void reinicia()
    {
      props.id = RecogidaDef.campos_def.cons_id;
      props.nomrec = RecogidaDef.campos_def.cons_nomrec;
      props.lateral = RecogidaDef.campos_def.cons_lateral;
      props.fracc = RecogidaDef.campos_def.cons_fracc;
      props.capac = RecogidaDef.campos_def.cons_capac;
      props.uds = RecogidaDef.campos_def.cons_uds;
      // kgrec_selec is set before kgrec_lleno because the kgrec_selec setter ignores the full
      // flag: in this order the kgrec_lleno setter runs last and, when full is on, leaves all
      // three kg inputs read-only; reversed, kgrec_selec would unlock one of them again.
      props.kgrec_selec = RecogidaDef.kgrec_camp;
      props.kgrec_lleno = RecogidaDef.lleno;
      props.kgrec_camp = RecogidaDef.campos_def.cons_kgrec;
      props.kgrec_val = RecogidaDef.kgrec_cont;

      props.atr_frac_org = RecogidaDef.tipos_fracc_str[0];
      props.atr_frac_res = RecogidaDef.tipos_fracc_str[1];
      props.atr_frac_env = RecogidaDef.tipos_fracc_str[2];
      props.atr_frac_pap = RecogidaDef.tipos_fracc_str[3];
      props.atr_frac_vid = RecogidaDef.tipos_fracc_str[4];

      props.atr_carg_tras = RecogidaDef.tipos_carg_str[0];
      props.atr_carg_lat = RecogidaDef.tipos_carg_str[1];
      props.atr_carg_sup = RecogidaDef.tipos_carg_str[2];
      props.atr_carg_bil = RecogidaDef.tipos_carg_str[3];
      props.atr_carg_bol = RecogidaDef.tipos_carg_str[4];
      props.atr_carg_lav = RecogidaDef.tipos_carg_str[5];
    }
    protected override void button_reset_Click(object sender, EventArgs e)
    {
      // The saved values are written back first, because reinicia reads RecogidaDef.kgrec_cont and
      // both label arrays.
      RecogidaDef.kgrec_cont = kgrec_ini;
      // CopyTo fills the existing array in place, so fracc_ini and carg_ini stay separate copies
      // and reset can be pressed again with the same result.
      fracc_ini.CopyTo(RecogidaDef.tipos_fracc_str, 0);
      carg_ini.CopyTo(RecogidaDef.tipos_carg_str, 0);
      reinicia();
      // Makes the grid re-read every property, since the changes above bypass it.
      propertyGrid.Refresh();
    }
    protected override void btn_acept_Click(object sender, EventArgs e)
    {
      // props.id and the other field names read RecogidaDef.campos, so these lines commit the
      // working names into campos_def, which reset and toma_campos read.
      RecogidaDef.campos_def.cons_id = props.id;
      RecogidaDef.campos_def.cons_nomrec = props.nomrec;
      RecogidaDef.campos_def.cons_lateral = props.lateral;
      RecogidaDef.campos_def.cons_fracc = props.fracc;
      RecogidaDef.campos_def.cons_capac = props.capac;
      RecogidaDef.campos_def.cons_uds = props.uds;
      RecogidaDef.campos_def.cons_kgrec = props.kgrec_camp;
      // The two switches live only in props until here; RecogidaDef.lleno and kgrec_camp take them
      // now.
      RecogidaDef.lleno = props.kgrec_lleno;
      RecogidaDef.kgrec_camp = props.kgrec_selec;
      RecogidaDef.kgrec_cont = props.kgrec_val;
      // Runs after the kg settings are committed, since toma_campos reads campos_def, lleno,
      // kgrec_camp and kgrec_cont.
      toma_campos(reco);

      // The grid already wrote these labels into the arrays; toma_campos does not read them, so
      // their place after it does not change reco.
      RecogidaDef.tipos_fracc_str[0] = props.atr_frac_org;
      RecogidaDef.tipos_fracc_str[1] = props.atr_frac_res;
      RecogidaDef.tipos_fracc_str[2] = props.atr_frac_env;
      RecogidaDef.tipos_fracc_str[3] = props.atr_frac_pap;
      RecogidaDef.tipos_fracc_str[4] = props.atr_frac_vid;

      RecogidaDef.tipos_carg_str[0] = props.atr_carg_tras;
      RecogidaDef.tipos_carg_str[1] = props.atr_carg_lat;
      RecogidaDef.tipos_carg_str[2] = props.atr_carg_sup;
      RecogidaDef.tipos_carg_str[3] = props.atr_carg_bil;
      RecogidaDef.tipos_carg_str[4] = props.atr_carg_bol;
      RecogidaDef.tipos_carg_str[5] = props.atr_carg_lav;

      this.DialogResult = DialogResult.OK;
      Close();
    }
    private void InitializeComponent()
    {
      this.SuspendLayout();

      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.ClientSize = new System.Drawing.Size(292, 309);
      this.Name = "RecoCampos";
      this.ResumeLayout(false);
    }
    /// <summary>
    /// Gives reco the field names and the kg rule now in force (campos_def, lleno, kgrec_camp,
    /// kgrec_cont), as accept does; the collection window calls it when it creates its Recogida.
    /// </summary>
    public static void toma_campos(Recogida reco)
    {
      // Only the capacity, units and kg field names are passed on; the id, type, side and fraction
      // names stay in campos_def.
      reco.rec_capac = RecogidaDef.campos_def.cons_capac;
      reco.rec_uds = RecogidaDef.campos_def.cons_uds;
      reco.rec_kg = RecogidaDef.campos_def.cons_kgrec;
      // The full flag wins over the field switch. Example: lleno false, kgrec_camp false and
      // kgrec_cont 500 give rec_kgrec_cont 500; with kgrec_camp true it is 0 whatever kgrec_cont
      // holds.
      if (RecogidaDef.lleno)
      {
        reco.rec_kgrec_cont = -1;
      }
      else if(RecogidaDef.kgrec_camp)
      {
        reco.rec_kgrec_cont = 0;
      }
      else
      {
        reco.rec_kgrec_cont = RecogidaDef.kgrec_cont;
      }
    }
    protected override void button_guardar_Click(object sender, EventArgs e)
    {
      base.button_guardar_Click(sender, e);
    }
    #region RecoCamposProps
    /// <summary>
    /// Object shown in the grid. Most properties have no backing field and read or write
    /// RecogidaDef directly, so each grid edit changes shared state at once; only the two yes/no
    /// switches are kept per instance.
    /// </summary>
    public class RecoCamposProps
    {
      [Category("Campos"), DisplayName("ID")]
      [Description("Campo donde leer el identificador del contenedor.")]
      public string id
      {
        // Reads the working copy RecogidaDef.campos, not campos_def; accept copies it across.
        get { return RecogidaDef.campos.cons_id; }
        set { RecogidaDef.campos.cons_id = value; }
      }
      [Category("Campos"), DisplayName("Tipo de recogida")]
      [Description("Campo donde leer el nombre del tipo de recogida.")]
      public string nomrec
      {
        get { return RecogidaDef.campos.cons_nomrec; }
        set { RecogidaDef.campos.cons_nomrec = value; }
      }
      [Category("Campos"), DisplayName("Lateralidad recogida")]
      [Description("Campo donde leer la lateralidad de recogida.")]
      public string lateral
      {
        get { return RecogidaDef.campos.cons_lateral; }
        set { RecogidaDef.campos.cons_lateral = value; }
      }
      [Category("Campos"), DisplayName("Fracción")]
      [Description("Campo donde leer la fracción de residuos.")]
      public string fracc
      {
        get { return RecogidaDef.campos.cons_fracc; }
        set { RecogidaDef.campos.cons_fracc = value; }
      }
      [Category("Campos"), DisplayName("Capacidad")]
      [Description("Campo donde leer la capacidad de los contenedores.")]
      public string capac
      {
        get { return RecogidaDef.campos.cons_capac; }
        set { RecogidaDef.campos.cons_capac = value; }
      }
      [Category("Campos"), DisplayName("Unidades")]
      [Description("Campo donde leer el número de contenedores de la ubicación.")]
      public string uds
      {
        get { return RecogidaDef.campos.cons_uds; }
        set { RecogidaDef.campos.cons_uds = value; }
      }

      //Atributos Tipos de Fracción
      [Category("Atributos de Fracción"), DisplayName("Orgánica")]
      [Description("Atributo de fracción Orgánica.")] 
      public string atr_frac_org
      {
        // The five fraction properties use indices 0 to 4 of tipos_fracc_str, so the array needs
        // at least five entries.
        get { return RecogidaDef.tipos_fracc_str[0]; }
        set { RecogidaDef.tipos_fracc_str[0] = value; }
      }
      [Category("Atributos de Fracción"), DisplayName("Resto")]
      [Description("Atributo de fracción Resto.")]
      public string atr_frac_res
      {
        get { return RecogidaDef.tipos_fracc_str[1]; }
        set { RecogidaDef.tipos_fracc_str[1] = value; }
      }
      [Category("Atributos de Fracción"), DisplayName("Envases")]
      [Description("Atributo de fracción Envases.")]
      public string atr_frac_env
      {
        get { return RecogidaDef.tipos_fracc_str[2]; }
        set { RecogidaDef.tipos_fracc_str[2] = value; }
      }
      [Category("Atributos de Fracción"), DisplayName("Papel")]
      [Description("Atributo de fracción Papel.")]
      public string atr_frac_pap
      {
        get { return RecogidaDef.tipos_fracc_str[3]; }
        set { RecogidaDef.tipos_fracc_str[3] = value; }
      }
      [Category("Atributos de Fracción"), DisplayName("Vidrio")]
      [Description("Atributo de fracción Vidrio.")]
      public string atr_frac_vid
      {
        get { return RecogidaDef.tipos_fracc_str[4]; }
        set { RecogidaDef.tipos_fracc_str[4] = value; }
      }
      //Atributos Tipos de Carga
      [Category("Atributos de Tipo de Carga"), DisplayName("Trasera")]
      [Description("Atributo de carga Trasera.")]
      public string atr_carg_tras
      {
        // The six load-type properties use indices 0 to 5 of tipos_carg_str in the order rear,
        // side, top, bilateral, bag, washing.
        get { return RecogidaDef.tipos_carg_str[0]; }
        set { RecogidaDef.tipos_carg_str[0] = value; }
      }
      [Category("Atributos de Tipo de Carga"), DisplayName("Lateral")]
      [Description("Atributo de carga Lateral.")]
      public string atr_carg_lat
      {
        get { return RecogidaDef.tipos_carg_str[1]; }
        set { RecogidaDef.tipos_carg_str[1] = value; }
      }
      [Category("Atributos de Tipo de Carga"), DisplayName("Superior")]
      [Description("Atributo de carga Superior.")]
      public string atr_carg_sup
      {
        get { return RecogidaDef.tipos_carg_str[2]; }
        set { RecogidaDef.tipos_carg_str[2] = value; }
      }
      [Category("Atributos de Tipo de Carga"), DisplayName("Bilateral")]
      [Description("Atributo de carga Bilateral.")]
      public string atr_carg_bil
      {
        get { return RecogidaDef.tipos_carg_str[3]; }
        set { RecogidaDef.tipos_carg_str[3] = value; }
      }
      [Category("Atributos de Tipo de Carga"), DisplayName("Bolseo")]
      [Description("Atributo de carga Bolseo.")]
      public string atr_carg_bol
      {
        get { return RecogidaDef.tipos_carg_str[4]; }
        set { RecogidaDef.tipos_carg_str[4] = value; }
      }
      [Category("Atributos de Tipo de Carga"), DisplayName("Lavado")]
      [Description("Atributo de carga Lavado.")]
      public string atr_carg_lav
      {
        get { return RecogidaDef.tipos_carg_str[5]; }
        set { RecogidaDef.tipos_carg_str[5] = value; }
      }

      // Otras opciones
      // Campo privado de ReadOnlyAttribute: "isReadOnly" en .NET Framework, propiedad automática en Mono
      private static readonly string campo_ro = typeof(ReadOnlyAttribute).GetField("isReadOnly",
        BindingFlags.NonPublic | BindingFlags.Instance) != null ? "isReadOnly" : "<IsReadOnly>k__BackingField";
      /// <summary>
      /// Both switches start true, but reinicia sets them from RecogidaDef before the grid is
      /// shown.
      /// </summary>
      private bool is_kgrec_camp = true;
      private bool is_lleno = true;
      /// <summary>
      /// RefreshProperties.All makes the grid re-read all properties after a change, so the
      /// read-only flags set below show at once.
      /// </summary>
      [Category("Otras opciones"), DisplayName("Cont. lleno o info sens")]
      [Description("SÍ: Se recogen contenedores llenos o se va a emplear la " + 
        "información externa de sensores (se necesita información de " + 
        "densidad). NO: Se pone un valor fijo de carga en kg o se bsuca en la tabla " + 
        "el campo especificado en Kg/recogida.")]
      [TypeConverter(typeof(FormCampos.Prop_si_no))]
      [ReadOnly(false), RefreshProperties(RefreshProperties.All)]
      public bool kgrec_lleno
      {
        get{return is_lleno;} 
        set 
        {
          is_lleno = value;
          // Input fields
          PropertyDescriptor descriptor = TypeDescriptor.GetProperties(GetType())["kgrec_selec"];
          ReadOnlyAttribute attribute = (ReadOnlyAttribute)descriptor.Attributes[typeof(ReadOnlyAttribute)];
          PropertyDescriptor descriptor1 = TypeDescriptor.GetProperties(GetType())["kgrec_camp"];
          ReadOnlyAttribute attribute1 = (ReadOnlyAttribute)descriptor1.Attributes[typeof(ReadOnlyAttribute)];
          PropertyDescriptor descriptor2 = TypeDescriptor.GetProperties(GetType())["kgrec_val"];
          ReadOnlyAttribute attribute2 = (ReadOnlyAttribute)descriptor2.Attributes[typeof(ReadOnlyAttribute)];
          // If any of the three properties lacks a ReadOnlyAttribute, no flag changes.
          if (attribute != null && attribute1 != null && attribute2 != null)
          {
            FieldInfo isReadOnly = attribute.GetType().GetField(campo_ro, 
                          BindingFlags.NonPublic | BindingFlags.Instance);
            FieldInfo isReadOnlyField;
            // The kgrec_selec switch itself is locked while full is on.
            isReadOnly.SetValue(attribute, is_lleno);
            // Full on: field name and fixed value are both locked. Full off: the kgrec_selec
            // choice decides, as in its own setter; for example, is_kgrec_camp true leaves the
            // field name editable and the fixed value locked.
            if (is_lleno)
            {
              isReadOnlyField = attribute1.GetType().GetField(campo_ro, 
                          BindingFlags.NonPublic | BindingFlags.Instance);
              isReadOnlyField.SetValue(attribute1, is_lleno);

              isReadOnlyField = attribute2.GetType().GetField(campo_ro, 
                          BindingFlags.NonPublic | BindingFlags.Instance);
              isReadOnlyField.SetValue(attribute2, is_lleno);
            }
            else
            {
              isReadOnlyField = attribute1.GetType().GetField(campo_ro, 
                          BindingFlags.NonPublic | BindingFlags.Instance);
              isReadOnlyField.SetValue(attribute1, !is_kgrec_camp);

              isReadOnlyField = attribute2.GetType().GetField(campo_ro, 
                          BindingFlags.NonPublic | BindingFlags.Instance);
              isReadOnlyField.SetValue(attribute2, is_kgrec_camp);
            }
          }
        } 
      }

      /// <summary>
      /// Chooses between reading kg from a field and using a fixed value; it locks exactly one of
      /// kgrec_camp and kgrec_val and does not look at the full switch.
      /// </summary>
      [Category("Otras opciones"), DisplayName("Campo Kg/recogida")]
      [Description("SÍ: Editar el nombre del campo. NO: Introducir un valor fijo.")]
      [TypeConverter(typeof(FormCampos.Prop_si_no))]
      [ReadOnly(false), RefreshProperties(RefreshProperties.All)]
      public bool kgrec_selec
      {
        get{return is_kgrec_camp;} 
        set 
        {
          is_kgrec_camp = value;
          // Input fields
          PropertyDescriptor descriptor1 = TypeDescriptor.GetProperties(GetType())["kgrec_camp"];
          ReadOnlyAttribute attribute1 = (ReadOnlyAttribute)descriptor1.Attributes[typeof(ReadOnlyAttribute)];
          PropertyDescriptor descriptor2 = TypeDescriptor.GetProperties(GetType())["kgrec_val"];
          ReadOnlyAttribute attribute2 = (ReadOnlyAttribute)descriptor2.Attributes[typeof(ReadOnlyAttribute)];
          if (attribute1 != null && attribute2 != null)
          {
            FieldInfo isReadOnlyField;
            isReadOnlyField = attribute1.GetType().GetField(campo_ro, 
                        BindingFlags.NonPublic | BindingFlags.Instance);
            isReadOnlyField.SetValue(attribute1, !is_kgrec_camp);

            isReadOnlyField = attribute2.GetType().GetField(campo_ro, 
                        BindingFlags.NonPublic | BindingFlags.Instance);
            isReadOnlyField.SetValue(attribute2, is_kgrec_camp);
          }
        } 
      }
      /// <summary>
      /// Writes RecogidaDef.campos.cons_kgrec; on accept it reaches campos_def and then
      /// reco.rec_kg.
      /// </summary>
      [Category("Otras opciones"), DisplayName("Kg/recogida (Campo)")]
      [Description("Campo donde leer los kg de recogida de los contenedores.")]
      [ReadOnly(false)]
      public string kgrec_camp 
      {
        get { return RecogidaDef.campos.cons_kgrec; }
        set { RecogidaDef.campos.cons_kgrec = value; }
      }
      /// <summary>
      /// Writes RecogidaDef.kgrec_cont directly, which is why the form saves kgrec_ini for reset;
      /// declared read-only to match the field switch starting on.
      /// </summary>
      [Category("Otras opciones"), DisplayName("Kg/recogida (Valor)")]
      [Description("Valor fijo a emplear como kg de recogida de los contenedores.")]
      [ReadOnly(true)]
      public int kgrec_val 
      {
        get { return RecogidaDef.kgrec_cont; }
        set { RecogidaDef.kgrec_cont = value; }
      }
    }
    #endregion
  }
}
