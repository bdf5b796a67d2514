/*
 * Shows editable settings in a property grid above three buttons, and keeps that layout as the
 * window is resized. The base form only saves the general configuration through
 * OliviaGlob.guarda_ini_gen; accepting and resetting are empty hooks that a subclass overrides.
 * LimpCampos binds a LimpCamposProps object whose properties read and write the static fields of
 * LimpiezaDef.Campos and LimpiezaDef.Atributos directly. It snapshots those fields when created so
 * Reset can restore them, and rebuilds the cleaning filters through OliviaGlob.forma_filtros_limp
 * before accepting or saving. Prop_si_no lets a grid show a bool as Si or No.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;

namespace OliviaAddIn
{
    public partial class FormCampos : Form
    {
        /// <summary>
        /// Margins are measured once, after the designer layout, and reused on every resize so the
        /// buttons and the grid edges stay the same distance from the bottom and right of the
        /// client area.
        /// </summary>
        private int top_buttons;
        private int bottom_props;
        private int right_props;

        public FormCampos()
        {
            InitializeComponent();

            // With a 292x309 client area, Guardar at top 276 and the grid at (12,12) sized
            // 268x249, the three margins come out as 33, 48 (309 - 261) and 12 (292 - 280).
            top_buttons = this.ClientSize.Height - this.button_guardar.Top;
            bottom_props = this.ClientSize.Height - this.propertyGrid.Bottom;
            right_props = this.ClientSize.Width - this.propertyGrid.Right;
        }

        #region Controladores de eventos
        protected virtual void button_guardar_Click(object sender, EventArgs e)
        {
            string err_str;
            // guarda_ini_gen reports failure through its return value and puts the message in
            // err_str, which is shown only when the save fails.
            if (!OliviaGlob.guarda_ini_gen(out err_str))
                MessageBox.Show(err_str, "Olivia", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }        

        /// <summary>
        /// Empty here; LimpCampos overrides it to copy the grid values back and close with
        /// DialogResult.OK.
        /// </summary>
        protected virtual void btn_acept_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Empty here; LimpCampos overrides it to restore the values captured when it was opened.
        /// </summary>
        protected virtual void button_reset_Click(object sender, EventArgs e)
        {           
        }

        /// <summary>
        /// Growing the client area to 392x409 puts all three buttons at top 376 (409 - 33) and
        /// resizes the grid to 368x349 (392 - 12 - 12 wide, 409 - 48 - 12 high); the buttons keep
        /// their horizontal positions.
        /// </summary>
        private void FormCampos_Resize(object sender, EventArgs e)
        {
            button_guardar.Top = this.ClientSize.Height - top_buttons;
            button_reset.Top = this.ClientSize.Height - top_buttons;
            btn_acept.Top = this.ClientSize.Height - top_buttons;
            propertyGrid.Size = new System.Drawing.Size(this.ClientSize.Width - right_props - propertyGrid.Left,
                this.ClientSize.Height - bottom_props - propertyGrid.Top);
        }
        #endregion

        #region Conversor Si/No
        /// <summary>
        /// Type converter for bool properties in a property grid: the text Si or No maps to true or
        /// false, and the two standard values give the grid a drop-down list.
        /// </summary>
        public class Prop_si_no : TypeConverter
        {
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                if (sourceType == typeof(string))
                    return true;
                else
                    return base.CanConvertFrom(context, sourceType);
            }

            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                if (destinationType == typeof(string))
                    return true;
                else
                    return base.CanConvertTo(context, destinationType);
            }

            /// <summary>
            /// The text is lower-cased before comparing, so Si, SI and si all give true; any other
            /// string throws, and non-string values go to the base converter.
            /// </summary>
            public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                if (value.GetType() == typeof(string))
                {
                    if (((string)value).ToLower() == "si")
                        return true;
                    if (((string)value).ToLower() == "no")
                        return false;
                    throw new Exception("Values must be \"Yes\" or \"No\"");
                }
                return base.ConvertFrom(context, culture, value);
            }

            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == typeof(string))
                {
                    if (value == null)
                        return false;
                    else
                        return (bool)value ? "Si" : "No";
                }
                else
                    return base.ConvertTo(context, culture, value, destinationType);
            }

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// The list holds true and then false, which ConvertTo displays as Si and No in the
            /// drop-down.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                bool[] valores = new bool[] { true, false };
                return new StandardValuesCollection(valores);
            }
        }
        #endregion
    }

    public class LimpCampos : FormCampos
    {
        /// <summary>
        /// Selected object of the grid; its properties have no storage of their own, so editing one
        /// in the grid changes the matching LimpiezaDef field immediately.
        /// </summary>
        public LimpCamposProps props;
        private Limpieza limp = null;
        // The grid writes into LimpiezaDef at once, so reset gives back the values it had at opening.
        private static readonly FieldInfo[] campos_limp = typeof(LimpiezaDef.Campos).GetFields()
            .Concat(typeof(LimpiezaDef.Atributos).GetFields()).ToArray();
        /// <summary>
        /// An instance initializer runs before the constructor body, so this captures the values
        /// present when the form is created; inicial[i] belongs to campos_limp[i] because both come
        /// from the same array.
        /// </summary>
        private readonly object[] inicial = Array.ConvertAll(campos_limp, f => f.GetValue(null));
        /// <summary>
        /// The base constructor has already built the controls, so props can be attached to the
        /// grid here.
        /// </summary>
        public LimpCampos(Limpieza limp)
        {
            props = new LimpCamposProps();
            this.Text = "Campos de la capa de Limpieza";
            reinicia();
            this.propertyGrid.SelectedObject = props;
            this.limp = limp;
        }

        #region Propiedades campos graficos limp
        /// <summary>
        /// Each property passes through to one static field, and its DisplayName, Description and
        /// Category set how the grid labels it and whether it is grouped under Campos or Atributos.
        /// </summary>
        public class LimpCamposProps
        {
            [DisplayName("Nombre entidad"), Description("Campo donde leer el nombre de la entidad."),
             Category("Campos")]
            public string camp_nom_tipo_ent
            {
                get { return LimpiezaDef.Campos.consulta_entidad; }
                set { LimpiezaDef.Campos.consulta_entidad = value; }
            }
            [DisplayName("Mecanizable"), Description("Campo donde leer si la entidad es mecanizable."),
             Category("Campos")]
            public string camp_mecaniz
            {
                get { return LimpiezaDef.Campos.consulta_mecan; }
                set { LimpiezaDef.Campos.consulta_mecan = value; }
            }

            [DisplayName("Bordillos libres"), Description("Atributo a consultar para los Bordillos libres."),
             Category("Atributos")]
            public string atr_bord
            {
                get { return LimpiezaDef.Atributos.atr_bord; }
                set { LimpiezaDef.Atributos.atr_bord = value; }
            }
            [DisplayName("Bandas de Aparcamiento"), Description("Atributo a consultar para las Bandas de Aparcamiento."),
             Category("Atributos")]
            public string atr_aparc
            {
                get { return LimpiezaDef.Atributos.atr_aparc; }
                set { LimpiezaDef.Atributos.atr_aparc = value; }
            }
            [DisplayName("Aceras"), Description("Atributo a consultar para las Aceras."),
             Category("Atributos")]
            public string atr_acera
            {
                get { return LimpiezaDef.Atributos.atr_acera; }
                set { LimpiezaDef.Atributos.atr_acera = value; }
            }
            [DisplayName("Peatonales"), Description("Atributo a consultar para las Peatonales."),
             Category("Atributos")]
            public string atr_peat
            {
                get { return LimpiezaDef.Atributos.atr_peat; }
                set { LimpiezaDef.Atributos.atr_peat = value; }
            }
            [DisplayName("Caida de Hoja"), Description("Atributo a consultar para la Caida de Hoja."),
             Category("Atributos")]
            public string atr_hoja
            {
                get { return LimpiezaDef.Atributos.atr_hoja; }
                set { LimpiezaDef.Atributos.atr_hoja = value; }
            }
            [DisplayName("Zonas Infantiles"), Description("Atributo a consultar para las Zonas Infantiles."),
             Category("Atributos")]
            public string atr_infan
            {
                get { return LimpiezaDef.Atributos.atr_infan; }
                set { LimpiezaDef.Atributos.atr_infan = value; }
            }
            [DisplayName("Papeleras"), Description("Atributo a consultar para las Papeleras."),
             Category("Atributos")]
            public string atr_pape
            {
                get { return LimpiezaDef.Atributos.atr_pape; }
                set { LimpiezaDef.Atributos.atr_pape = value; }
            }
            [DisplayName("Pipicanes"), Description("Atributo a consultar para los Pipicanes."),
             Category("Atributos")]
            public string atr_pipi
            {
                get { return LimpiezaDef.Atributos.atr_pipi; }
                set { LimpiezaDef.Atributos.atr_pipi = value; }
            }
            [DisplayName("Sanecanes"), Description("Atributo a consultar para los Sanecanes."),
             Category("Atributos")]
            public string atr_sane
            {
                get { return LimpiezaDef.Atributos.atr_sane; }
                set { LimpiezaDef.Atributos.atr_sane = value; }
            }

        }
        #endregion

        /// <summary>
        /// Sets each property of props from its LimpiezaDef field; because the setters store into
        /// those same fields, the grid afterwards shows whatever LimpiezaDef holds.
        /// </summary>
        private void reinicia()
        {
            props.camp_nom_tipo_ent = LimpiezaDef.Campos.consulta_entidad;
            props.camp_mecaniz = LimpiezaDef.Campos.consulta_mecan;
            props.atr_bord = LimpiezaDef.Atributos.atr_bord;
            props.atr_aparc = LimpiezaDef.Atributos.atr_aparc;
            props.atr_acera = LimpiezaDef.Atributos.atr_acera;
            props.atr_peat = LimpiezaDef.Atributos.atr_peat;
            props.atr_hoja = LimpiezaDef.Atributos.atr_hoja;
            props.atr_infan = LimpiezaDef.Atributos.atr_infan;
            props.atr_pape = LimpiezaDef.Atributos.atr_pape;
            props.atr_pipi = LimpiezaDef.Atributos.atr_pipi;
            props.atr_sane = LimpiezaDef.Atributos.atr_sane;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // LimpCampos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(292, 309);
            this.Name = "LimpCampos";
            this.ResumeLayout(false);
        }

        #region Controladores de eventos
        /// <summary>
        /// Writes every snapshot value back into its static field by reflection, then refreshes the
        /// grid so its getters read the restored values; an atr_acera edited since opening, for
        /// example, returns to its opening value.
        /// </summary>
        protected override void button_reset_Click(object sender, EventArgs e)
        {            
            for (int i = 0; i < campos_limp.Length; i++)
                campos_limp[i].SetValue(null, inicial[i]);
            reinicia();
            this.propertyGrid.Refresh();
        }
        protected override void btn_acept_Click(object sender, EventArgs e)
        {
            // Every property is copied back to LimpiezaDef before forma_filtros_limp runs, so the
            // filters are built from the values on the grid.
            LimpiezaDef.Campos.consulta_entidad = props.camp_nom_tipo_ent;
            LimpiezaDef.Campos.consulta_mecan = props.camp_mecaniz;
            LimpiezaDef.Atributos.atr_bord = props.atr_bord;
            LimpiezaDef.Atributos.atr_aparc = props.atr_aparc;
            LimpiezaDef.Atributos.atr_acera = props.atr_acera;
            LimpiezaDef.Atributos.atr_peat = props.atr_peat;
            LimpiezaDef.Atributos.atr_hoja = props.atr_hoja;
            LimpiezaDef.Atributos.atr_infan = props.atr_infan;
            LimpiezaDef.Atributos.atr_pape = props.atr_pape;
            LimpiezaDef.Atributos.atr_pipi = props.atr_pipi;
            LimpiezaDef.Atributos.atr_sane = props.atr_sane;
            
            OliviaGlob.forma_filtros_limp();            

            // Setting DialogResult to OK before closing tells a caller using ShowDialog that the
            // edit was accepted.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        /// <summary>
        /// The cleaning filters are rebuilt from the current fields first, and only then does the
        /// base handler save the general configuration.
        /// </summary>
        protected override void button_guardar_Click(object sender, EventArgs e)
        {
            OliviaGlob.forma_filtros_limp();
            base.button_guardar_Click(sender, e);
        }
        #endregion
    }
}
