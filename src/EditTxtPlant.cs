/*
 * Edits the seven text blocks of a plan template and their fonts. EditTxtPlant shows an
 * EditTxtPlantProps instance in a tabbed property grid. It keeps the grid and the accept button
 * pinned to the window edges on resize and closes with DialogResult.OK, after which callers read
 * the edited values from props. Each text property opens MultiLineTextEditor, a drop-down
 * multi-line box. Every text and font property is a view onto one slot of the campos_plant and
 * fonts arrays.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;

namespace OliviaAddIn
{
    public partial class EditTxtPlant : Form
    {
        /// <summary>
        /// Gap from the button top to the client bottom, measured once after InitializeComponent so
        /// resizing keeps it constant.
        /// </summary>
        int top_buttons;
        /// <summary>
        /// Margins between the grid and the client bottom and right edges, held fixed by
        /// EditTxtPlant_Resize.
        /// </summary>
        int bottom_props;
        int right_props;
        public EditTxtPlantProps props;

        public EditTxtPlant()
        {

            // props is created before InitializeComponent and assigned to the grid afterwards, so
            // the grid opens on empty texts and the default fonts.
            props = new EditTxtPlantProps();

            InitializeComponent();

            //guardamos distancias
            top_buttons = ClientSize.Height - button1.Top;
            bottom_props = ClientSize.Height - propertyGrid_txtplant.Bottom;
            right_props = ClientSize.Width - propertyGrid_txtplant.Right;

            propertyGrid_txtplant.SetParent(this);
            propertyGrid_txtplant.SelectedObject = props;

        }

        private void button1_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void EditTxtPlant_Resize(object sender, EventArgs e)
        {
            // Example with the designer sizes: client height 391 and button top 356 give
            // top_buttons 35, so at height 500 the button moves to 465. The grid keeps its left
            // and top while its width and height absorb the change.
            button1.Top = ClientSize.Height - top_buttons;
            propertyGrid_txtplant.Size = new System.Drawing.Size(ClientSize.Width - right_props - propertyGrid_txtplant.Left,
                ClientSize.Height - bottom_props - propertyGrid_txtplant.Top);
        }



    }

    public class MultiLineTextEditor : System.Drawing.Design.UITypeEditor
    {
        /// <summary>
        /// Fetched on each EditValue call from the provider the grid passes in.
        /// </summary>
        private System.Windows.Forms.Design.IWindowsFormsEditorService _editorService;

        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            // DropDown style makes the grid show an arrow that opens the editor under the property
            // row.
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider,
            object value)
        {
            _editorService = (System.Windows.Forms.Design.IWindowsFormsEditorService)
                    provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
            // A fresh borderless box is built on each call. AcceptsReturn lets Enter add a line
            // instead of closing the drop-down, and a non-string value shows as empty text.
            TextBox txt = new TextBox();
            txt.Multiline = true;
            txt.ScrollBars = ScrollBars.Vertical;
            txt.Width = 250;
            txt.Height = 150;
            txt.BorderStyle = BorderStyle.None;
            txt.AcceptsReturn = true;
            txt.Text = value as string;

            // DropDownControl returns only when the drop-down closes, so the text read next is the
            // user's edit.
            _editorService.DropDownControl(txt);

            value = txt.Text;
            txt.Dispose();
            return value;
        }
    }

    /// <summary>
    /// Holds the template texts and fonts by index: 0 project title, 1 service title, 2 service
    /// type, 3 frequency, 4 shift, 5 team, 6 extra information. The properties only read and write
    /// these slots.
    /// </summary>
    public class EditTxtPlantProps
    {
        /// <summary>
        /// Sets the length of both arrays; the sizes table in the constructor needs at least this
        /// many entries.
        /// </summary>
        public const int N_CAMPOS_PLANT = 7;

  
        public string[] campos_plant = new string[N_CAMPOS_PLANT];

        //todas las fuentes de lo mismo, arial narrow, para que no se note variación en su tamaño y sin negritas
        public Font[] fonts = new Font[N_CAMPOS_PLANT];

        public EditTxtPlantProps()
        {
            // Point sizes per slot in the same index order: the service title is largest at 14 and
            // the extra information smallest at 7. Every text starts empty.
            int[] sizes = { 10, 14, 12, 8, 8, 8, 7 };
            for (int i = 0; i < N_CAMPOS_PLANT; i++)
            {
                campos_plant[i] = "";
                fonts[i] = new Font("Arial Narrow", sizes[i], FontStyle.Regular);
            }
        }
        /* propiedades mostradas en el editor */
        #region "Visible propiedades"


        #region "Categoria_Proyecto"

        [System.ComponentModel.Category("01 Proyecto")]
        [System.ComponentModel.DisplayName("Texto del Proyecto")]
        [System.ComponentModel.Description("Título del proyecto")]
        [System.ComponentModel.Editor(typeof(MultiLineTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string titulo { get { return campos_plant[0]; } set { campos_plant[0] = value; } }

        /// <summary>
        /// Font properties get the grid's standard font editor; only the text properties carry the
        /// Editor attribute.
        /// </summary>
        [System.ComponentModel.Category("01 Proyecto")]
        [System.ComponentModel.DisplayName("Fuente del Proyecto")]
        [System.ComponentModel.Description("Fuente para el Título del proyecto")]
        public System.Drawing.Font titulo_font { get { return fonts[0]; } set { fonts[0] = value; } }

        #endregion

        #region "Categoria_Titulo"
        /// <summary>
        /// Category names begin with a number so the categorized grid sorts them in template order.
        /// </summary>
        [System.ComponentModel.Category("02 Título")]
        [System.ComponentModel.DisplayName("Texto del título")]
        [System.ComponentModel.Description("Título del servicio")]
        [System.ComponentModel.Editor(typeof(MultiLineTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string titulo_serv { get { return campos_plant[1]; } set { campos_plant[1] = value; } }

        [System.ComponentModel.Category("02 Título")]
        [System.ComponentModel.DisplayName("Fuente del título")]
        [System.ComponentModel.Description("Fuente para el Título del servicio")]
        public System.Drawing.Font titulo_serv_font { get { return fonts[1]; } set { fonts[1] = value; } }
        #endregion

        #region "Categoria_Tipología"
        [System.ComponentModel.Category("03 Tipología")]
        [System.ComponentModel.DisplayName("Texto de la Tipología")]
        [System.ComponentModel.Description("Tipología del servicio: Recogida de residuos, Limpieza viaria, Mantenimiento zonas verdes, etc.")]
        [System.ComponentModel.Editor(typeof(MultiLineTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string tipo_serv { get { return campos_plant[2]; } set { campos_plant[2] = value; } }

        [System.ComponentModel.Category("03 Tipología")]
        [System.ComponentModel.DisplayName("Fuente de la Tipología")]
        [System.ComponentModel.Description("Fuente para la Tipología del servicio")]
        public System.Drawing.Font tipo_serv_font { get { return fonts[2]; } set { fonts[2] = value; } }
        #endregion



        #region "Categoria_Frecuencia"
        [System.ComponentModel.Category("04 Frecuencia")]
        [System.ComponentModel.DisplayName("Texto de la frecuencia")]
        [System.ComponentModel.Description("Frecuencia del servicio")]
        [System.ComponentModel.Editor(typeof(MultiLineTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string frec_serv { get { return campos_plant[3]; } set { campos_plant[3] = value; } }

        [System.ComponentModel.Category("04 Frecuencia")]
        [System.ComponentModel.DisplayName("Fuente de la frecuencia")]
        [System.ComponentModel.Description("Fuente para la Frecuencia del servicio")]
        public System.Drawing.Font frec_serv_font { get { return fonts[3]; } set { fonts[3] = value; } }
        #endregion

        #region "Categoria_Turno"
        [System.ComponentModel.Category("05 Turno")]
        [System.ComponentModel.DisplayName("Texto del Turno")]
        [System.ComponentModel.Description("Turno del servicio")]
        [System.ComponentModel.Editor(typeof(MultiLineTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string turno_serv { get { return campos_plant[4]; } set { campos_plant[4] = value; } }

        [System.ComponentModel.Category("05 Turno")]
        [System.ComponentModel.DisplayName("Fuente del Turno")]
        [System.ComponentModel.Description("Fuente para el Turno del servicio")]
        public System.Drawing.Font turno_serv_font { get { return fonts[4]; } set { fonts[4] = value; } }
        #endregion

        #region "Categoria_Equipo"
        [System.ComponentModel.Category("06 Equipo")]
        [System.ComponentModel.DisplayName("Texto del Equipo")]
        [System.ComponentModel.Description("Equipo del servicio: Conductor, Peón Conductor, Peón, Vehículo")]
        [System.ComponentModel.Editor(typeof(MultiLineTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string equipo_serv { get { return campos_plant[5]; } set { campos_plant[5] = value; } }

        [System.ComponentModel.Category("06 Equipo")]
        [System.ComponentModel.DisplayName("Fuente del Equipo")]
        [System.ComponentModel.Description("Fuente para el Equipo del servicio")]
        public System.Drawing.Font equipo_serv_font { get { return fonts[5]; } set { fonts[5] = value; } }
        #endregion


        #region "Categoria_Información Adicional"
        [System.ComponentModel.Category("07 Información adicional")]
        [System.ComponentModel.DisplayName("Texto para Información adicional")]
        [System.ComponentModel.Description("Otra información para el proyecto")]
        [System.ComponentModel.Editor(typeof(MultiLineTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string info_adi { get { return campos_plant[6]; } set { campos_plant[6] = value; } }


        [System.ComponentModel.Category("07 Información adicional")]
        [System.ComponentModel.DisplayName("Fuente para Información adicional")]
        [System.ComponentModel.Description("Fuente para la Información adicional")]
        public System.Drawing.Font info_adi_font { get { return fonts[6]; } set { fonts[6] = value; } }

        #endregion

        #endregion

    }
}
