namespace Obmelia.Ui.ViewModels
{
    /// <summary>
    /// Modus kann Add oder Edit sein
    /// </summary>
    public enum Modus
    {
        Add,
        Edit,
        /// <summary>
        /// Create is a separate value (2), while New is an alias of Add (0).
        /// </summary>
        Create,
        New = Add
    }
}
