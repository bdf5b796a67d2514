/*
 * Builds a printed map layout in ArcMap for each study layer the user picks from a file
 * geodatabase. maqueta drives the sequence for each layer. It clears the named data frames, finds
 * the municipality under the layer and copies it into the study geodatabase, loads the template
 * page layout and colours the sectors. It then asks for two header images, fills the title-block
 * texts, scale and date, adds a location map and saves the document. The title-block helpers each
 * build one graphic element at fixed page coordinates and pass it to pon_grafico, which adds it to
 * the document's page layout. Failures are reported through err_str or a message box, and the
 * driver stops at the first failing layer.
 */
using System;
using System.Drawing;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.DataSourcesGDB;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;
using System.Reflection;
using ESRI.ArcGIS.Catalog;
using System.IO;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.esriSystem;
using System.Windows.Forms;
using ESRI.ArcGIS.Display;
using stdole;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.CatalogUI;
using ESRI.ArcGIS.Output;
using ESRI.ArcGIS.ADF.COMSupport;
using System.Drawing.Imaging;
using ESRI.ArcGIS.Geoprocessing;
using System.Runtime.InteropServices.ComTypes;
using Font = System.Drawing.Font;

namespace OliviaAddIn
{
    /// <summary>
    /// The fixed page coordinates below are in layout page units for the 42 by 29.7 page that
    /// pon_plantilla sets; the title-block elements sit along the right side, from about x 33.9 to
    /// 41.3.
    /// </summary>
    public class Maqueta
    {
        /// <summary>
        /// Receives a Spanish message when a method returns false or null for a user or data
        /// reason. The shown code never resets it to empty, so it keeps the last message until the
        /// next one overwrites it.
        /// </summary>
        public string err_str = "";
        /// <summary>
        /// selec_plantilla compares the chosen file name, without its folder, to this exact string.
        /// </summary>
        public string nomb_plantilla = "Plantilla.mxd";

          
        /// <summary>
        /// Función para obtener el municipio en el que se va realizar el estudio
        /// </summary>
        /// <param name="dir_shp"></param>
        /// <param name="capa"></param>
        /// <param name="muni"></param>
        /// <returns></returns>
        public IDatasetName municipio( string dir_shp, string capa, out string muni)
        {
            IWorkspace workspace = null;
            IQueryFilter queryFilter = null;

            int index;
            int cont;

            IDataset featDataset, featDataset2;
            IName name;
            IWorkspaceName wkName;
            IWorkspaceFactory wksFactor;
            IFeatureWorkspace feat_WorkSp, featOut_Wks;
            IFeatureClass featClass;
            IFeatureClassName featClassNameOrigen=null, featClassNameDest;

            IDatasetName datasetName, PSourceDatasetName, PTargetDatasetName, intNameDataSet;

            IFeatureDatasetName shp_data_name;
            ISpatialFilter spatFeat;
            ITable qrTable;

            IFeature feat, feat_muni;
            IFeatureCursor featCursor;
            ITopologicalOperator selectGeometry;
            IGeometry pGeometry;

            IFeatureDataConverter batchObjectConvFD = null;
            IEnumInvalidObject pEnumInvalidObject = null;

                // Finds the municipality under the study layer and makes sure a copy of it exists
                // as a feature class named after it. The copy lives inside the feature dataset
                // OliviaGlob.gdb.municipio of the study geodatabase dir_shp. The municipality
                // source is read from the geodatabase at OliviaGlob.Paths.PathGdbNw. The method
                // returns the target name whether it was copied now or already existed, or null
                // with err_str set when no municipality intersects.
                IWorkspaceFactory pGDBWorkspaceFactory = new FileGDBWorkspaceFactoryClass();
                featOut_Wks = (IFeatureWorkspace)(pGDBWorkspaceFactory.OpenFromFile(OliviaGlob.Paths.PathGdbNw, 0));
                featClassNameOrigen = new FeatureClassName();
                // This name object, not the opened class, is what ConvertFeatureClass takes as its
                // source further down.
                datasetName = (IDatasetName)featClassNameOrigen;
                datasetName.Name = OliviaGlob.Capas.ftclass_muni;
                datasetName.WorkspaceName = FunGDB.abre_wsn(OliviaGlob.Paths.PathGdbNw);
                

                IFeatureClass feat_in = featOut_Wks.OpenFeatureClass(datasetName.Name);


                wksFactor = new FileGDBWorkspaceFactoryClass();
                workspace = (IWorkspace)wksFactor.OpenFromFile(dir_shp, 0);
                feat_WorkSp = (IFeatureWorkspace)workspace;
                featDataset = (IDataset)workspace;
                name = featDataset.FullName;
                // wkName is the study geodatabase's workspace name, and both the target feature
                // dataset and the target feature class are placed under it.
                wkName = (IWorkspaceName)name;

                featClass = feat_WorkSp.OpenFeatureClass(capa);

                qrTable = feat_WorkSp.OpenTable(capa);

                // Only the feature with object ID 1 serves as the probe geometry, so the
                // municipality is chosen from wherever that one feature lies.
                feat = featClass.GetFeature(1);
                selectGeometry = (ITopologicalOperator)feat.Shape;
                pGeometry = feat.Shape;

                // The same filter is used three times: to find the municipality name, to count
                // matches and to choose which municipality features the converter copies.
                spatFeat = new SpatialFilterClass();
                spatFeat.Geometry = pGeometry;
                spatFeat.GeometryField = feat_in.ShapeFieldName;
                spatFeat.SpatialRel = esriSpatialRelEnum.esriSpatialRelIntersects;

                queryFilter = spatFeat;

                featCursor = feat_in.Search(queryFilter, false);
                // Only the first intersecting municipality gives the name. If the probe touches
                // several, the copy below still takes every intersecting one under that single
                // name.
                feat_muni = featCursor.NextFeature();

                qrTable = featOut_Wks.OpenTable(datasetName.Name);
                FunGDB.libera(featOut_Wks);
                index = qrTable.FindField("NAME");
                // The "NAME" field index is read from the municipality table, not from the study
                // layer, because feat_muni comes from the municipality feature class. With no
                // municipality under the feature muni is null, and the count below finds none.
                muni = (string)feat_muni?.get_Value(index);
                FunGDB.libera(featCursor);

            // The target is a feature class named muni inside the feature dataset
            // OliviaGlob.gdb.municipio of the study geodatabase.
            shp_data_name = new FeatureDatasetNameClass();
            intNameDataSet = (IDatasetName)shp_data_name;
            intNameDataSet.WorkspaceName = wkName;
            intNameDataSet.Name = OliviaGlob.gdb.municipio;

            featClassNameDest = new FeatureClassName();
            PTargetDatasetName = (IDatasetName)featClassNameDest;
            PTargetDatasetName.Name = muni;
            PTargetDatasetName.WorkspaceName = wkName;

            var en = workspace.get_Datasets(esriDatasetType.esriDTFeatureDataset);
            FunGDB.libera(workspace);

            //Miramos si la feature dataset municipio ya está para salir
            featDataset = en.Next();
            while (featDataset != null)
            {
                // Only the first feature dataset with the expected name is inspected. The break
                // leaves the outer loop once its subsets are scanned without a match, and the copy
                // then goes ahead.
                if (featDataset.Name == OliviaGlob.gdb.municipio)
                {
                    var ee = featDataset.Subsets;
                    featDataset2 = ee.Next();
                    while (featDataset2 != null)
                    {
                        if (featDataset2.Name == muni)
                        {
                            // Returning here skips the copy, so a later run for the same
                            // municipality reuses the feature class made earlier.
                            return PTargetDatasetName;
                        }
                        featDataset2 = ee.Next();
                    }
                    break;
                }

                featDataset = en.Next();
            }

            // RowCount applies the spatial filter to the municipality table; zero means the probe
            // feature lies outside every municipality.
            cont = qrTable.RowCount(queryFilter);
            if (cont > 0)
            {
                PSourceDatasetName = (IDatasetName)featClassNameOrigen;
                try
                    {                  

                    batchObjectConvFD = new FeatureDataConverterClass();

                    // The arguments are source name, filter, target feature dataset, target class
                    // name, no output geometry definition, no field list, the default
                    // configuration keyword, a flush every 1000 features and no parent window.
                    pEnumInvalidObject = batchObjectConvFD.ConvertFeatureClass(featClassNameOrigen, spatFeat, shp_data_name, featClassNameDest, null, null, "", 1000, 0);

                } catch (Exception e)
                {
                    // The exception is rethrown after the message, so the caller's catch block
                    // runs as well.
                    MessageBox.Show(e.Message);
                    throw;
                }
            }
            else
            {
                err_str = "No se encuentra el municipio sobre el que se está realizando el estudio";
                return null;
            }
            

            return PTargetDatasetName;
        }

