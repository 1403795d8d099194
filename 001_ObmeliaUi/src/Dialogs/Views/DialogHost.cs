using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using Obmelia.Ui.Dialogs.Presenters;
using Obmelia.Ui.Dialogs.ViewModels;
using Obmelia.Ui.ViewModels;

namespace Obmelia.Ui.Dialogs.Views
{
    /// <summary>
    /// Beobachtet die Dialogs-Auflistung eines ViewModels. Im Fenster gesetzt mit
    /// dlg:DialogHost.Dialogs="{Binding Dialogs}" (xmlns:dlg="clr-namespace:Obmelia.Ui.Dialogs.Views").
    /// Jeder hinzugefügte Dialog wird sofort und modal angezeigt, also noch bevor Add zurückkehrt.
    /// </summary>
    public static class DialogHost
    {
        public static readonly DependencyProperty DialogsProperty =
            DependencyProperty.RegisterAttached("Dialogs", typeof(INotifyCollectionChanged), typeof(DialogHost),
                new PropertyMetadata(null, OnDialogsChanged));

        public static INotifyCollectionChanged GetDialogs(DependencyObject obj)
        {
            return (INotifyCollectionChanged)obj.GetValue(DialogsProperty);
        }

        public static void SetDialogs(DependencyObject obj, INotifyCollectionChanged value)
        {
            obj.SetValue(DialogsProperty, value);
        }

        private static void OnDialogsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue != null)
            {
                ((INotifyCollectionChanged)e.OldValue).CollectionChanged -= Dialogs_CollectionChanged;
            }
            if (e.NewValue != null)
            {
                ((INotifyCollectionChanged)e.NewValue).CollectionChanged += Dialogs_CollectionChanged;
            }
        }

        /// <summary>
        /// Zeigt jeden neuen Dialog an und nimmt ihn danach wieder aus der Auflistung; das Entfernen
        /// wird verschoben, weil die Auflistung während ihres eigenen Ereignisses nicht geändert
        /// werden darf.
        /// </summary>
        private static void Dialogs_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action != NotifyCollectionChangedAction.Add)
            {
                return;
            }
            var collection = sender as IList<IDialogViewModel>;
            foreach (IDialogViewModel dialog in e.NewItems)
            {
                if (dialog is MessageBoxViewModel)
                {
                    new MessageBoxPresenter().Show((MessageBoxViewModel)dialog);
                }
                else if (dialog is FolderBrowserDialogViewModel)
                {
                    new FolderBrowserDialogPresenter().Show((FolderBrowserDialogViewModel)dialog);
                }
                if (collection != null)
                {
                    var erledigt = dialog;
                    Application.Current.Dispatcher.BeginInvoke(new Action(() => collection.Remove(erledigt)));
                }
            }
        }
    }
}
