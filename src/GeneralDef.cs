namespace OliviaDef
{
    public static class GeneralDef
    {
        // Tipo de cálculo: limpieza viaria o recogida de residuos
        public enum TiposOliv
        {
            limpieza,
            recogida
        }

        // Modo de cálculo que se pide a GeoFoto
        public enum ModosCalcu
        {
            SECTORIZACION,
            PLANIFICACION,
            TODO
        }
    }
}
