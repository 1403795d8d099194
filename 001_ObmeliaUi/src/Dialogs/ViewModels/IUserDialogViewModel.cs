using System;

namespace Obmelia.Ui.Dialogs.ViewModels
{
    /// <summary>
    /// Adds modality and a close request; DialogClosing tells the view that it should close.
    /// </summary>
    public interface IUserDialogViewModel : IDialogViewModel
    {
        // True, wenn der View den Benutzer zwingt, die
        // Anfrage zu bestätigen oder abzulehnen;
        // sonst False
        bool IsModal { get; }

        // Schließt den Dialog. Typischerweise anzuwenden
        // durch ein Fenster, das in response auf einen
        // Knopf die eigene Entscheidung verarbeitet und
        // den Inhalt des Dialogs akzeptiert.
        void RequestClose();

        // Tritt auf, wenn der View schließen soll.
        event EventHandler DialogClosing;
    }
}