        /// <summary>
        /// Función para poner la plantilla para la maqueta
        /// </summary>
        /// <returns></returns>
        public IPageLayout pon_plantilla( out string name_plant)
        {
            // Loads the page layout stored in the map file at OliviaGlob.Paths.PathCartela and
            // makes it the current ArcMap document's layout. When that path is null it returns
            // null, leaves name_plant empty and does not touch err_str. Otherwise name_plant
            // receives the full path that was read.
            name_plant = "";
            
            IMxDocument pMxdoc;
            IMap pMap;
            String str_cartela;
            IGxFile gxMapFile = new GxMapClass();

            /*
             * Mi ruta tiene que estar de forma fija a tratar
             */
            
            str_cartela = OliviaGlob.Paths.PathCartela;
            
            if (str_cartela == null)
                return null;

            // Setting Path binds the GxMap to the file, and the cast below then exposes the layout
            // stored in that file.
            gxMapFile.Path = str_cartela;
            name_plant = gxMapFile.Path;

            IGxMapPageLayout folderPageLayout = (IGxMapPageLayout)gxMapFile;
            IPageLayout pPageLayout = folderPageLayout.PageLayout;

            // The custom size of 42 by 29.7 is the frame that the hard-coded coordinates in
            // pon_imag, pon_txt_prop, pon_fecha and pon_escala_txt are laid out for.
            pPageLayout.Page.Orientation = 2;
            pPageLayout.Page.PutCustomSize(42.000, 29.700);
            pMxdoc = (IMxDocument)ArcMap.Application.Document;
            pMap = pMxdoc.FocusMap;
            // Assigning the layout to the document means that later elements added through
            // ArcMap.Document.PageLayout land on this template.
            pMxdoc.PageLayout = pPageLayout;

            return pPageLayout;
        }
        

