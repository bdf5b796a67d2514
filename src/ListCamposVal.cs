/*
 * Guides a three-step choice: a feature class, then one of its fields, then one or several of that
 * field's values. Each step opens a picker and returns what was picked. selec_capa must run first,
 * because it stores the chosen path in clase_path, which every later step reads and refuses to
 * work without. selec_campo also opens the class and checks that its shape type equals the
 * geometry type given to the constructor. Each method signals failure with -1 or null and leaves a
 * Spanish message in err_st for the caller to show.
 */
using System;

namespace OliviaAddIn
{
    class ListCamposVal
    {
        /// <summary>
        /// Holds the most recent picker, replaced on each call that shows one; only its nelem,
        /// elem_str and elem_id are read.
        /// </summary>
        private ListForm listDlg = null;
        private string clase_path = null;

        /// <summary>
        /// Geometry type the chosen layer must have. Only selec_campo checks it, so the value
        /// selectors accept any layer path.
        /// </summary>
        private ESRI.ArcGIS.Geometry.esriGeometryType mi_tipogeom = ESRI.ArcGIS.Geometry.esriGeometryType.esriGeometryPoint;
        private string mi_title = "Seleccionar capa";
        private int mi_parwnd = 0;

        /// <summary>
        /// Last error message. It is set only on failure paths and never cleared, so it is
        /// meaningful only right after a call returns -1 or null.
        /// </summary>
        public string err_st = "";

        public ListCamposVal(string title, int parentWnd, ESRI.ArcGIS.Geometry.esriGeometryType tipogeom)
        {
            mi_tipogeom = tipogeom;
            mi_title = title;
            mi_parwnd = parentWnd;
        }

        /// <summary>
        /// Returns the chosen path or null. A null also overwrites clase_path, so later steps fail
        /// until a layer is picked again.
        /// </summary>
        public string selec_capa()
        {
            //Selección de clase de entidad para seleccionar campo del cual queremos obtener valores
            clase_path = FunGDB.selec_ftcls(mi_title, mi_parwnd, null);
            if (clase_path == null)
            {
                err_st = "No se ha seleccionado ninguna capa";
            }
            return clase_path;
        }

        /// <summary>
        /// Returns the identifier of the chosen field, with its name in campo_str. On a failed
        /// check it returns -1 with campo_str still null; when nothing was chosen it returns -1
        /// with an empty string.
        /// </summary>
        public int selec_campo(out string campo_str)
        {
            string[] lista = null;
            ESRI.ArcGIS.Geodatabase.IFeatureClass feature_cls = null;
            campo_str = null;
            int error = 0;

            try
            {
                if (clase_path == null)
                {
                    err_st = "No se ha seleccionado ninguna capa";
                    return -1;
                }

                //Abro la tabla desde la gdb
                feature_cls = FunGDB.abre_ftclass(clase_path);
                if (feature_cls == null)
                {
                    err_st = "Error al abrir capa " + clase_path;
                    return -1;
                }

                // For example, with tipogeom set to esriGeometryPoint, a polyline layer stops here
                // before any field is listed.
                if (feature_cls.ShapeType != mi_tipogeom)
                {
                    err_st = "La geometría de la capa seleccionada " + clase_path + " no es " + mi_tipogeom.ToString();
                    return -1;
                }

                //Obtengo los campos de la capa
                lista = FunGDB.dame_campos_clase(clase_path, out error);
                // Codes 1 to 4 get their own message; any other positive code still returns -1 but
                // leaves err_st as it was.
                if (error > 0)
                {
                    switch (error)
                    {
                        case 1:
                            err_st = "Error al abrir tabla de atributos de la capa " + clase_path;
                            break;

                        case 2:
                            err_st = "Error al consultar la tabla de atributos de la capa " + clase_path;
                            break;

                        case 3:
                            err_st = "Error al consultar la tabla de atributos de la capa, no hay campos " + clase_path;
                            break;

                        case 4:
                            err_st = "Error al rellenar lista de atributos de la capa " + clase_path;
                            break;
                    }
                    return -1;
                }

                // Only the first entry of the picker's result is used, so a single field id and
                // name come back.
                listDlg = new ListForm(lista, "Seleccionar campo para leer", false);
                if (listDlg.nelem > 0)
                {
                    campo_str = listDlg.elem_str[0];
                    return listDlg.elem_id[0];
                }

                err_st = "No se ha seleccionado ningún elemento";
                campo_str = "";
                return -1;
            }
            catch (Exception)
            {
                err_st = "Error al seleccionar campo en la capa " + clase_path;
                return -1;
            }
            finally
            {
                // Runs on every exit, early returns included, so feature_cls reaches libera even
                // when it is still null.
                FunGDB.libera(feature_cls);
            }
        }

