namespace OliviaAddIn
{
    // Estados del proceso de sectorización y planificación
    public enum TiposEstado
    {
        /// <summary>
        /// Values run in process order, from start through sectorization to planning. FinNOk marks
        /// an unsuccessful end.
        /// </summary>
        Inicio = 0,
        Secto = 1,
        FinOkSecto = 2,
        PreparadoPlanif = 3,
        Planif = 4,
        FinOkPlanif = 5,
        FinPlanif = 6,
        RePlanif = 7,
        FinNOk = 8,
    }
}