        /// <summary>
        /// Función que rellena algun campo de la maqueta con una imagen
        /// </summary>
        /// <returns></returns>
        public string pon_imag(string title, int modo, int tipo)
        {
            // Lets the user pick an image, fits it into one of four fixed boxes chosen by tipo and
            // modo, and returns the chosen path, or null if the dialog is cancelled. With modo 1
            // the picture is also sent behind the other elements. maqueta calls it with tipo 1,
            // first with modo 0 and then with modo 1.
            string path_foto = null;
            double cnt;
            double newW, newH;
            IElement pElement;
            IEnvelope pEnvelope;
            IActiveView activeView;
            IPoint point;

            IMxDocument pMxdoc = (IMxDocument)ArcMap.Application.Document;

            IPictureElement pPictureElement;
           

            OpenFileDialog OpenPictFileDlg = new OpenFileDialog();

                OpenPictFileDlg.Filter = "Imágenes(*.jpg)|*.jpg|Imágenes(*.bmp)|*.bmp|Imágenes(*.tiff)|*.tiff|Imágenes(*.png)|*.png";
            OpenPictFileDlg.Title = title;
            if (OpenPictFileDlg.ShowDialog() == DialogResult.OK)
            {
                path_foto = OpenPictFileDlg.FileName;

                // Each image format has its own picture element; JPEG is the default.
                switch (Path.GetExtension(path_foto).ToLower())
                {
                    case ".bmp": pPictureElement = new BmpPictureElement(); break;
                    case ".tiff": pPictureElement = new TifPictureElement(); break;
                    case ".png": pPictureElement = new PngPictureElement(); break;
                    default: pPictureElement = new JpgPictureElement(); break;
                }

                pPictureElement.ImportPictureFromFile(path_foto);

                // The ratio is used as width divided by height, since a width is derived below as
                // height times cnt.
                cnt = pPictureElement.PictureAspectRatio;
                pEnvelope = new EnvelopeClass();

                // Each branch fits the picture inside its box while keeping its ratio. For
                // example, this first box is 2.4 wide and 1.4 high. A ratio of 0.5 gives 0.7 by
                // 1.4, and a ratio of 2 gives 2.4 by 1.2. A ratio of 1.5 first gives a height of
                // 1.6, which is over 1.4, so the result becomes 2.1 by 1.4.
                if (tipo == 0)
                {
                    if (modo == 0)
                    {
                        point = new PointClass();
                        point.X = 9.5;
                        point.Y = 7.4;

                        pEnvelope.PutCoords(8.3, 6.7, 10.7, 8.1);
                        
                        newW = pEnvelope.Width;
                        newH = pEnvelope.Height;

                        // A ratio below 1 means taller than wide, so the box height is kept first,
                        // and the inner test shrinks both sides only if the width would overflow.
                        if (cnt < 1)
                        {
                            pEnvelope.Width = pEnvelope.Height * cnt;
                            if (pEnvelope.Width > newW)
                            {
                                pEnvelope.Width = newW;
                                pEnvelope.Height = pEnvelope.Width / cnt;
                            }
                        }
                        else
                        {
                            pEnvelope.Height = pEnvelope.Width / cnt;
                            if (pEnvelope.Height > newH)
                            {
                                pEnvelope.Height = newH;
                                pEnvelope.Width = (pEnvelope.Height) * cnt;
                            }
                        }

                        // The resized envelope is moved so its centre is at point, which here is
                        // the centre of the original box (9.5, 7.4).
                        pEnvelope.CenterAt(point);
                    }
                    else 
                    {
                        point = new PointClass();
                        point.X = 9.6;
                        point.Y = 6.2;

                        pEnvelope.PutCoords(9d, 5.6, 10.3, 6.8);

                        newW = pEnvelope.Width;
                        newH = pEnvelope.Height;

                        if (cnt < 1)
                        {
                            pEnvelope.Width = pEnvelope.Height * cnt;
                            if (pEnvelope.Width > newW)
                            {
                                pEnvelope.Width = newW;
                                pEnvelope.Height = pEnvelope.Width / cnt;
                            }
                        }
                        else
                        {
                            pEnvelope.Height = pEnvelope.Width / cnt;
                            if (pEnvelope.Height > newH)
                            {
                                pEnvelope.Height = newH;
                                pEnvelope.Width = (pEnvelope.Height) * cnt;
                            }
                        }

                        pEnvelope.CenterAt(point);
                    }
                }
                else if (tipo == 1) //Fotos del estudio actual
                {
                    if (modo == 0)
                    {
                        point = new PointClass();
                        point.X = 37.9;
                        point.Y = 26.9;

                        pEnvelope.PutCoords(36.2, 24.7, 39.5, 28.6);
                        
                        newW = pEnvelope.Width;
                        newH = pEnvelope.Height;

                        // This box is 3.3 wide and 3.9 high, so the width test can trigger. A
                        // ratio of 0.9 gives a width of 3.51, over 3.3, so the result becomes 3.3
                        // by about 3.67.
                        if (cnt < 1)
                        {
                            pEnvelope.Width = pEnvelope.Height * cnt;
                            if (pEnvelope.Width > newW)
                            {
                                pEnvelope.Width = newW;
                                pEnvelope.Height = pEnvelope.Width / cnt;
                            }
                        }
                        else
                        {
                            pEnvelope.Height = pEnvelope.Width / cnt;
                            if (pEnvelope.Height > newH)
                            {
                                pEnvelope.Height = newH;
                                pEnvelope.Width = (pEnvelope.Height) * cnt;
                            }
                        }

                        pEnvelope.CenterAt(point);
                    }
                    else 
                    {
                        point = new PointClass();
                        point.X = 37.6;
                        point.Y = 22.8;

                        // This box is 6.6 wide and 2.7 high. A ratio of 3 gives 6.6 by 2.2. A
                        // ratio of 2 first gives a height of 3.3, over 2.7, so the result becomes
                        // 5.4 by 2.7.
                        pEnvelope.PutCoords(34.3, 21.4, 40.9, 24.1);

                        newW = pEnvelope.Width;
                        newH = pEnvelope.Height;

                        if (cnt < 1)
                        {
                            pEnvelope.Width = pEnvelope.Height * cnt;
                            if (pEnvelope.Width > newW)
                            {
                                pEnvelope.Width = newW;
                                pEnvelope.Height = pEnvelope.Width / cnt;
                            }
                        }
                        else
                        {
                            pEnvelope.Height = pEnvelope.Width / cnt;
                            if (pEnvelope.Height > newH)
                            {
                                pEnvelope.Height = newH;
                                pEnvelope.Width = (pEnvelope.Height) * cnt;
                            }
                        }

                        pEnvelope.CenterAt(point);
                    }
                }


                // This keeps the fitted proportions if the element is later resized by hand in
                // ArcMap.
                pPictureElement.MaintainAspectRatio = true;

                pElement = (IElement)pPictureElement;
                pElement.Geometry = pEnvelope;

                IGraphicsContainer pGraphicsContainer = (IGraphicsContainer)pMxdoc.PageLayout;
                pGraphicsContainer.AddElement(pElement, 0);

                // SendToBack takes an enumeration of elements, so the picture is made the only
                // selected element, that selection is passed in, and the picture is then
                // unselected so no handles remain.
                if (modo == 1)
                {
                    IGraphicsContainerSelect pSelection = (IGraphicsContainerSelect)pGraphicsContainer;
                    pSelection.UnselectAllElements();

                    pSelection.SelectElement(pElement);
                    pGraphicsContainer.SendToBack(pSelection.SelectedElements);

                    pSelection.UnselectElement(pElement);
                }
                activeView = (IActiveView)pGraphicsContainer;
                // Only the graphics phase inside the picture's envelope is redrawn.
                activeView.PartialRefresh(esriViewDrawPhase.esriViewGraphics, pElement, pEnvelope);
                
                return path_foto;
            }

            return path_foto;
        }


