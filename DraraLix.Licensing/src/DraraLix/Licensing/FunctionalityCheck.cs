namespace DraraLix.Licensing
{
    /// <summary>
    /// What a licence is checked for; the values are the feature numbers of the licence (see Features).
    /// </summary>
    public enum FunctionalityCheck
    {
        ApplicationFunctionality = 1,
        ServiceFunctionality = 2,
        ScadaFunctionality = 12,
    }
}
