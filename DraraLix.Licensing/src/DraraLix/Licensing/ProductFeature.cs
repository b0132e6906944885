namespace DraraLix.Licensing
{
    /// <summary>
    /// Licence features the source wizard asks for, numbered after the licence's module and option
    /// features (see Features): a device that exports PQDIF files and a generic device.
    /// </summary>
    public enum ProductFeature
    {
        PqdifExport = 23,
        GenericDevices = 24
    }
}