        /// <summary>
        /// Función que rellena los datos de la plantilla
        /// </summary>
        /// <param name="pPageLayout"></param>
        /// <param name="shp_data_name_lin"></param>
        /// <param name="name_plantilla"></param>
        /// <param name="i"></param>
        /// <returns></returns>
        public bool rellena_plantilla(IPageLayout pPageLayout, IDatasetName shp_data_name_lin, string name_plantilla, int i)
        {
            // Fills the title block only when ArcMap's active view is a page layout; otherwise it
            // returns false without setting err_str. The steps run in order: scale text, text
            // editor dialog, seven text fields, date, then a full refresh. It returns false with
            // err_str set if the editor closes without OK, and false after a message box on any
            // exception.
            IWorkspaceFactory workspaceFactory = new FileGDBWorkspaceFactoryClass();
            IActiveView vista_activa;
            vista_activa = ArcMap.Document.ActiveView;

            IActiveView activeView;

            IRgbColor color;
            color = new RgbColorClass();

            EditTxtPlant txt_plant;

            if (vista_activa is IPageLayout)
            {
                color.Red = 0;
                color.Green = 0;
                color.Blue = 0;
                


                try
                {                    
                    // The scale text is added before the editor opens, so it stays on the layout
                    // even if the user cancels the editor.
                    pon_escala_txt(pPageLayout, vista_activa);

                    txt_plant = new EditTxtPlant();
                    txt_plant.ShowDialog();
                    if (txt_plant.DialogResult != DialogResult.OK)
                    {
                        err_str = "Se ha forzado la salida del editor";
                        return false;
                    }

                    // Each index from 0 to 6 picks both a text and font pair from the editor and
                    // the matching fixed box in pon_txt_prop, so campos_plant and fonts need at
                    // least seven entries.
                    for (int index=0; index < 7; index++)
                        pon_txt_prop(shp_data_name_lin.Name, vista_activa, index, txt_plant.props.campos_plant[index], txt_plant.props.fonts[index]);

                    pon_fecha(color, vista_activa);

                    
                    IMxDocument pMxdoc = (IMxDocument)ArcMap.Application.Document;

                    activeView = (IActiveView)pMxdoc.PageLayout;
                    // PartialRefresh of the graphics phase followed by Refresh redraws the whole
                    // layout with the new elements.
                    activeView.PartialRefresh(esriViewDrawPhase.esriViewGraphics, null, null);
                    activeView.Refresh();
                    
                    return true;
                }
                catch (Exception ex)
                { MessageBox.Show(ex.Message); }
            }

            return false;
        }


        /// <summary>
        /// Función que pone la fecha en la cartela
        /// </summary>
        /// <param name="color"></param>
        /// <param name="vista_activa"></param>
        private void pon_fecha(IRgbColor color, IActiveView vista_activa)
        {
            // Adds a centred, frameless paragraph text in the box from (34, 0.6) to (37, 1.3). The
            // caller's color object is set to black in place.
            color.Red = 0;
            color.Green = 0;
            color.Blue = 0;            

            ITextElement txtElement = new ParagraphTextElementClass();
            IFrameProperties frameProperties = (IFrameProperties)txtElement;
            IElement pElement = (IElement)txtElement;

            // With no background and no border the paragraph frame is invisible, and only the text
            // shows.
            frameProperties.Background = null;
            frameProperties.Border = null;

            ESRI.ArcGIS.Display.ISimpleTextSymbol textSymbol = new TextSymbolClass();
            Font font = new System.Drawing.Font("Arial Narrow", 8, FontStyle.Regular);
            textSymbol.Font = (IFontDisp)OLE.GetIFontDispFromFont(font);
            textSymbol.Color = color;
            textSymbol.HorizontalAlignment = esriTextHorizontalAlignment.esriTHACenter;
            textSymbol.VerticalAlignment = esriTextVerticalAlignment.esriTVACenter;

            txtElement.Symbol = textSymbol;

            /*
             * Meto en el TXT la fecha del SO
             */
            txtElement.Text = DateTime.Today.ToString("MMMM/yyyy").ToUpper();

            IEnvelope pEnvelope;
            pEnvelope = new EnvelopeClass();
            pEnvelope.PutCoords(34, 0.6, 37, 1.3);
            pElement.Geometry = pEnvelope;

            
            pon_grafico(pElement, vista_activa);


        }

