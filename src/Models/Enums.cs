namespace DraviTix.Models.Enums
{
    /// <summary>
    /// Sides of a sheet; the names build the CIP3BeginFront/CIP3BeginBack markers of a PPF.
    /// </summary>
    enum Sides
    {
        Front, Back
    }

    /// <summary>
    /// What happens to an input file once it is processed; stored lower-cased as "move" or "delete".
    /// </summary>
    enum FileActions
    {
        Move, Delete
    }

    /// <summary>
    /// Input formats of a configuration; an underscore stands for the space of the stored name,
    /// e.g. Separated_TIFF is stored as "Separated TIFF".
    /// </summary>
    enum InputFormat
    {
        PPF, PDF, PDF_for_preview, Separated_TIFF
    }
}
