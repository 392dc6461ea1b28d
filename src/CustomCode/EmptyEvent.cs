namespace CustomCode
{
    /// <summary>
    /// Parameterless event signature, distinct from FenriVo.EmptyEventHandler.
    /// </summary>
    public delegate void EmptyEventHandler();
}