        /// <summary>
        /// Función que pone el mapa de localización del estudio general en la cartela
        /// </summary>
        /// <param name="map"></param>
        /// <param name="feat_wrk"></param>
        /// <param name="ambitos"></param>
        /// <param name="municipio"></param>
        /// <param name="path_gdb"></param>
        /// <param name="ftclass_nom"></param>
        public void mapa_localizacion(IMap map, IFeatureWorkspace feat_wrk, string ambitos, string municipio, string path_gdb, string ftclass_nom)
        {
            
            try
            {
                // Adds a layer for the feature class ambitos of feat_wrk to map, shown under the
                // name municipio. It then lets OliviaGlob.gdb.pinta_sectores draw ftclass_nom of
                // path_gdb with mode 3 and refreshes. Errors are shown but not rethrown, so
                // maqueta carries on and still saves the document. maqueta passes the class name
                // returned by municipio as ambitos.
                IMxDocument pMxdoc = (IMxDocument)ArcMap.Application.Document;

                //Busco al feature class ambitos
                IFeatureClass pFeatureClas = feat_wrk.OpenFeatureClass(ambitos);

                //Pongo en el layer su nombre y el FC que quiero pintar
                IFeatureLayer pFeatLlay = new FeatureLayerClass();
                pFeatLlay.FeatureClass = pFeatureClas;
                pFeatLlay.Name = municipio;

                //Añado el layer al mapa
                map.AddLayer(pFeatLlay);

                //Pinto los sectores
                OliviaGlob.gdb.pinta_sectores(path_gdb, ftclass_nom, 3);

                //Refresco la cartela
                pMxdoc.UpdateContents();
                pMxdoc.ActiveView.Refresh();


            }
            catch (Exception ex)
            { System.Windows.Forms.MessageBox.Show(ex.Message); }
        }


        /// <summary>
        /// Exports the active view to a PDF file in OliviaGlob.Paths.DirData and returns silently
        /// when there is no active view. DirData is joined to the name with no separator, so it
        /// must end with one for the file to land inside that folder.
        /// </summary>
        public void print_map(string nombre)
        {
            string path_out = OliviaGlob.Paths.DirData + nombre + ".pdf";


            IActiveView activeView;
            activeView = ArcMap.Document.ActiveView;

            try
            {
                if (activeView == null || !(path_out.EndsWith(".pdf")))
                {
                    return;
                }

                tagRECT rect;
                int exportHDC;
                IExport export= new ExportPDFClass();

                export.ExportFileName = path_out;
                export.Resolution = 96;  //Baja calidad
                // ExportFrame is the view's device rectangle, and copying it into PixelBounds
                // gives the PDF page the same pixel extent.
                rect = activeView.ExportFrame;
                IEnvelope envelope = new EnvelopeClass();
                envelope.PutCoords(rect.left, rect.top, rect.right, rect.bottom);
                export.PixelBounds = envelope;
                // StartExporting returns the device context that Output draws into.
                // FinishExporting writes the file and Cleanup then frees the exporter, in that
                // order.
                exportHDC = export.StartExporting();

                activeView.Output(exportHDC, (int)export.Resolution, ref rect, null, null);

                export.FinishExporting();
                export.Cleanup();

            }
            catch (Exception ex)
            { System.Windows.Forms.MessageBox.Show(ex.Message); }
        }

        /// <summary>
        /// Writes document properties, asks where to save and saves the current document there. The
        /// properties are changed even if the user cancels. Each call appends one more "Guardado
        /// en" line with the time to Comments. Exceptions are shown and rethrown, so maqueta's
        /// catch block also runs.
        /// </summary>
        public void guarda_mxd(string title)
        {
            try
            {
                IMxDocument pMxdoc;
                pMxdoc = (IMxDocument)ArcMap.Application.Document;

                var pDocumentInfo = pMxdoc as IDocumentInfo2;

                pDocumentInfo.Author = "TALRONOR";
                pDocumentInfo.Comments =
                  pDocumentInfo.Comments +
                  "Guardado en " +
                  DateTime.Now.ToLongTimeString() + "\r\n";
                pDocumentInfo.Subject = "Maquetado";
                // With relative paths on, data sources are stored relative to the saved file's
                // location.
                pDocumentInfo.RelativePaths = true;
                pDocumentInfo.DocumentTitle = title;

                SaveFileDialog saveDialog = new SaveFileDialog();

                saveDialog.Title = "Guardar Documento de Mapa Como";
                saveDialog.Filter = "Documentos de Mapa (*.mxd)|*.mxd";
                saveDialog.FileName = title;
                // A cancelled dialog leaves FileName as the proposed title, so it saves nothing.
                if (saveDialog.ShowDialog() != DialogResult.OK) return;
                string mxdPath = saveDialog.FileName;
                if (mxdPath == "") return;

                // After the save, the document title is replaced with the full saved path.
                ArcMap.Application.SaveAsDocument(mxdPath, false);
                pDocumentInfo.DocumentTitle = mxdPath;
            }
            catch (Exception ex) { System.Windows.Forms.MessageBox.Show(ex.Message); throw; };

        }

        /// <summary>
        /// Loads a toolbox from a fixed path and runs its tool DDP with an empty parameter array.
        /// The geoprocessor messages are written to the console both on success and on failure, and
        /// a failure is rethrown after its messages are printed.
        /// </summary>
        public void print_map_py()
        {
            IGeoProcessor2 gp = new GeoProcessorClass();
            gp.AddToolbox(@"C:\olivia\Maqueta.tbx");
            IVariantArray parameters = new VarArrayClass();
            object other = null;

            try
            {
                gp.Execute("DDP", parameters, null);
                System.Console.WriteLine(gp.GetMessages(ref other));
            }
            catch (Exception ex) { 
                System.Console.WriteLine(ex.Message);
                string sout = gp.GetMessages(ref other);
                System.Console.WriteLine(sout);
                throw;
            }
        }

        /// <summary>
        /// Función para seleccionar la plantilla mxd
        /// </summary>
        /// <returns></returns>
        public string selec_plantilla()
        {
            // SafeFileName has no folder, and the comparison with nomb_plantilla is exact and
            // case-sensitive. A file named plantilla.mxd is therefore refused with err_str set,
            // and only a match returns the full path.
            OpenFileDialog OpenTemplaFileDlg = new OpenFileDialog();
            OpenTemplaFileDlg.InitialDirectory = OliviaGlob.Paths.DirData;
            OpenTemplaFileDlg.Filter = "Plantillas(*.mxd)|*.mxd";
            OpenTemplaFileDlg.Title = "Selecciona la plantilla para la maquetación";
            if (OpenTemplaFileDlg.ShowDialog() == DialogResult.OK)
            {                
                if (OpenTemplaFileDlg.SafeFileName == nomb_plantilla)
                {
                    return OpenTemplaFileDlg.FileName;
                }
                else
                {
                    err_str = "No se ha seleccionado una plantilla válida";
                    return null;
                }
            }
            else
            {
                err_str = "No se ha seleccionado ninguna plantilla";
                return null;
            }
        }