        /// <summary>
        /// Works on clase_path alone, without reopening the class or checking its geometry. Returns
        /// the id and text of one chosen value, or -1.
        /// </summary>
        public int selec_valor_campo(string campo, out string valor_str)
        {
            string[] lista = null;
            valor_str = null;

            if (clase_path == null)
            {
                err_st = "No se ha seleccionado ninguna capa";
                return -1;
            }

            try
            {
                int error;
                //Consulto el campo seleccionado para escoger el valor del mismo
                lista = FunGDB.dame_valores_consulta(clase_path, campo, "", out error);
                // The error codes 1 to 4 here mean different things from those of
                // dame_campos_clase, so the messages differ from selec_campo's even for equal
                // codes.
                if (error > 0)
                {
                    switch (error)
                    {
                        case 1:
                            err_st = "Error al obtener los IDs de la capa " + clase_path;
                            break;

                        case 2:
                            err_st = "Error al abrir la tabla de atributos de la capa, no hay entidades " + clase_path;
                            break;

                        case 3:
                            err_st = "Error al abrir la tabla de atributos de la capa " + clase_path;
                            break;

                        case 4:
                            err_st = "Errores en la consulta de la tabla de atributos de la capa " + clase_path;
                            break;
                    }
                    return -1;
                }

                //Abro una nueva ventana con el resultado de obtener los valores
                listDlg = new ListForm(lista, "Seleccionar valor del campo para leer", false);
                if (listDlg.nelem > 0)
                {
                    valor_str = listDlg.elem_str[0];
                    return listDlg.elem_id[0];
                }

                valor_str = "";
                err_st = "No se ha seleccionado ningún elemento";
                return -1;
            }
            catch (Exception)
            {
                err_st = "Error al seleccionar valor del campo en la capa " + clase_path;
                return -1;
            }
        }

        /// <summary>
        /// Lets several values be picked at once and returns how many, with parallel arrays of
        /// their ids and texts. On any failure both arrays stay null.
        /// </summary>
        public int selec_valores_campo(string campo, out int[] valor_ids, out string[] valor_str)
        {
            string[] lista = null;
            valor_str = null;
            valor_ids = null;

            if (clase_path == null)
            {
                err_st = "No se ha seleccionado ninguna capa";
                return -1;
            }

            try
            {
                int error;
                //Consulto el campo seleccionado para escoger el valor del mismo
                lista = FunGDB.dame_valunic_consulta(clase_path, campo, "", out error);
                // Failure is read from a null list rather than from error > 0, so a list returned
                // together with a nonzero code still goes on to the picker.
                if (lista == null)
                {
                    switch (error)
                    {
                        case 1:
                            err_st = "Error al obtener los IDs de la capa " + clase_path;
                            break;

                        case 2:
                            err_st = "Error al abrir la tabla de atributos de la capa " + clase_path;
                            break;

                        case 3:
                            err_st = "Errores en la consulta de valores únicos de la capa " + clase_path;
                            break;

                        case 4:
                            err_st = "Errores en la consulta de la tabla de atributos de la capa " + clase_path;
                            break;
                    }
                    return -1;
                }

                //Abro una nueva ventana con el resultado de obtener los valores
                listDlg = new ListForm(lista, "Seleccionar valor del campo para leer", true);
                if (listDlg.nelem > 0)
                {
                    valor_str = listDlg.elem_str;
                    valor_ids = listDlg.elem_id;
                    return listDlg.nelem;
                }

                valor_str = null;
                valor_ids = null;
                err_st = "No se ha seleccionado ningún elemento";
                return -1;
            }
            catch (Exception)
            {
                err_st = "Error al seleccionar valor del campo en la capa " + clase_path;
                return -1;
            }
        }
    }
}
