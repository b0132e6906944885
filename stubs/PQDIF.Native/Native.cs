// Stand-in for the native PQDIF library (the C++ CPQDIF_* classes) that the C++/CLI wrapper PQDIFNet linked
// into its own image, and for the image's native functions (Module1). The library is gone: its classes are
// opaque and its functions do no work, returning zero, false or null.

public struct CPQDIF_PC_FlatFile
{
}

public struct CPQDIF_Element
{
}

public struct CPQDIF_E_Collection
{
}

public struct CPQDIF_R_Observation
{
}

public struct CPQDIF_R_Settings
{
}

public struct CPQDIF_R_DataSource
{
}

public static unsafe class Module1
{
    public static int FlatFileGetCompressionAlgorithm(CPQDIF_PC_FlatFile* file)
    {
        return 0;
    }

    public static void FlatFileSetCompressionAlgorithm(CPQDIF_PC_FlatFile* file, int value)
    {
    }

    public static int FlatFileGetCompressionStyle(CPQDIF_PC_FlatFile* file)
    {
        return 0;
    }

    public static void FlatFileSetCompressionStyle(CPQDIF_PC_FlatFile* file, int value)
    {
    }

    public static bool FlatFileCanWriteIncremental(CPQDIF_PC_FlatFile* file)
    {
        return false;
    }

    public static bool FlatFileRead(CPQDIF_PC_FlatFile* file)
    {
        return false;
    }

    public static bool FlatFileWriteIncremental(CPQDIF_PC_FlatFile* file)
    {
        return false;
    }

    public static bool FlatFileWriteNew(CPQDIF_PC_FlatFile* file)
    {
        return false;
    }

    public static int ObservationAddChannel(CPQDIF_R_Observation* observation, int idxChannelDefn)
    {
        return -1;
    }

    public static bool ObservationSetSeriesBaseQuantity(CPQDIF_R_Observation* observation, int idxChannel, int idxSeries, double value)
    {
        return false;
    }

    public static int SettingsGetChannelCount(CPQDIF_R_Settings* settings)
    {
        return 0;
    }

    public static int CollectionGetCount(CPQDIF_E_Collection* collection)
    {
        return 0;
    }

    public static CPQDIF_Element* CollectionGetEntry(CPQDIF_E_Collection* collection, int index)
    {
        return null;
    }

    /// <summary>
    /// Assigns a part of one native string to another.
    /// </summary>
    public static void StringAssign(void* target, void* source, uint offset, uint count)
    {
    }

    public static void delete(int pointer)
    {
    }
}