        /// <summary>
        /// Función para poner la escala de la maqueta
        /// </summary>
        /// <param name="pPageLayout"></param>
        /// <param name="vista_activa"></param>
        public void pon_escala_txt(IPageLayout pPageLayout, IActiveView vista_activa)
        {
            int escala;
            IElement pElement;
            IPoint ep;
            ITextSymbol fontSymbol=null;
            IEnvelope envelope;

            // Rounds the focus map's scale up to a clean step, then adds a scale text tied to that
            // map's frame on pPageLayout. The text is formatted with a thousands separator and
            // centred at (36.1, 1.8), and pon_grafico adds it.
            IMap pMap = ((IMxDocument)ArcMap.Application.Document).FocusMap;
            IMapDocument pMxdoc = (IMapDocument)(ArcMap.Application.Document);

            IGraphicsContainer pGraphicsContainer = (IGraphicsContainer)pPageLayout;

            // The surround is created on the frame that holds the focus map, so the text follows
            // that map's scale.
            IFrameElement pFrameElement = pGraphicsContainer.FindFrame(pMap);
            IMapFrame pMapFrame = (IMapFrame)pFrameElement;

            UID uid = new UIDClass();
            uid.Value = "esriCarto.ScaleText";
            IMapSurroundFrame pMapSurroundFrame = pMapFrame.CreateSurroundFrame(uid, null);

            IMapSurround pMapSurround = pMapSurroundFrame.MapSurround;

            // Values move up to the next step even when already on one. 734 becomes 800, and 700
            // also becomes 800. 4321 becomes 4500, 23456 becomes 25000 and 123456 becomes 150000.
            // Scales of 1,000,000 or more are left unchanged.
            if (pMap.MapScale < 1000)
            {
                escala = ((int)(pMap.MapScale + 100) / 100) * 100;
                pMap.MapScale = escala;
            }
            else if (pMap.MapScale < 10000)
            {
                escala = ((int)(pMap.MapScale + 500) / 500) * 500;
                pMap.MapScale = escala;
            }
            else if (pMap.MapScale < 100000)
            {
                escala = ((int)(pMap.MapScale + 5000) / 5000) * 5000;
                pMap.MapScale = escala;
            }
            else if (pMap.MapScale < 1000000)
            {
                escala = ((int)(pMap.MapScale + 50000) / 50000) * 50000;
                pMap.MapScale = escala;
            }

            IScaleText2 pScaleText = (IScaleText2)pMapSurround;
            pScaleText.Name = "Scale Text";

            INumericFormat numericFormat = new NumericFormatClass();
            numericFormat.UseSeparator = true;
            // A rounding value of 0 shows whole numbers, so 25000 is printed with a grouping
            // separator and no decimals.
            numericFormat.RoundingValue = 0;

            pScaleText.Style = esriScaleTextStyleEnum.esriScaleTextAbsolute;
            pScaleText.NumberFormat = (INumberFormat)numericFormat;
            pScaleText.Separator = "/";

            fontSymbol = pScaleText.Symbol;
            Font font = new System.Drawing.Font("Arial Narrow", 10, FontStyle.Regular);
            fontSymbol.Font = (IFontDisp)OLE.GetIFontDispFromFont(font);
            fontSymbol.HorizontalAlignment = esriTextHorizontalAlignment.esriTHACenter;
            fontSymbol.VerticalAlignment = esriTextVerticalAlignment.esriTVACenter;
            pScaleText.Symbol = fontSymbol;
            
            // Refresh makes the surround re-read the map scale that was just rounded.
            pScaleText.Refresh();
            
            pElement = (IElement)pMapSurroundFrame;
            envelope = new EnvelopeClass();
            ep = new PointClass();

                ep.PutCoords(36.1, 1.8);

            // This envelope's centre is already (36.1, 1.8), so CenterAt leaves it where it is.
            envelope.PutCoords(35.2, 1.6, 37, 2);
            envelope.CenterAt(ep);
            pElement.Geometry = envelope;
            
            pon_grafico(pElement, vista_activa);
        }


