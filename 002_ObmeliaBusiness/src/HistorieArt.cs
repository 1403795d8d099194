namespace Obmelia.Business
{
    /// <summary>
    /// Art einer Änderung in der Historie; die Werte entsprechen der Spalte Aktion
    /// (1 Hinzugefügt, 2 Geändert, 3 Gelöscht).
    /// </summary>
    public enum HistorieArt
    {
        Hinzufügen = 1,
        Änderung = 2,
        Löschen = 3
    }
}