        /// <summary>
        /// Función que pone el texto en la plantilla
        /// </summary>
        /// <param name="capa"></param>
        /// <param name="vista_activa"></param>
        /// <param name="modo"></param>
        /// <param name="texto"></param>
        public void pon_txt_prop(string capa, IActiveView vista_activa, int modo, string texto, Font fuente)
        {
            // Adds one title-block text, prefixed with "- ", in the font from the editor. modo
            // picks both the alignment and one of seven fixed boxes.
            ITextElement txtElement = new ParagraphTextElementClass();
            IFrameProperties frameProperties = (IFrameProperties)txtElement;
            IElement pElement = (IElement)txtElement;

            frameProperties.Background = null;
            frameProperties.Border = null;


            ISimpleTextSymbol textSymbol = new TextSymbolClass();
            textSymbol.Font = (IFontDisp)OLE.GetIFontDispFromFont(fuente);

            // Indices 0 to 2 are centred and 3 and above are left-aligned.
            if (modo < 3)
                textSymbol.HorizontalAlignment = esriTextHorizontalAlignment.esriTHACenter;
            else if (modo > 2)
                textSymbol.HorizontalAlignment = esriTextHorizontalAlignment.esriTHALeft;
            
            textSymbol.VerticalAlignment = esriTextVerticalAlignment.esriTVACenter;

            txtElement.Symbol = textSymbol;

          
            

            string txt = "- " + texto;
            txtElement.Text = txt;

            IEnvelope pEnvelope;
            pEnvelope = new EnvelopeClass();
            
            // Indices 0 to 2 are three stacked full-width rows from x 33.9 to 41.3. Indices 3 to 6
            // are four short boxes in two columns, starting at x 35.08 and 37.52, and two rows,
            // 14.2 to 14.95 and 13.36 to 14.11.
            if (modo == 0)
                pEnvelope.PutCoords(33.9, 19.4, 41.3, 21.1);
            else if (modo == 1)
                pEnvelope.PutCoords(33.9, 18.2, 41.3, 19.3);
            else if (modo == 2)
                pEnvelope.PutCoords(33.9, 16.4, 41.3, 18.3);
            else if (modo == 3)
                pEnvelope.PutCoords(35.08, 14.2, 38.18, 14.95);
            else if (modo == 4)
                pEnvelope.PutCoords(35.08, 13.36, 38.18, 14.11);
            else if (modo == 5)
                pEnvelope.PutCoords(37.52, 14.2, 40.620000000000005, 14.95);
            else if (modo == 6)
                pEnvelope.PutCoords(37.52, 13.36, 40.620000000000005, 14.11);

            pElement.Geometry = pEnvelope;
            pon_grafico(pElement, vista_activa);
        }

        
        /// <summary>
        /// Función que pone el recuadro alrededor del texto en la cartela
        /// </summary>
        /// <param name="color"></param>
        /// <param name="vista_activa"></param>
        public void pon_recuadro( IRgbColor color, IActiveView vista_activa)
        {
            IElement pElement;
            ILineElement pLineElement;
            ISimpleLineSymbol lineSymbol;


            IPoint ptTopLeft= new PointClass();
            ptTopLeft.X =34.1;ptTopLeft.Y= 10.1;
            IPoint ptBottomLeft = new PointClass();
            ptBottomLeft.X = 34.1; ptBottomLeft.Y = 15.5;
            IPoint ptTopRight = new PointClass();
            ptTopRight.X = 41.2; ptTopRight.Y = 15.5;
            IPoint ptBottomRight = new PointClass();
            ptBottomRight.X = 41.2; ptBottomRight.Y =10.1;
            IPoint ptTop = new PointClass();
            ptTop.X = 34.1; ptTop.Y = 10.1;


            IPolyline polyline = new PolylineClass();
            IPointCollection pointCollection = polyline as IPointCollection;
            pointCollection.AddPoint(ptTopLeft, Missing.Value, Missing.Value);
            pointCollection.AddPoint(ptBottomLeft, Missing.Value, Missing.Value);
            pointCollection.AddPoint(ptTopRight, Missing.Value, Missing.Value);
            pointCollection.AddPoint(ptBottomRight, Missing.Value, Missing.Value);
            pointCollection.AddPoint(ptTop, Missing.Value, Missing.Value);


            pElement = new LineElementClass();
            pLineElement = (ILineElement)pElement;


            lineSymbol = new SimpleLineSymbolClass();
            color.Red = 0; color.Green = 38; color.Blue = 115;
            lineSymbol.Color = color;
            lineSymbol.Width = 1;
            pLineElement.Symbol = lineSymbol;

            pElement.Geometry = polyline;
            pon_grafico(pElement, vista_activa);

        }


        /// <summary>
        /// Función que pone el texto en la plantilla
        /// </summary>
        /// <param name="element"></param>
        /// <param name="vista_activa"></param>
        public void pon_grafico(IElement element, IActiveView vista_activa)
        {
            // The element always goes onto the current document's page layout. vista_activa is
            // used only for the redraw.
            IGraphicsContainer pGraphicsContainer = (IGraphicsContainer)((IPageLayout)ArcMap.Document.PageLayout);
            pGraphicsContainer.AddElement(element, 0);
            IGraphicsContainerSelect pGraphicsContainerSelect = (IGraphicsContainerSelect)pGraphicsContainer;
            // All selections are cleared so the layout is left with no element selected after each
            // addition.
            pGraphicsContainerSelect.UnselectAllElements();
            vista_activa.PartialRefresh(esriViewDrawPhase.esriViewGraphics, null, null);

        }

        /// <summary>
        /// Runs the whole layout process for every layer the user selects from a chosen
        /// geodatabase, saving one map document per layer. It returns true only when all layers
        /// finish. The first failure returns false, and documents already saved for earlier layers
        /// stay saved.
        /// </summary>
        public bool maqueta(IntPtr handle)
        {
            int index;
            int n_capas;
            int cont;           
            string muni;
            string name_plantilla;
            string path_foto;
            IPageLayout pPageLayout;
            IUniqueValueRenderer uniqueValueRenderer;
            
            IDatasetName shp_data_name;
            IWorkspace wksp;
            IWorkspaceFactory pWorkspaceFactory;
            IEnumDatasetName enumDatasets;

            IFeatureWorkspace feat_wrk=null;
            IApplication m_Application;

            ListCapasMaqueta capas;
            IMapDocument pMxdoc;
            

            m_Application = ArcMap.Application;

            string message_noseleccion = "¿Desea cancelar el proceso de maquetación?";

            // A null workspace means the user gave up choosing a geodatabase.
            wksp = FunGDB.selec_gdb("Seleccionar GDB que contiene las capas a maquetar", handle.ToInt32(), message_noseleccion);
            if (wksp == null)
            {
                err_str = "No se ha seleccionado ninguna GDB. Se cancela el proceso de maquetación.";
                return false;
            }

            capas = new ListCapasMaqueta();

            // Only feature dataset names are offered in the picker, and capas_maquetar receives
            // what the user ticks.
            enumDatasets = wksp.get_DatasetNames(esriDatasetType.esriDTFeatureDataset);
            capas.inicia(enumDatasets);
            
            capas.ShowDialog();

            if (capas.capas_maquetar == null || capas.capas_maquetar.Length == 0)
            {
                err_str = "No se ha seleccionado ninguna capa para la maquetación";
                return false;
            }

            n_capas = capas.capas_maquetar.Length;
            for (index = 0; index < n_capas; index++)
            {
                try
                {
                    // Clearing the named frames first keeps layers from the previous iteration out
                    // of this layout.
                    limpia_vista();

                    // A null result from municipio leaves its message in err_str.
                    shp_data_name = OliviaGlob.mapa.municipio(wksp.PathName, capas.capas_maquetar[index], out muni);
                    if (shp_data_name == null)
                        return false;
                    
                    pWorkspaceFactory = new FileGDBWorkspaceFactoryClass();
                    feat_wrk = (IFeatureWorkspace)pWorkspaceFactory.OpenFromFile(wksp.PathName, 0);

                    pPageLayout = OliviaGlob.mapa.pon_plantilla( out name_plantilla);

                    if (pPageLayout == null)
                    {
                        FunGDB.libera(feat_wrk);
                        return false;
                    }

                    // A null renderer means drawing the sectors failed, and the gdb object's own
                    // message is copied into err_str.
                    uniqueValueRenderer = OliviaGlob.gdb.pinta_sectores(wksp.PathName, capas.capas_maquetar[index], 2);

                    if (uniqueValueRenderer == null)                   
                    {
                        err_str = OliviaGlob.gdb.err_st;
                        limpia_vista();
                        FunGDB.libera(feat_wrk);
                        return false;
                    }
                    string name;

                    // For a layer named "X" plus name_ruta_out, name becomes "X", and ptos_control
                    // receives the study geodatabase path joined to "X" plus name_control_out.
                    if (capas.capas_maquetar[index].EndsWith(OliviaGlob.gdb.name_ruta_out))
                    {
                        name=capas.capas_maquetar[index].Substring(0, capas.capas_maquetar[index].IndexOf(OliviaGlob.gdb.name_ruta_out));                        
                        OliviaGlob.gdb.ptos_control(wksp.PathName + "\\" + name + OliviaGlob.gdb.name_control_out);

                    }

                    /*
                     * Quito las carpetas de los nombres de las plantillas
                     */
                    name = System.IO.Path.GetFileName(name_plantilla);
                   
                    /*
                     * Seleccionamos las imagenes de la cabecera de la cartela
                     */
                    path_foto = OliviaGlob.mapa.pon_imag("Selecciona la imagen del cliente", 0, 1);
                    path_foto = OliviaGlob.mapa.pon_imag("Selecciona la imagen del licitador", 1,1);
                    
                    /*
                     * Se rellena la cartela con los textos introducidos en el editor
                     */
                    if (!OliviaGlob.mapa.rellena_plantilla(pPageLayout, shp_data_name, name, 0))
                    {
                        limpia_vista();
                        FunGDB.libera(feat_wrk);
                        return false;
                    }

                    
                    /*
                    * Ponemos el mapa de localización del estudio general
                    */

                    cont = ((IMxDocument)ArcMap.Application.Document).Maps.Count;
                    IMxDocument pMxDoc = (IMxDocument)ArcMap.Application.Document;
                    IMap mapa = ((IMxDocument)ArcMap.Application.Document).FocusMap;
                    // The search stops at the first frame named df_secund or df_secund1. If none
                    // matches, mapa ends as the last map in the list; with no maps at all it stays
                    // the focus map.
                    for (int i = 0; i < cont; i++)
                    {                        
                        mapa = pMxDoc.Maps[i];
                        if (mapa.Name == OliviaGlob.df_secund || mapa.Name == OliviaGlob.df_secund1)
                            break;
                    }

                    OliviaGlob.mapa.mapa_localizacion(mapa, feat_wrk, shp_data_name.Name, muni, wksp.PathName, capas.capas_maquetar[index]);
                  
                    /*
                     * Guardamos el documento con el título
                     */
                    pMxdoc = (IMapDocument)m_Application.Document;
                    // The layer name is offered as the default file name and as the document
                    // title.
                    guarda_mxd(capas.capas_maquetar[index]);
                }
                catch (Exception ex)
                {
                    // Any exception from the steps above removes working files, shows the message,
                    // clears the frames and releases the workspace before returning false.
                    OliviaGlob.borra_files();
                    MessageBox.Show(ex.Message);
                    limpia_vista();
                    FunGDB.libera(feat_wrk);
                    return false;
                }
            }

            FunGDB.libera(feat_wrk);
            return true;
        }

        /// <summary>
        /// Removes every layer from the frames named df_secund, df_secund1 or df_princip and leaves
        /// other frames untouched. The table of contents is updated and the active view is redrawn
        /// after each frame is cleared. With no maps nothing happens.
        /// </summary>
        public void limpia_vista()
        {
            int count;
            IMxDocument pMxDoc;

            /*
             * Saco el número de mapas que tenemos en la vista
             */
            IApplication m_Application;
            m_Application = ArcMap.Application;

            pMxDoc = (IMxDocument)m_Application.Document;
            
            count = pMxDoc.Maps.Count;
            IMap mapa;
            /*
             * Vamos a limpiar las vistas
             */
            for (int i = 0; i < count; i++)
            {
                mapa = pMxDoc.Maps[i];
                /*
                 * Seleccionamos las vistas correspondientes al estudio general y a municipios
                 */
                if (mapa.Name == OliviaGlob.df_secund || mapa.Name == OliviaGlob.df_secund1)
                {
                    mapa.ClearLayers();
                    pMxDoc.UpdateContents();

                    pMxDoc.ActiveView.Refresh();
                }
                else if (mapa.Name == OliviaGlob.df_princip)
                {
                    mapa.ClearLayers();
                    pMxDoc.UpdateContents();

                      pMxDoc.ActiveView.Refresh();
                }
                
            }
        }
        
        
    }
}
